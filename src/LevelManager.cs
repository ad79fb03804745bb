/*
 * Abstract base for the per-level managers. It holds the ObjectiveManager and the pause-menu
 * CanvasGroup, and forwards hint and objective clearing. Subclasses supply AddHint and
 * AddOBjective.
 */
using UnityEngine;

public abstract class LevelManager : MonoBehaviour
{
    public ObjectiveManagerController ObjectiveManager;
    public CanvasGroup PauseMenu;
    public abstract void AddHint(string hint);
    public abstract void AddOBjective(string objective); 
    
    /// <summary>
    /// The group's interactable flag is the pause state. Showing the menu sets timeScale to 0, and
    /// hiding it restores 1. The alpha change also tells ObjectiveManagerController to show or hide
    /// control tips.
    /// </summary>
    public void ShowPauseMenu()
    {
        if (PauseMenu.interactable)
        {
            PauseMenu.interactable = false;
            PauseMenu.blocksRaycasts = false;
            PauseMenu.alpha = 0;
            Time.timeScale = 1f;
        }
        else
        {
            PauseMenu.interactable = true;
            PauseMenu.blocksRaycasts = true;
            PauseMenu.alpha = 1;
            Time.timeScale = 0;
        }
    }

    public void ClearHints()
    {
        ObjectiveManager.ClearHints();
    }

    public void ClearObjectives()
    {
        ObjectiveManager.ClearObjectives();
    }

}
