/*
 * Wraps an AudioSource and destroys its own GameObject on the first Update in which the source
 * isn't playing.
 */
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class EventSound3D : MonoBehaviour
{
    public AudioSource audioSrc;

    void Awake()
    {
        audioSrc = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(!audioSrc.isPlaying) { 
            Destroy(gameObject);
        }
    }
}
