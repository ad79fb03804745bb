using UnityEngine;

public class TailCollisionHandler : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Monster"))
        {
            // Disabling the collider first stops the same monster being hit again on later
            // triggers.
            other.gameObject.GetComponent<Collider>().enabled = false;
            // The AI script may sit on a parent; a missing one is skipped.
            other.gameObject.GetComponentInParent<MonsterAI>()?.Die();
        }
        else if (other.gameObject.CompareTag("Flying Monster"))
        {
            other.gameObject.GetComponent<Collider>().enabled = false;
            other.gameObject.GetComponentInParent<CondorAI>()?.Die();
        }
    }
}
