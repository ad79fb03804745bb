/*
 * Callback contract for updating the scene for a given floor identifier.
 */
using UnityEngine;

public interface FloorManagerDelegate
{
        void updateSceneWithRotation(Floor.FloorIdentifier floor);
}
