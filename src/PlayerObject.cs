using UnityEngine;

/*
 * This class is intended to be attached to any GameObject considered the player.
 * Enemies check for it to know if they may be colliding with the player.
 */
public class PlayerObject : MonoBehaviour
{
}
