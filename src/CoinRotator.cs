/*
 * Spins the object about its local z axis at 225 degrees per second.
 */
using UnityEngine;

public class CoinRotator : MonoBehaviour
{
    void Update()

    {

        transform.Rotate(new Vector3(0, 0, 45) * Time.deltaTime * 5);
    }
}
