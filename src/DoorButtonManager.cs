/*
 * Counts presses from all its door buttons, reporting each press to the level manager, and unlocks
 * the giant door once every button has been pressed.
 */
using UnityEngine;
using UnityEngine.Events;

public class DoorButtonManager : MonoBehaviour
{
    public DoorButtonController[] DoorButtonControllers;
    public GiantDoorController GiantDoor;

    public int buttonsPressed;
    
    public Level2Manager LevelManager;
    void Start()
    {
        foreach (var DoorButtonController in DoorButtonControllers)
        {
            DoorButtonController.OnButtonPress(this.ButtonPressed);
        }

    }

    void ButtonPressed()
    {
        LevelManager.IncrementPhaseTwoButtonCount();
        this.buttonsPressed++;
        // Each button reports only once, so the count equals the array length exactly when all are
        // pressed; with three buttons, the third press unlocks the door.
        if (this.buttonsPressed == this.DoorButtonControllers.Length)
        {
            GiantDoor.unlockDoor();
             EventManager.TriggerEvent<StopperSlidingEvent, Vector3>(GiantDoor.transform.position);
             EventManager.TriggerEvent<StopperSlidingEvent, Vector3>(GiantDoor.transform.position);
             EventManager.TriggerEvent<StopperSlidingEvent, Vector3>(GiantDoor.transform.position);
             LevelManager.IncrementPhaseThreeCoinCount();
        }
    }
}
