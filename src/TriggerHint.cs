/*
 * Adds a hint to the level manager whenever any collider enters this trigger, optionally clearing
 * earlier hints first.
 */
using UnityEngine;

public class TriggerHint : MonoBehaviour
{
    public GameObject LevelManager;
    public string Hint;
    public bool ClearExisting;

    void OnTriggerEnter(Collider other)
    {
        if (ClearExisting)
        {
            LevelManager.GetComponent<LevelManager>().ClearHints();
        }

        LevelManager.GetComponent<LevelManager>().AddHint(Hint);

    }

}
