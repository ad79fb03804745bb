/*
 * Eases this object downward in two stages: toward Stop1 while it is above Stop1, then toward
 * Stop2 while it is above Stop2, resetting progress whenever the target changes.
 */
using UnityEngine;

public class SliderControl : MonoBehaviour
{
    public float Speed = 1.0f;

    // object references

    public GameObject Stop1;
    public GameObject Stop2;

    // rotation properties

    private Quaternion rotationTarget = Quaternion.Euler(0, 0 , 0 );

    float desiredRotationTime = 2.0f;

    // time progress

    float elapsedTime;

    GameObject slidingTowards;

    float currentRotationTime;


    void Update()
    {
        if (transform.position.y > Stop1.transform.position.y)
        {
            if (slidingTowards != Stop1)
            {
                slidingTowards = Stop1;
                // Restart progress so the ease toward a newly chosen stop begins from zero.
                elapsedTime = 0;
            }

            elapsedTime += Time.deltaTime * Speed;

            // Lerp starts from the current position each frame, and once elapsedTime reaches 1 it
            // lands exactly on the stop.
            transform.position = Vector3.Lerp(transform.position, Stop1.transform.position, elapsedTime);

            // Return so Stop2 is considered only after the object is no longer above Stop1.
            return;
        }
           

        if (transform.position.y > Stop2.transform.position.y)
        {

            if (slidingTowards != Stop2)
            {
                slidingTowards = Stop2;
                elapsedTime = 0;
            }


            elapsedTime += Time.deltaTime * Speed;

            transform.position = Vector3.Lerp(transform.position, Stop2.transform.position, elapsedTime);

            return;
        }
    }

    void FixedUpdate()
    {
    }
}
