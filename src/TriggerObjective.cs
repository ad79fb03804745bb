/*
 * Adds an objective to the level manager whenever any collider enters this trigger, first clearing
 * existing objectives if ClearExisting is set.
 */
using UnityEngine;

public class TriggerObjective : MonoBehaviour
{
    public GameObject LevelManager;
    public string Objective;
    public bool ClearExisting;

    void OnTriggerEnter(Collider other)
    {
        if (ClearExisting)
        {
            LevelManager.GetComponent<LevelManager>().ClearObjectives();
        }

        LevelManager.GetComponent<LevelManager>().AddOBjective(Objective);

    }

}
