using UnityEngine;

public class Jalvazo : MonoBehaviour
{
    /// <summary>
    /// Only logs two lines once when the scene starts; there is no per-frame behaviour.
    /// </summary>
    void Start()
    {
        Debug.print("Jalvazo checking in from branch-1");
        Debug.print("Jalvazo checking in from branch-2");

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
