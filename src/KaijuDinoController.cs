/*
 * Drives the player dinosaur from Input System messages. OnMove and OnLook only store the latest
 * values: Update copies the move values into the animator, and FixedUpdate turns the body to face
 * away from the camera's right and passes the look input to the CameraController. Because root
 * motion is on, animation clips move the body and the code only sets animator parameters. Contact
 * with Floor-tagged colliders sets touchingGround, which drives the falling animation, the landing
 * and footstep events, and four bumper objects that collapse while airborne and extend again after
 * landing. Attack input sets a trigger, and the tail collider is active only while the attack
 * state plays.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
[RequireComponent (typeof (Animator), typeof(Rigidbody))]
public class KaijuDinoController : MonoBehaviour {
    private Animator anim;
    private Rigidbody rbody;
    public float  forwardMaxSpeed =1.0f;
    public float turnMaxSpeed = 1.0f;
    public GameObject myCamera;
    private float movementX;
    private float movementY;
    public InteractiveManager interactiveManager;
    private CameraController CameraControl;
    private Vector2 cameraMove;
    private DateTime lastFootstep; 
    private CanvasGroup canvasGroup;
    public GameObject TailCollider;
    public GameObject LevelManager;

    public FloorManager FloorManager;
    public GameObject LeftBumper;
    public GameObject RightBumper;
    public GameObject FrontBumper;
    public GameObject BackBumper;
    
    private bool doneAdjustingBumpers; 
    /// <summary>
    /// Rotation input is only relayed, and it is ignored when interactiveManager is unassigned.
    /// </summary>
    void OnRotateLeft(InputValue rotateValue)
    {   
        if (interactiveManager != null)
        {
            interactiveManager.OnRotateLeft(rotateValue);
        }
    }
    void OnRotateRight(InputValue rotateValue)
    {
        if (interactiveManager != null)
        {
            interactiveManager.OnRotateRight(rotateValue);
        }
    }
    /// <summary>
    /// Starts true so the dino counts as grounded on spawn. Only the two collision callbacks below
    /// change it.
    /// </summary>
    private bool touchingGround = true; 
    /// <summary>
    /// Stay rather than Enter, so landing is noticed on any physics step that has Floor contact
    /// while airborne. The !touchingGround guard fires the land event once per landing.
    /// </summary>
    private void OnCollisionStay(Collision collision)
    {
        if (collision.collider.CompareTag("Floor") && !touchingGround)
        {
            touchingGround = true;
            anim.SetBool("isFalling", false);
            EventManager.TriggerEvent<KaijuLandsEvent, Vector3>(transform.position);
            
        }
    }
    /// <summary>
    /// Leaving any one Floor collider marks the dino airborne even if it still touches another
    /// floor. The next OnCollisionStay with that other floor sets it back to grounded and fires a
    /// landing event.
    /// </summary>
    private void OnCollisionExit(Collision collision)
    {
        
        if (collision.collider.CompareTag("Floor"))
        {
            touchingGround = false;
            anim.SetBool("isFalling", true);
        }
    }

    void OnPauseMenu(InputValue menuValue)
    {
        this.LevelManager.GetComponent<LevelManager>().ShowPauseMenu();
    }
    void OnMove(InputValue movementValue)
    {
        Vector2 movementVector = movementValue.Get<Vector2>();
        movementX = movementVector.x;
        movementY = movementVector.y;
    }
    void OnLook(InputValue lookValue)
    {
        cameraMove = lookValue.Get<Vector2>();
    }
    void OnFire(InputValue attackValue)
    {
        float value = attackValue.Get<float>();
        // Only a full press (1) counts, so releasing the button (0) starts nothing.
        if (value == 1)
        {
            // An attack cannot start while the Falling state plays.
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Falling")){
                anim.SetTrigger("isAttacking");
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        CameraControl = myCamera.GetComponent<CameraController>();
        anim = GetComponent<Animator>();
        if (anim == null)
        {
            Debug.Log("Animator could not be found");
        }
        rbody = GetComponent<Rigidbody>();
        if (rbody == null)
        {
            Debug.Log("Rigid body could not be found");
        }
        // With root motion, the clips chosen by velx and vely move the Rigidbody.
        anim.applyRootMotion = true;
        EventManager.TriggerEvent<KaijuSpawnEvent, Vector3>(transform.position);
        // Starting the clock here makes the first footstep wait 300 ms.
        lastFootstep = DateTime.Now;
        anim.SetBool("isFalling", false);
    }

    private void Awake()
    {
        //gets the pause menu component 
        canvasGroup =GameObject.Find("CanvasMenu").GetComponent<CanvasGroup>();
        if(canvasGroup == null)
        {
            Debug.LogError("Error, CanvasGroup component not found");
        }
        
    }
    // Update is called once per frame
    void Update()

    {
        anim.SetFloat("velx", movementX );
        anim.SetFloat("vely", movementY );
        
        // While airborne, all four bumpers snap to the local centre at height 4.16 and the
        // extension cycle resets.
        if(!touchingGround){
            FrontBumper.transform.localPosition = new Vector3(0, 4.16f, 0);
            BackBumper.transform.localPosition = new Vector3(0, 4.16f, 0);
            LeftBumper.transform.localPosition = new Vector3(0, 4.16f, 0);
            RightBumper.transform.localPosition = new Vector3(0, 4.16f, 0);
            doneAdjustingBumpers = false; 
        }else{
            if(LeftBumper.transform.localPosition.z < 16 && !doneAdjustingBumpers){
                LeftBumper.transform.localPosition = new Vector3 (0, 4.16f, LeftBumper.transform.localPosition.z + 1);
            }
            if(RightBumper.transform.localPosition.z > -16 && !doneAdjustingBumpers){
                RightBumper.transform.localPosition = new Vector3 (0, 4.16f, RightBumper.transform.localPosition.z - 1);
            }
            if(FrontBumper.transform.localPosition.x < 16){
                FrontBumper.transform.localPosition = new Vector3(FrontBumper.transform.localPosition.x + 1, 4.16f, 0);
            }
            if(BackBumper.transform.localPosition.x > -16){
                BackBumper.transform.localPosition = new Vector3(BackBumper.transform.localPosition.x - 1, 4.16f, 0);
            }
            // The side bumpers count as done only when both are out. Front and back keep their own
            // limit check.
            if(LeftBumper.transform.localPosition.z >= 16 && RightBumper.transform.localPosition.z <= -16){
                    doneAdjustingBumpers = true; 
               }
            // Once done, the side bumpers follow sideways input as z = ±16·|movementX|. With no
            // sideways input they sit at 0, and at full stick they sit at ±16.
            if(doneAdjustingBumpers){
                LeftBumper.transform.localPosition = new Vector3(0, 4.16f, 16 * Mathf.Abs(movementX));
                RightBumper.transform.localPosition = new Vector3(0, 4.16f, -16 * Mathf.Abs(movementX));
            }
        }
        
       
        // Limiting the tail collider to the Dino Attack state means hits only register mid-swing.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Dino Attack"))
        {
            TailCollider.SetActive(true);
        }
        else
        {
            TailCollider.SetActive(false);
        }
    }
    
    void FixedUpdate()
    {
        // Clears isAttacking once the attack clip has played through once (normalizedTime ≥ 1).
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Dino Attack"))
        {
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
            {
                anim.SetBool("isAttacking", false);
            }
        }
        // The camera's right is negated and flattened onto the horizontal plane, so the facing
        // follows the camera's yaw but never tilts.
        Vector3 forwardDirection = Vector3.ProjectOnPlane(myCamera.transform.right *-1, Vector3.up);
        transform.forward = forwardDirection;

        // These vectors only tell whether there is any input. The body itself is moved by root
        // motion.
        Vector3 forward = transform.up *movementY*-1;
        Vector3 right = transform.right * movementX;
        Vector3 movement = forward + right;
        if (forward != Vector3.zero || right != Vector3.zero)
        {
            if (touchingGround)
            {
                // While moving on the ground, a footstep event fires at most once every 300 ms of
                // wall-clock time.
                if (DateTime.Now.Subtract(lastFootstep).TotalMilliseconds > 300)
                {
                    lastFootstep = DateTime.Now;
                    EventManager.TriggerEvent<KaijuFootstepEvent, Vector3>(transform.position);
                }
                anim.SetFloat("velx", movementX);
                anim.SetFloat("vely", movementY);
            }
        }
        else
        {
            // With no input the blend parameters drop to zero, so the idle clip plays.
            anim.SetFloat("velx", 0);
            anim.SetFloat("vely", 0);
        }



        // Applies the latest look input to the camera on every physics step.
        CameraControl.AdjustOffset(cameraMove);

    }
}
