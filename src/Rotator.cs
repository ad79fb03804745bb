using UnityEngine;

public class Rotator : MonoBehaviour
{
    public bool Translate = true;
    float xTranslation;
    float zTranslation;
    // Start is called before the first frame update
    void Start()
    {
        // The unit-circle sample gives a random horizontal drift direction with speed at most one
        // unit per second.
        var translation = Random.insideUnitCircle;

        this.xTranslation = translation.x;
        this.zTranslation = translation.y;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(15, 30, 45) * Time.deltaTime);

        if ( Translate)
        {

            transform.Translate( new Vector3(xTranslation, 0, zTranslation) * Time.deltaTime, Space.World);
        }

        
    }

    void OnWallHit()
    {
        // Negating both components reverses the drift; Wall sends this message when a pickup
        // enters its trigger.
        this.xTranslation *= -1;
        this.zTranslation *= -1;
    }
}
