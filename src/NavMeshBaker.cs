/*
 * Calls RotateBake once when the object starts.
 */
using UnityEngine;

public class NavMeshBaker : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        RotateBake();
    }

    private void RotateBake()
    {

    }
}
