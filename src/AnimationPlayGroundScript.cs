using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// RequireComponent makes Unity add an Animator and a Rigidbody, so the GetComponent calls in Start
/// should find both.
/// </summary>
[RequireComponent(typeof (Animator), typeof (Rigidbody))]
public class AnimationPlayGroundScript : MonoBehaviour
{

    private Animator anim;
    private Rigidbody rbody;
    private float movementX;
    private float movementY;
    public bool touchingGround = true;
    public float forwardMaxSpeed = 1f;
    public float turnMaxSpeed = 1f;
    private Vector2 cameraMove;
    private System.DateTime lastFootstep;
 
    /// <summary>
    /// Called by PlayerInput with the move action's value; the stored axes are read later in
    /// FixedUpdate.
    /// </summary>
    void OnMove(InputValue movementValue)
    {
        Vector2 movementVector = movementValue.Get<Vector2>();

        movementX = movementVector.x; 
        movementY = movementVector.y; 
    }

    /// <summary>
    /// Attacks are ignored while the base layer is in the "Falling" state.
    /// </summary>
    void OnFire(InputValue attackValue)
    {
        Debug.Log("OnFire");
        if(anim.GetCurrentAnimatorStateInfo(0).IsName("Falling")){
            return;
        }
        anim.SetBool("isAttacking",true);
    }
 

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        if (anim == null)
        {
            Debug.Log("Animator could not be found");
        }
        // With root motion on, the animation clips move the body; this script only feeds velx and
        // vely to the Animator.
        anim.applyRootMotion = true;

        rbody = GetComponent<Rigidbody>();
        if (rbody == null)
        {
            Debug.Log("Rigid body could not be found");
        }

        // Announces the spawn position so the audio manager can play the spawn sound.
        EventManager.TriggerEvent<KaijuSpawnEvent, Vector3> (transform.position);
        lastFootstep = System.DateTime.Now;
    }

    /// <summary>
    /// Input x maps along local right and input y along local up; the Animator reads the combined
    /// vector's local x and y.
    /// </summary>
    void FixedUpdate()
    {
        Vector3 move = Vector3.right * movementX;
        Vector3 vert = Vector3.up * movementY;

        Vector3 vel = vert + move;

        if (vert != Vector3.zero || move != Vector3.zero)
        {
            if (touchingGround)
            {
                // Wall-clock throttle: at most one footstep event per 300 ms, e.g. holding move
                // for one second sends about three.
                double span = System.DateTime.Now.Subtract(lastFootstep).TotalMilliseconds;
                if(span > 300){
                    lastFootstep = System.DateTime.Now;
                    EventManager.TriggerEvent<KaijuFootstepEvent, Vector3> (transform.position);
                }
                
                anim.SetFloat("velx", vel.x);
                anim.SetFloat("vely", vel.y);

          }
        }
        else
        {
            // With no input the parameters drop to zero, so root motion stops.
            anim.SetFloat("velx", 0);
            anim.SetFloat("vely", 0);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
