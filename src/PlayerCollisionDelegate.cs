/*
 * Callback contract for being told when contact with the player starts and ends.
 */
using UnityEngine;
public interface PlayerCollisionDelegate 
{
    void collidedWithPlayer();
    void exitCollsionWithPlayer();
}
