/*
 * Opens a sliding door on the first press of its linked button, moving it toward SlideTarget while
 * brightening a spotlight from zero.
 */
using UnityEngine;

public class HiddenDoorController : MonoBehaviour
{
    public DoorButtonController TriggerButton;

    public bool IsOpen;

    public GameObject SlideTarget;

    public float SlideTime = 5; // Time for sliding door animation

    private float timeElapsed; // Track amount of time elapsed for lerping  sliding

    public Light Spotlight; // Spotlight in the buttom room

    public float SpotlightFinalIntensity = 50000; // final intensity of the spotlight

    void Start()
    {
       // start spotlight at 0
       // adding this would allow to "reveal" the room
       this.Spotlight.intensity = 0;

       // register a method to the button press
       this.TriggerButton.OnButtonPress(this.Open);
    }

    void Open()
    {
        this.IsOpen = true;
        EventManager.TriggerEvent<StopperSlidingEvent, Vector3>(transform.position);
    }

    void Update()
    {

        if (this.IsOpen)
        {
            // timeElapsed reaches 1 after SlideTime seconds (5 by default), and then Lerp lands
            // the door on the target; because each step starts from the current position, the door
            // closes in faster before that.
            timeElapsed += Time.deltaTime / SlideTime;
            // Moves this door to the target , if its not at the target position already
            this.transform.position = Vector3.Lerp(transform.position, SlideTarget.transform.position, timeElapsed);
            // Intensity rises by SpotlightFinalIntensity each second, so it reaches that value
            // after one second of opening and stays there.
            this.Spotlight.intensity = Mathf.Min(this.Spotlight.intensity + SpotlightFinalIntensity * Time.deltaTime, SpotlightFinalIntensity);
           
        }
    }
}
