/*
 * Hides the object's mesh when play starts, leaving the object and its position in place.
 */
using UnityEngine;

public class MonsterCheckPoint : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
        meshRenderer.enabled = false;
    }

    
}
