using UnityEngine;

public class Win : MonoBehaviour
{
    public CanvasGroup WinCanvas;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        // The event is raised before time stops so listeners still see it.
        EventManager.TriggerEvent<VictoryEvent, Vector3>(transform.position);
        WinCanvas.alpha = 1;
        WinCanvas.interactable = true;
        WinCanvas.blocksRaycasts = true;
        // A time scale of zero pauses physics and all deltaTime-driven movement.
        Time.timeScale = 0;
    }
}
