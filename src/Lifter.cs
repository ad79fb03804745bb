/*
 * Bobs an object vertically. Start picks a random speed between -1 and 1 units per second, and
 * FixedUpdate reverses it whenever the world height goes beyond ±3.
 */
using UnityEngine;

public class Lifter : MonoBehaviour
{
    // Start is called before the first frame update
    private float yTranslation;
    void Start()
    {
        yTranslation = Random.insideUnitCircle.x;
    }

    void FixedUpdate()
    {
        if (Mathf.Abs(transform.position.y) > 3f)
        {
            yTranslation = -1*yTranslation;

        }
        transform.Translate(new Vector3(0, yTranslation) * Time.deltaTime) ;
    }
}
