/*
 * Passes a player's trigger entry and exit on to the assigned SwordCollisionDelegate, which must
 * be set before any trigger fires.
 */
using UnityEngine;


public interface SwordCollisionDelegate
{
    void collidedWithPlayer();
    void exitCollsionWithPlayer();
}
public class SwordCollisionReporter : MonoBehaviour
{
    public SwordCollisionDelegate swordCollisionDelegate;

    

    private void OnTriggerEnter(Collider c)
    {
        // Colliders with no attached rigidbody, or whose rigidbody object lacks PlayerObject, are
        // ignored.
        if (c.attachedRigidbody && c.attachedRigidbody.gameObject.GetComponent<PlayerObject>())
        {
                swordCollisionDelegate.collidedWithPlayer();
        }
    }


    private void OnTriggerExit(Collider c)
    {
        if (c.attachedRigidbody && c.attachedRigidbody.gameObject.GetComponent<PlayerObject>())
        {
            swordCollisionDelegate.exitCollsionWithPlayer();
        }
    }
}
