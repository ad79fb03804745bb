/*
 * Closes the application when QuitGame is called, for example from a menu button.
 */
using UnityEngine;

public class GameQuitter : MonoBehaviour
{
    public void QuitGame()
    {
        Application.Quit();
    }
}
