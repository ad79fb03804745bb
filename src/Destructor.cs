/*
 * Destroys the GameObject it sits on when Destroy is called, for example by HealthFlaskController.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Destructor : MonoBehaviour
{
    public void Destroy()
    {
        Destroy(gameObject);

    }
}
