/*
 * Marks a floor with the side it represents, which FloorManager reads for the bottom floor.
 */
using UnityEngine;

public class Floor : MonoBehaviour
{
    [System.Serializable]
    public enum FloorIdentifier
    {
        West,
        East,
        Top,
        Bottom,
    }
    
    public Floor.FloorIdentifier floorIdentifier;

}
