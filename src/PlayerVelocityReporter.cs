/*
 * Sits on the player. Measures the player's velocity from its movement on each physics step, so
 * MonsterAI and CondorAI can lead their chase with rawVelocity.
 */
using UnityEngine;

public class PlayerVelocityReporter : MonoBehaviour
{
    public Vector3 rawVelocity;
    private Vector3 lastPosition;

    void Start()
    {
        lastPosition = transform.position;
    }

    void FixedUpdate()
    {
        rawVelocity = (transform.position - lastPosition) / Time.deltaTime;
        lastPosition = transform.position;
    }
}
