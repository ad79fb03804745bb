/*
 * Each physics step, while above the anchor, moves this object down by a deltaTime fraction of the
 * height gap, slowing as it nears.
 */
using UnityEngine;

public class slide : MonoBehaviour
{
    public GameObject anchor;

    void FixedUpdate()
    {
        if (anchor.transform.position.y < transform.position.y)
        {
            var newY = new Vector3(transform.position.x, anchor.transform.position.y, transform.position.z);

            transform.position = Vector3.Lerp(transform.position, newY, Time.deltaTime );
        }
        
    }
}
