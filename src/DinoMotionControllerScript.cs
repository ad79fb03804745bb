/*
 * Moves the player's dinosaur from Input System callbacks. The input handlers only store values or
 * pass floor-rotation requests to the InteractiveManager, and FixedUpdate applies them. Each
 * physics step the body turns to face the camera's horizontal forward and moves through the
 * Rigidbody relative to that heading, but only while it touches a Floor-tagged collider. Ground
 * contact is tracked by the collision stay and exit callbacks, and spawn, footstep and landing
 * events go through EventManager. Update turns on the tail collider only while the attack
 * animation plays.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using System;

[RequireComponent(typeof(Animator), typeof(Rigidbody))]
public class DinoMotionControllerScript : MonoBehaviour
{
    Animator anim;
    Rigidbody rbody;
    public GameObject myCamera;
    float movementX;
    float movementY;
    public InteractiveManager interactiveManager;
    public CameraController CameraControl;


    public float forwardMaxSpeed = 1.0f;
    public float turnMaxSpeed = 1.0f;
    bool touchingGround = true;

    private Vector2 cameraMove;

    private DateTime lastFootstep;

    public GameObject LevelManager;
    
    public GameObject TailCollider;
    
    void OnRotateLeft(InputValue rotateValue)
    {
        if (this.interactiveManager != null)
        {
            this.interactiveManager.OnRotateLeft(rotateValue);
        }
    }

    void OnRotateRight(InputValue rotateValue)
    {
        if (this.interactiveManager != null)
        {
            this.interactiveManager.OnRotateRight(rotateValue);
        }
    }

    void OnMove(InputValue movementValue)
    {
        Vector2 movementVector = movementValue.Get<Vector2>();
        this.movementX = movementVector.x;
        this.movementY = movementVector.y;
    }

    void OnLook(InputValue lookValue)
    {
        this.cameraMove = lookValue.Get<Vector2>();
    }

    void OnFire(InputValue attackValue)
    {
        // Resetting the trigger first leaves at most one pending attack trigger after repeated
        // presses.
        anim.ResetTrigger("attackRight");
        anim.SetTrigger("attackRight");
    }

    void Start()
    {
        // get the animator for the dinosaur for later use
        this.anim = GetComponent<Animator>();

        if (this.anim == null)
        {
            Debug.Log("Animator could not be found");
        }

        // get the rigid body of the dinosaur for later use
        this.rbody = GetComponent<Rigidbody>();

        if (this.rbody == null)
        {
            Debug.Log("Rigid body could not be found");
        }

        // turn off animation controlled by root motion
        this.anim.applyRootMotion = false;

        EventManager.TriggerEvent<KaijuSpawnEvent, Vector3>(this.transform.position);

        this.lastFootstep = DateTime.Now;
    }

    void Update()
    {
        // The tail collider is active only during the Dino Attack state, so tail hits count only
        // while the attack plays.
        if(TailCollider)
        {
           if(this.anim.GetCurrentAnimatorStateInfo(0).IsName("Dino Attack"))
            {
                            this.TailCollider.SetActive(true);
                            return;
            }
         }
         if(TailCollider) 
         {
          this.TailCollider.SetActive(false);
         }
        
    }

    void FixedUpdate()
    {
        Vector3 camForward = Vector3.ProjectOnPlane(this.myCamera.transform.forward, Vector3.up);

        this.transform.forward = camForward;
        // After this -90 degree pitch about local x, transform.up points opposite the camera's
        // flat forward, which is why forward input is negated below.
        this.transform.Rotate(-90, 0, 0, Space.Self);

        Vector3 forwardMovement = transform.up * this.movementY * -1;
        Vector3 rightMovement = transform.right * this.movementX;

        Vector3 heading = forwardMovement + rightMovement;

        if (forwardMovement != Vector3.zero || rightMovement != Vector3.zero)
        {
            if (this.touchingGround)
            {
              
		        // Footstep events are limited to one per 300 ms of real time while walking on the
		        // ground.
		        if (DateTime.Now.Subtract(this.lastFootstep).TotalMilliseconds > 300) {
			        this.lastFootstep = DateTime.Now;
	                EventManager.TriggerEvent<KaijuFootstepEvent, Vector3>(transform.position);
		        }

                this.rbody.MovePosition(rbody.position + heading * Time.deltaTime * this.forwardMaxSpeed);
            }

            // The walk animation starts on any input, even in the air, and is cleared below once a
            // walking cycle finishes.
            anim.SetBool("walkDino", true);

        }

        if (this.anim.GetCurrentAnimatorStateInfo(0).IsName("Dino-Walking"))
        {
            if (this.anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
            {
                anim.SetBool("walkDino", false);
            }
        }

        
        this.CameraControl.AdjustOffset(this.cameraMove);
    }

    void OnCollisionStay(Collision collision)
    {
        if (collision.collider.CompareTag("Floor"))
        {
            // The landing event fires only on the first Floor contact after ground was lost,
            // because touchingGround starts true and is cleared only by leaving a Floor.
            if (!this.touchingGround)
            {
                this.touchingGround = true;
                EventManager.TriggerEvent<KaijuLandsEvent, Vector3>(transform.position);
            }
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.collider.CompareTag("Floor"))
        {
            this.touchingGround = false;
        }
    }

    void OnPauseMenu(InputValue menuValue) {
        this.LevelManager.GetComponent<LevelManager>().ShowPauseMenu();
    }
}
