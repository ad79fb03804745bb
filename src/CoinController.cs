/*
 * When any collider enters its trigger, the coin raises a coin event at its position, runs every
 * callback added through OnCollected, and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CoinController : MonoBehaviour
{
    public delegate void EventDelegate();

    private EventDelegate eventDelegates;

    private void OnTriggerEnter(Collider other)
    {
         EventManager.TriggerEvent<CoinEvent, Vector3>(this.transform.position);
        eventDelegates?.Invoke();
        Destroy(gameObject);

    }

    public void OnCollected(EventDelegate ed)
    {
        eventDelegates += ed;
    }
}
