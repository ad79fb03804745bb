/*
 * Collect plays the flask's Animation, then after five seconds calls Destroy on the nearest
 * Destructor on this object or its parents.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HealthFlaskController : MonoBehaviour
{

    public void Collect()
    {
        GetComponent<Animation>().Play();
        StartCoroutine("Die");

    }

    IEnumerator Die()
    {
        yield return new WaitForSeconds(5);
        GetComponentInParent<Destructor>().Destroy();
    }

}
