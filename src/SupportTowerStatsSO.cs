/*
 * Asset type holding the modifier values for a support tower, on top of the base fields from
 * TowerStatsSO. The SupportTowerStats constructor that takes this asset copies each field by name,
 * so the two classes must keep the same fields. The lists are handed over by reference, so runtime
 * changes to them touch the asset's lists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adds the asset to the Create menu under ScriptableObjects/Tower; order sets its position among
/// sibling entries.
/// </summary>
[CreateAssetMenu(fileName = "SupportTowerStatsSO", menuName = "ScriptableObjects/Tower/SupportTowerStatsSO", order = 0)]
public class SupportTowerStatsSO : TowerStatsSO
{
    #region Support Tower Stats

    /// <summary>
    /// New assets start with 1 here; every other modifier starts at 0 or null.
    /// </summary>
    [Header("Tower Modifiers")]
    [Tooltip("The amount of time waited between tower actions")]
    public float actionDelayMod = 1f;

    [Tooltip("The range at which the tower detects other entities")]
    public float towerRangeMod;

    #endregion

    #region Attack Tower Stats

    [Header("AttackTower Modifiers")]
    [Tooltip("The number of projectiles created from one tower shot of this projectile")]
    public int numProjectilesMod;


    /// <summary>
    /// This is the tower-level spread; the child-projectile spread is the last field in the class.
    /// </summary>
    [Tooltip("The angle in degrees that multiple projectiles will be evenly spread over")]
    public float towerMultipleProjectileSpreadAngleMod;

    [Tooltip("The angle in degrees that any given projectile can be randomly offset by")]
    public float randomProjectileSpreadAngleMod;

    [Tooltip("The attribute types of the attack tower")]
    public List<DamageAttribute> towerAttributesMod;


    #endregion

    #region Cash Generation Tower Stats


    // Cash Generation Tower Variables
    [Header("CashGenerationTower Modifiers")]
    [Tooltip("The amount of cash generated per action")]
    public int cashAmountMod;


    #endregion

    #region Projectile Impact Stats

    // Dispensable Settings
    [Header("Projectile Modifiers")]
    [Tooltip("The number of enemies that can be hit by this projectile before it despawns")]
    public int pierceAmountMod;

    [Tooltip("The damange inflicted by this projectile on any enemy it hits")]
    public int damageMod;

    [Tooltip("The attribute types of the projectile")]
    public List<DamageAttribute> projectileAttributesMod;

    #endregion

    #region Projectile Movement Stats

    // Movement Stats
    [Header("Projectile Movement Stats")]
    [Tooltip("The speed at which the projectile flies")]
    public float flightSpeedMod;

    [Tooltip("The time before the projectile is destroyed after not hitting anything")]
    public float lifeSpanMod;

    [Tooltip("The distance that the projectile will search for enemies to seek towards based on AttackType")]
    public float maxEnemySearchRangeMod;

    [Tooltip("The distance that the projectile will search for enemies to deal AOE damage")]
    public float aoeDamageRangeMod;

    #endregion

    #region Projectile Child Spawning Stats

    // When Spawning Child Projectiles
    [Header("Projectile Child Spawning")]
    [Tooltip("The angle in degrees that multiple projectiles will be evenly spread over")]
    public float projectileMultipleProjectileSpreadAngleMod;

    #endregion
}
