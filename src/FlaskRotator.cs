/*
 * Spins the object about the world up axis at 60 degrees per second, times speed.
 */
using UnityEngine;

public class FlaskRotator : MonoBehaviour
{
    public float speed = 1;
    void Update()
    {
        transform.Rotate(new Vector3(0, 60, 0) * Time.deltaTime * speed, Space.World);
    }
}
