using UnityEngine;

/// <summary>
/// Orbits the player at a stored offset and pulls in to the first wall hit so the view never passes
/// through geometry.
/// </summary>
public class CameraController : MonoBehaviour
{
    public GameObject player;       //Public variable to store a reference to the player game object
    public float turnSpeed = 1;
    private Vector3 offset;         //Private variable to store the offset distance between the player and camera
    public FloorManager fm;
    private LayerMask originalCullingMask;
    public float PlayerCullingDistance;

    // Start is called before the first frame update
    void Start () 
    {
        // The initial offset comes from the scene layout, so the editor placement sets the
        // starting distance and angle.
        offset = transform.position - player.transform.position;
        originalCullingMask = GetComponent<Camera>().cullingMask;
    }

    /// <summary>
    /// x input orbits around world up; y input tilts around the camera's right axis.
    /// </summary>
    public void AdjustOffset(Vector2 adjustment){
        adjustLookXOffset(adjustment.x);
        adjustLookYOffset(adjustment.y);
    }

    void adjustLookXOffset(float lookX)
    {
      
        float horz = lookX * turnSpeed;
        offset = Quaternion.AngleAxis(horz, Vector3.up) * offset;
 
    }
        void adjustLookYOffset(float lookY)
    {
        // Look y is inverted so pushing up tilts the view down.
        lookY = -1 * lookY;
        float x = transform.rotation.eulerAngles.x;
        // Euler x wraps to 0 to 360, so these bands stand in for pitch limits. The checks for each
        // sign stop the tilt from going further in that direction.
        bool camAboveAndPlus = x>= 85 && x <= 270;
        bool camBelowAndNeg = x >= 200 && x <= 330;
        if (Mathf.Sign(lookY) == 1 && camAboveAndPlus)
        {
            return;
        }
      
        if (Mathf.Sign(lookY) == -1 && camBelowAndNeg)
        {
            return;
        }

        float ver = lookY * turnSpeed;
        offset = Quaternion.AngleAxis(ver, transform.right) * offset;

    }

    // LateUpdate is called at when all other calculations are completed. Making it a prime candidate for camera control.
    void LateUpdate () 
    {
        // set camera position to where the player is, along with an offset.
        transform.position = player.transform.position + offset;

        // Now look at the player.
        transform.LookAt(player.transform.position);

        // Position Camera so it does not pass through our walls and clips into the board
        int CameraBumperMask =  LayerMask.GetMask(new string[] {"CameraBumper", "Walls", "Sliding Door"});
        // Layers are looked up by name each frame; a missing layer name contributes no bits to the
        // mask.
        RaycastHit hit;
        // The line runs from player to camera, so the nearest blocker is hit and the camera moves
        // to that point.
        if (Physics.Linecast(player.transform.position, transform.position, out hit, CameraBumperMask)){
            // The camera is kept at least 3 units above the bottom floor, e.g. floor at y=0 with
            // the hit at y=1 gives y=3.
            float floorHeight = fm.BottomFloor.transform.position.y + 3;
            float pointAdjustedHeight = Mathf.Clamp(hit.point.y, floorHeight, float.PositiveInfinity);
           this.transform.position = new Vector3(hit.point.x, pointAdjustedHeight, hit.point.z);

           
        }

        // Hide the player model if we get too close without moving the camera to prevent clipping
        if(Vector3.Distance(transform.position, player.transform.position) < PlayerCullingDistance){
            
            // Removes only the "Player" bit from the culling mask; moving far enough away restores
            // the mask saved at Start.
            GetComponent<Camera>().cullingMask = GetComponent<Camera>().cullingMask & ~(1 << LayerMask.NameToLayer("Player"));
        }else{
            GetComponent<Camera>().cullingMask = originalCullingMask;
        }
    }
}
