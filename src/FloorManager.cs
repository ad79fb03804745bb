/*
 * Tilts the level by rotating the floors parent in 90 degree steps about z and keeps track of
 * which walkable floor is now at the bottom. Rotate input changes the target rotation, restarts
 * the turn timer and moves floorPointer one step with wraparound. It then raises a tilt event and
 * passes the new floor to floorManagerDelegate, and FixedUpdate slerps toward the target over
 * time. floorManagerDelegate must be set before any rotation input arrives; InteractiveManager
 * sets it in its Start.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class FloorManager : MonoBehaviour
{
    
    public FloorManagerDelegate floorManagerDelegate;
    
    public GameObject floors;
    public GameObject[] walkableFloors;
    
    Floor.FloorIdentifier currentFloor;
    
    int floorPointer = 0;
    float currentRotationTime;

    public GameObject BottomFloor {
        get {
            return this.walkableFloors[this.floorPointer];
        }
    }

    void Start()
    {
        currentFloor = walkableFloors[floorPointer].GetComponent<Floor>().floorIdentifier;
    }


    public void OnRotateLeft(InputValue rotateValue)
    {
        this.target = Quaternion.Euler(
            0,
            0,
            this.target.eulerAngles.z - 90
        );
        
        this.currentRotationTime = 0f;

        this.decrementFloorCount();
        
        this.updateDelegateWithBottomFloor();
    }

    public void OnRotateRight(InputValue rotateValue)
    {
        this.target = Quaternion.Euler(
            0,
            0,
            this.target.eulerAngles.z + 90
            );
        
        this.currentRotationTime = 0f;

        this.incrementFloorCount();
        
        this.updateDelegateWithBottomFloor();
    }

    void incrementFloorCount() {
        // Wraps around: with four floors, pointer 3 turning right becomes 0, and in the decrement,
        // 0 turning left becomes 3.
        if (this.floorPointer < walkableFloors.Length - 1)
        {
          this.floorPointer += 1;
        } else {
            this.floorPointer = 0;
        }
        
        this.currentFloor = walkableFloors[floorPointer].GetComponent<Floor>().floorIdentifier;
    }

    void decrementFloorCount() {
        if (this.floorPointer > 0){
            this.floorPointer -= 1;
        } else {
            this.floorPointer = walkableFloors.Length - 1;
        }
        this.currentFloor = walkableFloors[floorPointer].GetComponent<Floor>().floorIdentifier;
    }

    Vector3 rotationVector = new Vector3(0, 1, 0);
    Vector3 leftRotationVector = new Vector3(0, 0, -90);
    Vector3 rightRotationVector = new Vector3(0, 0, 90);
    
    Quaternion target = Quaternion.Euler(0, 0, 0);
    
    float desiredRotationTime = 2.0f;

    void FixedUpdate()
    {
        if (
            !floors.transform.rotation.Equals(target) &&
            this.currentRotationTime <= this.desiredRotationTime
            )
        {
            // Here Time.deltaTime is the fixed step, so at 0.02 s the fraction grows by 0.01 per
            // step. It reaches 1 after 2 seconds, and Slerp then lands exactly on the target.
            this.currentRotationTime += Time.deltaTime / desiredRotationTime;
            this.floors.transform.rotation = Quaternion.Slerp(floors.transform.rotation, target, currentRotationTime);
        }
    }

    void updateDelegateWithBottomFloor() {
        EventManager.TriggerEvent<WorldTiltEvent, Vector3>(this.transform.position);
        this.floorManagerDelegate.updateSceneWithRotation(this.currentFloor);
    }
}
