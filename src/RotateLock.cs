/*
 * Once Rotate is called, turns the object about its forward axis at 90 degrees per second for
 * about a quarter turn. rotated adds up the angle applied so far.
 */
using UnityEngine;

public class RotateLock : MonoBehaviour
{
    public bool rotate;
    float rotated = 0;
    float target = 90;
    public void Rotate()
    {
        rotate = true;
    }

    // Update is called once per frame
    void Update()
    {
        // The <= test allows one more step after reaching 90. At 60 fps each step is 1.5, so the
        // total can end near 91.5.
        if (rotated <= target)
        {
            if (rotate)
            {
                float toRotate = 90 * Time.deltaTime;
                transform.Rotate(Vector3.forward, toRotate);
                rotated += toRotate;

            }
        }

    }
}
