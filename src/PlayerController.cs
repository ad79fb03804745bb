/*
 * Moves the player by Rigidbody force. OnMove and OnLook store input, and FixedUpdate pushes along
 * the camera's flattened forward and right, then passes the look input to CameraController.
 * OnPauseMenu toggles the CanvasMenu group directly, pausing and resuming time, and rotation input
 * is relayed to interactiveManager. Every move message also raises a footstep event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
public class PlayerController : MonoBehaviour
{
    public float speed;
    public GameObject walls;
    private Rigidbody rb;
    private float movementX;
    private float movementY;
    private int count;
    private Vector3 rotationVector = new Vector3(0, 1, 0);
    public float rotationValue;
    private Vector3 leftRotationVector = new Vector3(0, 0, -90);
    private Vector3 rightRotationVector = new Vector3(0, 0, 90);
    public InteractiveManager interactiveManager;
    public CameraController CameraControl;
    private Vector2 cameraMove; 
    public GameObject Camera;

    private CanvasGroup canvasGroup;
    
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        count = 0;
        cameraMove = new Vector2(0, 0);
    }

    private void Awake()
    {
        //gets the pause menu component 
        canvasGroup = GameObject.Find("CanvasMenu").GetComponent<CanvasGroup>();
        // If no object is named "CanvasMenu", Find returns null and the line above throws before
        // this check runs.
        if (canvasGroup == null)
        {
            Debug.LogError("Error, CanvasGroup component not found");
        }

    }
    /// <summary>
    /// The group's interactable flag is the pause state. Showing the menu sets timeScale to 0, and
    /// hiding it restores 1.
    /// </summary>
    void OnPauseMenu(InputValue menuValue)
    {
        if (canvasGroup.interactable)
        {
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
            canvasGroup.alpha = 0;
            Time.timeScale = 1f;
        }
        else
        {
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
            canvasGroup.alpha = 1;
            Time.timeScale = 0;
        }
    }
    void OnMove(InputValue movementValue)
    {
        Vector2 movementVector = movementValue.Get<Vector2>();
        movementX = movementVector.x;
        movementY = movementVector.y;
        // Fires on every move input message, including the release to zero.
        EventManager.TriggerEvent<KaijuFootstepEvent, Vector3>(transform.position);
    }
    void OnLook(InputValue lookValue)
    {
        cameraMove = lookValue.Get<Vector2>();
    }
    void OnRotateRight(InputValue rotateValue)
    {
        if (interactiveManager != null)
        {
            interactiveManager.OnRotateRight(rotateValue);
        }



    }
    void OnRotateLeft(InputValue rotateValue)
    {
        if (interactiveManager != null)
        {
            interactiveManager.OnRotateLeft(rotateValue);
        }


    }
    // Update is called once per frame
    void Update()
    {
        
    }

    void FixedUpdate()
    {
        Vector3 cameraForward = Camera.transform.forward;
        Vector3 cameraRight = Camera.transform.right;
        // Dropping y and renormalizing keeps a pitched camera from pushing into the floor or
        // losing force. For example, forward (0,-0.71,0.71) becomes (0,0,1).
        cameraForward.y = 0;
        cameraRight.y = 0;
        cameraForward.Normalize();
        cameraRight.Normalize();
        Vector3 movement = cameraForward * movementY + cameraRight * movementX;
        // The force scales with speed and stick deflection. Mass and drag decide the velocity that
        // results.
        rb.AddForce(movement * speed);
        CameraControl.AdjustOffset(cameraMove);
    }
    private void OnTriggerEnter(Collider other)
    {
        
    }
}
