/*
 * Menu actions that reset the time scale to 1 and then load Level-1 or Level-2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStarter : MonoBehaviour
{
    public void StartGame()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Level-1");
    }

    public void StartLevel2()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Level-2");
    }
}
