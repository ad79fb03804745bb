/*
 * Passes floor-rotation input from the dinosaur controller on to the FloorManager and registers
 * itself as that manager's delegate, so it is told the new bottom floor after each turn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem; //new input system

public class InteractiveManager : MonoBehaviour, FloorManagerDelegate
{

    public FloorManager floorManager;

    // Start is called before the first frame update
    void Start()
    {
        // Both the registration and the forwarding are skipped silently when no FloorManager is
        // assigned.
        if (this.floorManager != null)
        {
            this.floorManager.floorManagerDelegate = this;
        }
    }

    public void OnRotateLeft(InputValue rotateValue)
    {
        if (this.floorManager != null)
        {
            this.floorManager.OnRotateLeft(rotateValue);
        }
    }

    public void OnRotateRight(InputValue rotateValue)
    {
        if (this.floorManager != null)
        {
            this.floorManager.OnRotateRight(rotateValue);
        }
    }


    public void updateSceneWithRotation(Floor.FloorIdentifier floor)
    {
    }
}
