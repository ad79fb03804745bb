/*
 * Sends OnWallHit to every PickUp-tagged collider that enters this trigger.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("PickUp"))
        {
            other.SendMessage("OnWallHit");
        }
    }
}
