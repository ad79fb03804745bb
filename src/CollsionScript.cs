/*
 * Raises a plant rustle event at this object's position whenever any collider enters its trigger.
 */
using UnityEngine;

public class CollsionScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

   void OnTriggerEnter() {
        EventManager.TriggerEvent<PlantRustleEvent, Vector3>(this.transform.position);
    }
}
