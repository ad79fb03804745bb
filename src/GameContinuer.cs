/*
 * Resets the time scale to 1 so the scene doesn't start frozen, then loads Level-2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameContinuer : MonoBehaviour
{
    public void ContinueGame()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Level-2");
    }
}
