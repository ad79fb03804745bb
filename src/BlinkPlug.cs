using UnityEngine;

public class BlinkPlug : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The first toggle comes 3 seconds after Start, then every 1.5 seconds.
        InvokeRepeating("Blink",3f,1.5f);
    }

    void Blink(){
        // Accessing material creates a per-renderer copy, so only this object's colour changes.
        // Any colour other than exact blue turns blue first.
        var renderer = GetComponent<Renderer>();
        if(renderer.material.color == Color.blue){
            renderer.material.color = Color.green;
        }else{
            renderer.material.color = Color.blue;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
