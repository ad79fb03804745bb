/*
 * Opens a double door by sliding Door1 along its up axis and Door2 the opposite way for ten
 * seconds after unlockDoor. DoorButtonManager calls unlockDoor once all buttons are pressed, and
 * the manualOpen inspector flag calls it once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GiantDoorController : MonoBehaviour
{
    public GameObject Door1;
    public GameObject Door2;

    public float OpeningSpeed = 0.05f;

    private bool isUnlocking;

    public bool manualOpen;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void unlockDoor()
    {
        this.isUnlocking = true;
        StartCoroutine(this.StopOpeningAfterSeconds(10));
    }

    IEnumerator StopOpeningAfterSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        this.isUnlocking = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (manualOpen == true)
        {
            this.unlockDoor();
            this.manualOpen = false;
        }

        if (this.isUnlocking)
        {
            // At the default 0.05 units per second, each door moves 0.5 units over the ten
            // seconds.
            Door1.transform.position = Door1.transform.position + (Door1.transform.up * Time.deltaTime * OpeningSpeed);
            Door2.transform.position = Door2.transform.position + (Door2.transform.up * Time.deltaTime * OpeningSpeed * -1);
        }
    }
}
