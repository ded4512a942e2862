/*
 * Copies the attack fields from an AttackTowerStatsSO on top of what the base TowerStats
 * constructor copies, so each tower's runtime stats carry its projectile and attack type.
 */
using UnityEngine;

// Runtime stat holder for attack towers
public class AttackTowerStats : TowerStats
{
    [Header("Attack")]
    [Tooltip("The projectile the tower fires, or whose damage its flash deals")]
    public ProjectileStatsSO projectileType;

    [Tooltip("How the tower attacks")]
    public AttackTowerStatsSO.AttackType attackType;

    // ScriptableObject Constructor
    public AttackTowerStats(AttackTowerStatsSO atsso) : base(atsso)
    {
        this.projectileType = atsso.projectileType;
        this.attackType = atsso.attackType;
    }
}
