/*
 * Turns the linked lock and raises a StopperSlidingEvent when a Cart-tagged collider hits this
 * object.
 */
using UnityEngine;

public class StopSlide : MonoBehaviour
{
    public RotateLock LockRotator;

    void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            if ( contact.otherCollider.CompareTag("Cart"))
            {
                LockRotator.Rotate();

                EventManager
                .TriggerEvent<StopperSlidingEvent, Vector3>(LockRotator.transform.position);

                // Stop after the first matching contact, so one collision acts only once.
                return;
            }
        }
    }
}
