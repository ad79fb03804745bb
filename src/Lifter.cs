/*
 * Bobs an object vertically. Start picks a random speed between -1 and 1 units per second, and
 * FixedUpdate reverses it whenever it heads further beyond a world height of ±3.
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
        if (Mathf.Abs(transform.position.y) > 3f && transform.position.y * yTranslation > 0)
        {
            yTranslation = -1*yTranslation;

        }
        transform.Translate(new Vector3(0, yTranslation) * Time.deltaTime) ;
    }
}
