/*
 * Passes the player entering and leaving this trigger on to playerCollisionDelegate, which
 * CondorAI sets to itself in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InnerColliderReporter : MonoBehaviour
{

    public PlayerCollisionDelegate playerCollisionDelegate;
  
    void OnTriggerEnter(Collider c){
        // Exceptions such as an unassigned delegate are logged rather than thrown, so the physics
        // callback still finishes.
        try {
            if(c.attachedRigidbody && c.attachedRigidbody.gameObject.GetComponent<PlayerObject>()){
                this.playerCollisionDelegate.collidedWithPlayer();
            }
        } catch (System.Exception e) {
            Debug.Log(e.ToString());
        }
    }

    void OnTriggerExit(Collider c){
        try {
            if(c.attachedRigidbody && c.attachedRigidbody.gameObject.GetComponent<PlayerObject>()){
                this.playerCollisionDelegate.exitCollsionWithPlayer();
            }
        } catch (System.Exception e) {
            Debug.Log(e.ToString());
        }
    }

}
