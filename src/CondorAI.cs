/*
 * Drives a patrolling enemy that walks a loop of checkpoints and switches to chasing the player
 * when a rigidbody carrying PlayerObject enters its trigger. Update runs a small state machine. In
 * CheckPoint state it steps toward the current checkpoint and moves on to the next one when it
 * arrives. In Player state it homes on the player until the player is at least
 * playerDistanceChaseMax away, then returns to the nearest checkpoint. InnerColliderReporter calls
 * back into this class when the player touches the inner collider, which toggles the attack
 * animation, and the object removes itself once its Animator reaches the Dead state.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class CondorAI : MonoBehaviour, PlayerCollisionDelegate
{
    // These are points the AI should patrol in a straight line between. The AI will alternately move toward the first and
    // second point.
    public GameObject[] currentCheckPoints = new GameObject[0];
    public enum AITargetState {
        Player,
        CheckPoint
    };
    public AITargetState aiTargetState;
    public float playerDistanceChaseMax = 5.0f;
    public float playerDistanceChaseMin = 1.5f;
    public float chaseSpeedMulitplier = 10f;
    protected int checkPointCounter = -1;
    protected Animator animator;

    protected GameObject player;

    public InnerColliderReporter innerColliderReporter;

    private Transform currentTarget;

    /// <summary>
    /// Needs at least one entry in currentCheckPoints and an assigned innerColliderReporter.
    /// </summary>
    private void Start(){
        this.aiTargetState = AITargetState.CheckPoint;
        this.animator = GetComponent<Animator>();
        this.checkPointCounter = 0;
        this.currentTarget = currentCheckPoints[this.checkPointCounter].transform;
        this.moveTowardPosition(this.currentTarget.position);
        this.innerColliderReporter.playerCollisionDelegate = this;
    }

    // This will trigger if a GameObject with a rigidbody (in our case the player) touches this sphere triggercollider.
    void OnTriggerEnter(Collider c){
	if(c.attachedRigidbody && c.attachedRigidbody.gameObject.GetComponent<PlayerObject>()){
	    player = c.attachedRigidbody.gameObject;
	    // Set target to Player
	    this.aiTargetState = AITargetState.Player;

            Vector3 playerPos = player.transform.position;
            // Flattening the target to this object's height keeps LookAt a pure turn about the
            // vertical axis.
            playerPos.y = transform.position.y;
            transform.LookAt(playerPos);
            this.moveToPlayerPoint();
	}
    }

    void Update() {
	// Die sets the Dying trigger; once the animator has moved into the Dead state, the object is
	// destroyed.
	if( animator.GetCurrentAnimatorStateInfo(0).IsName("Dead") ){
	    Destroy(this.gameObject);
	}

        if (this.aiTargetState == AITargetState.Player)
        {
            this.moveToPlayerPoint();
        } else if (Vector3.Distance(this.transform.position, this.currentTarget.position) < 0.001f) {
            switch (this.aiTargetState)
            {
                case AITargetState.CheckPoint:
                    this.incrementCheckPointCounter();

                    this.currentTarget = currentCheckPoints[this.checkPointCounter].transform;
                    this.moveTowardPosition(this.currentTarget.position);

                    break;
            }
        }
        else
        {
            this.moveTowardPosition(this.currentTarget.position);
        }

        if (this.animator)
        {
            // Both blend parameters get the constant chase speed, not a measured velocity.
            animator.SetFloat("vely", this.chaseSpeedMulitplier);
            animator.SetFloat("velx", this.chaseSpeedMulitplier);
        }
    }

    void moveTowardPosition (Vector3 position)
    {
        Vector3 rotatePosition = position;
        rotatePosition.y = transform.position.y;
        transform.LookAt(rotatePosition);

        // Speed is chaseSpeedMulitplier units per second; at 10 and 0.02 s per frame, each frame
        // moves 0.2 units.
        float step = this.chaseSpeedMulitplier * Time.deltaTime;

        this.transform.position = Vector3.MoveTowards(transform.position, position, step);
    }

    void incrementCheckPointCounter ()
    {
        // Wraps back to 0 after the last checkpoint, so with three checkpoints the order is 0, 1,
        // 2, 0, and so on.
        if (this.checkPointCounter < (this.currentCheckPoints.Length - 1 ))
        {
          this.checkPointCounter += 1;
        }
        else
        {
            this.checkPointCounter = 0;
        }
    }

    void moveToPlayerPoint()
    {
        float playerDistance = Vector3.Distance(this.transform.position, this.player.transform.position);

        // With the defaults of 5 and 1.5: at 6 units the chase ends, at 3 units the bird moves
        // toward the player, and at 1.5 units or closer it holds its position.
        if (playerDistance >= this.playerDistanceChaseMax)
        {
            this.stopChasing();

        }
        else if (playerDistance > this.playerDistanceChaseMin)
        {
            PlayerVelocityReporter playerVelocity = this.player.GetComponent<PlayerVelocityReporter>();

            this.setPredictedPosition(this.player.transform.position, playerVelocity.rawVelocity);

            animator.SetBool("ChasingPlayer", true);
        }
    }

    void setPredictedPosition (Vector3 position, Vector3 rawVelocity) {
        float time = Vector3.Distance(position, this.transform.position) / this.chaseSpeedMulitplier;

        Vector3 predictedPosition = position + time * rawVelocity;

        // Aims 3 units above the predicted point and 3 units along x from it.
        Vector3 updatedPosition = new Vector3(predictedPosition.x + 3, predictedPosition.y + 3 , predictedPosition.z);

        this.moveTowardPosition(updatedPosition);
    }

    int nearestCheckPointIndex()
    {
        int index = 0;
        // Starting at the largest float lets the first checkpoint always win; the method returns 0
        // when there are no checkpoints.
        float minDistanceCheckpoint = Single.MaxValue;
        for (int i = 0; i < this.currentCheckPoints.Length; ++i) {
            GameObject element = currentCheckPoints[i];

            float distanceCheckpoint = Vector3.Distance(this.transform.position, element.transform.position);

            if (distanceCheckpoint < minDistanceCheckpoint) {
                minDistanceCheckpoint = distanceCheckpoint;
                index = i;
            }
        }

        return index;
    }

    void stopChasing() {
         animator.SetBool("ChasingPlayer", false);
         player = null;
         // The patrol resumes from whichever checkpoint is closest, not from the one left behind.
         this.checkPointCounter = this.nearestCheckPointIndex();
         this.aiTargetState = AITargetState.CheckPoint;

         if (this.checkPointCounter < this.currentCheckPoints.Length) {
             this.currentTarget = currentCheckPoints[this.checkPointCounter].transform;
         }
    }

    /// <summary>
    /// Called through PlayerCollisionDelegate by InnerColliderReporter when the player enters or
    /// leaves the inner trigger.
    /// </summary>
    public void collidedWithPlayer()
    {
        animator.SetBool("AttackingPlayer", true);
    }

    public void exitCollsionWithPlayer() {
        animator.SetBool("AttackingPlayer", false);
    }


    public void Die ()
    {
        animator.SetTrigger("Dying");
    }

}
