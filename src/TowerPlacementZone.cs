/*
 * Tags a 2D area with a zone type read by tower placement checks.
 */
using UnityEngine;

public class TowerPlacementZone : MonoBehaviour
{
    public TPZType towerPlaceMentZoneType;

    public enum TPZType
    {
        Default,
        Invalid
    }
}
