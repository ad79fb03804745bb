using UnityEngine;

/// <summary>
/// Only prints two greetings to the console at startup; Update is empty.
/// </summary>
public class Jalnevik : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Debug.print("Hello World");
        Debug.print("Hi World");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
