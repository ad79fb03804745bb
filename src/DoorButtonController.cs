/*
 * Acts only once: the first trigger entry raises a button press event, runs the callbacks added
 * through OnButtonPress and turns the button green. After that, pressed blocks all later entries.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DoorButtonController : MonoBehaviour
{
    public Material RedMaterial;

    public Material GreenMaterial;
    public delegate void EventDelegate();

    private EventDelegate eventDelegates;

    private bool pressed; 

    private void OnTriggerEnter(Collider other)
    {
        if (this.pressed == false)
        {

            EventManager.TriggerEvent<ButtonPressEvent, Vector3>(this.transform.position);
            eventDelegates?.Invoke();

            this.pressed = true;
            this.GetComponent<MeshRenderer>().material = this.GreenMaterial;

        }
    }    

    public void OnButtonPress(EventDelegate ed)
    {
        eventDelegates += ed;
    }
}
