using UnityEngine;

public class SlidingDoorPlaySound : MonoBehaviour
{
    Vector3 lastPos;
    bool? movingUp = null;

    float threshHold = 1;
    void Start()
    {
        lastPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        var current = transform.position;
        
        // Only mostly vertical motion counts; a horizontal jump of a unit or more between frames
        // raises no sound.
        if ( movingUp != true && current.y > lastPos.y && Mathf.Abs(lastPos.x - current.x) < threshHold && Mathf.Abs(lastPos.z - current.z) < threshHold)
        {
            movingUp = true;
            EventManager
               .TriggerEvent<Level1DoorSlamEvent, Vector3>(transform.position);
       

        } 
        else if ( movingUp != false && current.y < lastPos.y && Mathf.Abs(lastPos.x - current.x) < threshHold && Mathf.Abs(lastPos.z - current.z) < threshHold ) {
            movingUp = false;
            EventManager
               .TriggerEvent<Level1DoorSlamEvent, Vector3>(transform.position);

            

        }

        // Position is compared frame to frame, and the event fires once each time the door turns
        // up or down.
        lastPos = current;

    }
}
