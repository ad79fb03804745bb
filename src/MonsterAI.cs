/*
 * Enemy behaviour on a NavMeshAgent. The enemy patrols currentCheckPoints in a loop until a
 * collider whose rigidbody has PlayerObject enters its trigger. It then chases the player's
 * predicted position, and returns to the nearest checkpoint once the player is
 * playerDistanceChaseMax or more away. InnerColliderReporter and the sword's SwordCollisionReporter
 * call collidedWithPlayer and exitCollsionWithPlayer to toggle the attack animation. Die starts the
 * dying animation, and the object destroys itself once the Dead state plays.
 */
using UnityEngine;
using UnityEngine.AI;
[RequireComponent(typeof(Rigidbody))]
public class MonsterAI : MonoBehaviour,  PlayerCollisionDelegate, SwordCollisionDelegate
{
    public enum AITargetState { Player, CheckPoint, };
    public AITargetState aiTargetState;
    public GameObject[] currentCheckPoints = new GameObject[0];
    public float playerDistanceChaseMax = 5f;
    public float playerDistanceChaseMin = 1.5f;
    public float chaseSpeedMulitplier = 1f;
    /// <summary>
    /// Holds -1 until Start sets it to 0. After that it indexes currentCheckPoints.
    /// </summary>
    protected int checkPointCounter = -1;
    protected Animator animator;
    public NavMeshAgent navMeshAgent;
    protected GameObject player;
    public InnerColliderReporter innerColliderReporter;
    public SwordCollisionReporter swordCollisionReporter;
    // Start is called before the first frame update
    void Start()
    {
        // With no checkpoints, the agent gets no destination and the reporter delegate is not set.
        // Any exception during setup is swallowed.
        try {
            this.aiTargetState = AITargetState.CheckPoint;
            this.animator = GetComponent<Animator>();
            this.checkPointCounter = 0;
			if (this.currentCheckPoints.Length != 0) {

                navMeshAgent.destination = this.currentCheckPoints [this.checkPointCounter].transform.position;
                this.innerColliderReporter.playerCollisionDelegate = this;
                this.swordCollisionReporter.swordCollisionDelegate = this;
			}
		} catch (System.Exception ) {
		}
    }
    private void OnTriggerEnter(Collider c)
    {
        // A chase starts only for colliders whose attached rigidbody carries PlayerObject.
        if (c.attachedRigidbody && c.attachedRigidbody.gameObject.GetComponent<PlayerObject> ()) {
			this.player = c.attachedRigidbody.gameObject;
			this.aiTargetState = MonsterAI.AITargetState.Player;
            this.moveToPlayerPoint();
        }

    }
    
    // Update is called once per frame
    void Update()
    {
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Dead"))
        {
            Destroy(this.gameObject);
        } 
        switch (this.aiTargetState) {
		case AITargetState.Player:
                moveToPlayerPoint();
			break;
		default:
			// Moves to the next checkpoint within 0.2 of the stopping distance. The pathPending
			// check keeps a path that is still being computed from counting as arrived.
			if (this.navMeshAgent && this.navMeshAgent.remainingDistance - this.navMeshAgent.stoppingDistance < 0.2f && !this.navMeshAgent.pathPending) {
				switch (this.aiTargetState) {
				case AITargetState.CheckPoint:
					this.incrementCheckPointCounter ();
					if (this.currentCheckPoints.Length > this.checkPointCounter) {
						navMeshAgent.destination = this.currentCheckPoints [this.checkPointCounter].transform.position;
					}
					break;
				}
			}
			break;
		}

		if (this.animator && this.navMeshAgent) {
                // vely is the agent's speed as a fraction of its maximum. For example, 1.75 out of
                // 3.5 gives 0.5.
                this.animator.SetFloat("vely", this.navMeshAgent.velocity.magnitude / this.navMeshAgent.speed);
        }
    }
    private void incrementCheckPointCounter() {
        // Wraps after the last index. With three checkpoints the order is 0, 1, 2, 0.
        if (this.checkPointCounter < this.currentCheckPoints.Length - 1)
        {
            this.checkPointCounter++;
        }
        else {
            this.checkPointCounter = 0;
        }
    }
    /// <summary>
    /// Leads the target by time = distance / agent speed. For example, 4 units at speed 2 gives 2
    /// s, so a velocity of (1,0,0) aims 2 units ahead. The point snaps to the nearest NavMesh point
    /// within that distance, or is used raw if none is found.
    /// </summary>
    private void setPredictedPosition(Vector3 position, Vector3 rawVelocity) {
        try
        {
            float distance = Vector3.Distance(position, this.navMeshAgent.transform.position);
            float time = distance / this.navMeshAgent.speed;
            Vector3 newPosition = position + time * rawVelocity;
            NavMeshHit hit;

            if (NavMesh.SamplePosition(newPosition, out hit, distance, NavMesh.AllAreas))
            {
                this.navMeshAgent.destination = hit.position;

            }
            else
            {
                this.navMeshAgent.destination = newPosition;
            }
        }catch(System.Exception e) {
            Debug.Log("" + e);
        }
    }
    private void moveToPlayerPoint() {
        float distance = Vector3.Distance(transform.position, this.player.transform.position);
        // With the defaults 5 and 1.5: at 5 or more the chase stops, between 1.5 and 5 the target
        // is re-aimed, and at 1.5 or less the last destination is kept.
        if (distance >= this.playerDistanceChaseMax)
        {
            this.stopChasing();
        }
        else if (distance > this.playerDistanceChaseMin)
        {
            // The player object must carry a PlayerVelocityReporter.
            PlayerVelocityReporter velocityReporter = player.GetComponent<PlayerVelocityReporter>();
            this.setPredictedPosition(this.player.transform.position, velocityReporter.rawVelocity);
        }
    }

    /// <summary>
    /// Scans linearly and keeps the first of any tied distances. Returns 0 for an empty array.
    /// </summary>
    private int nearestCheckPointIndex() {
        int nearestCheckPointIndex = 0;
		float minDistanceCheckpoint = float.MaxValue;
        for (int i = 0; i < this.currentCheckPoints.Length; i++)
        {
			GameObject checkPoint = this.currentCheckPoints[i];
			float distanceToCheckpoint = Vector3.Distance(transform.position, checkPoint.transform.position);
			if (distanceToCheckpoint < minDistanceCheckpoint)
			{
				nearestCheckPointIndex = i;
				minDistanceCheckpoint = distanceToCheckpoint;
			}
		}
        return nearestCheckPointIndex;
    }
    /// <summary>
    /// Patrol resumes at the checkpoint nearest the monster, not where it left off.
    /// </summary>
    private void stopChasing() {
        this.player = null;
        this.checkPointCounter = this.nearestCheckPointIndex();
        this.aiTargetState = AITargetState.CheckPoint;
        if (this.currentCheckPoints.Length > this.checkPointCounter)
        {
            navMeshAgent.destination = this.currentCheckPoints[this.checkPointCounter].transform.position;
        }
    }
    public void collidedWithPlayer()
    {
        this.animator.SetBool("AttackingPlayer", true);
    }
    public void exitCollsionWithPlayer()
    {
        this.animator.SetBool("AttackingPlayer", false);
    }
    public void Die() {
        this.animator.SetTrigger("Dying");

    }

}
