/*
 * Each trigger entry counts a phase-two button press and starts fading ambient and reflection
 * light up from zero.
 */
using UnityEngine;

public class TurnLightsOn : MonoBehaviour
{
    float current = 0.0f;
    float target = 0.0f;
    public Level2Manager LevelManager;


    void OnTriggerEnter(Collider other)
    {
        
        target = 1.0f;

        LevelManager.IncrementPhaseTwoButtonCount();
    }



    void LateUpdate()
    {

        if (current < target)
        {
            // Rises by a fifth per second, so reaching 1 takes about five seconds.
            current += Time.deltaTime / 5;
        }

        RenderSettings.ambientIntensity = current;
        RenderSettings.reflectionIntensity = current;
    }

}
