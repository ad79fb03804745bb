/*
 * Raises a StopperSlidingEvent at the object's position on every collision, whatever it hits.
 */
using UnityEngine;

public class PlugPlaySound : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        EventManager.TriggerEvent<StopperSlidingEvent, Vector3>(transform.position);
    }
}
