/*
 * Runtime copy of a tower's base stats, inherited from TowerStats, plus modifier values for tower
 * action, attack projectiles, cash generation, projectile impact, movement and child spawning. It
 * can be built from a SupportTowerStatsSO asset, from another SupportTowerStats, or from
 * arguments. The three constructors that only call the base leave every modifier at its
 * initializer.
 */
using System.Collections.Generic;
using UnityEngine;

public class SupportTowerStats : TowerStats
{

    #region Support Tower Stats

    /// <summary>
    /// actionDelayMod is the only modifier with a non-zero default (1); every other number starts
    /// at 0 and both lists at null.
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


    [Tooltip("The angle in degrees that multiple projectiles will be evenly spread over")]
    public float towerMultipleProjectileSpreadAngleMod;

    [Tooltip("The angle in degrees that any given projectile can be randomly offset by")]
    public float randomProjectileSpreadAngleMod;

    /// <summary>
    /// Stays null unless set by the asset, copy or full constructor.
    /// </summary>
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


    // Contructors

    public SupportTowerStats(TowerStatsSO tsso) : base(tsso)
    {
    }

    /// <summary>
    /// Overloads bind on the static type, so a SupportTowerStats passed as TowerStats comes here
    /// and keeps only the base fields, losing its modifiers.
    /// </summary>
    public SupportTowerStats(TowerStats ts) : base(ts)
    {
    }

    /// <summary>
    /// Sets only the nine base fields; all modifiers keep their defaults.
    /// </summary>
    public SupportTowerStats(string n, Sprite spt, Color col, float s, bool r, float ad, float tr, int cos, TowerPlacementZone.TPZType zt) : base(n, spt, col, s, r, ad, tr, cos, zt)
    {
    }

    // ScriptableObject Constructor
    public SupportTowerStats(SupportTowerStatsSO stsso) : base(stsso)
    {
        // A SupportTowerStatsSO argument picks this constructor over the TowerStatsSO one because
        // it is the more specific overload. It copies every modifier, and the two list fields keep
        // references to the asset's lists rather than new lists.
        this.actionDelayMod = stsso.actionDelayMod;
        this.towerRangeMod = stsso.towerRangeMod;
        this.numProjectilesMod = stsso.numProjectilesMod;
        this.towerMultipleProjectileSpreadAngleMod = stsso.towerMultipleProjectileSpreadAngleMod;
        this.randomProjectileSpreadAngleMod = stsso.randomProjectileSpreadAngleMod;
        this.towerAttributesMod = stsso.towerAttributesMod;
        this.cashAmountMod = stsso.cashAmountMod;
        this.pierceAmountMod = stsso.pierceAmountMod;
        this.damageMod = stsso.damageMod;
        this.projectileAttributesMod = stsso.projectileAttributesMod;
        this.flightSpeedMod = stsso.flightSpeedMod;
        this.lifeSpanMod = stsso.lifeSpanMod;
        this.maxEnemySearchRangeMod = stsso.maxEnemySearchRangeMod;
        this.aoeDamageRangeMod = stsso.aoeDamageRangeMod;
        // Any field added to this class needs a line here, in the copy constructor and in the full
        // constructor, plus a matching field on SupportTowerStatsSO.
        this.projectileMultipleProjectileSpreadAngleMod = stsso.projectileMultipleProjectileSpreadAngleMod;
    }

    // Copy Constructor
    public SupportTowerStats(SupportTowerStats sts) : base(sts)
    {
        // Numbers are copied by value, but both lists are shared by reference with the source, so
        // adding an attribute through the copy also changes the original.
        this.actionDelayMod = sts.actionDelayMod;
        this.towerRangeMod = sts.towerRangeMod;
        this.numProjectilesMod = sts.numProjectilesMod;
        this.towerMultipleProjectileSpreadAngleMod = sts.towerMultipleProjectileSpreadAngleMod;
        this.randomProjectileSpreadAngleMod = sts.randomProjectileSpreadAngleMod;
        this.towerAttributesMod = sts.towerAttributesMod;
        this.cashAmountMod = sts.cashAmountMod;
        this.pierceAmountMod = sts.pierceAmountMod;
        this.damageMod = sts.damageMod;
        this.projectileAttributesMod = sts.projectileAttributesMod;
        this.flightSpeedMod = sts.flightSpeedMod;
        this.lifeSpanMod = sts.lifeSpanMod;
        this.maxEnemySearchRangeMod = sts.maxEnemySearchRangeMod;
        this.aoeDamageRangeMod = sts.aoeDamageRangeMod;
        this.projectileMultipleProjectileSpreadAngleMod = sts.projectileMultipleProjectileSpreadAngleMod;
    }

    // Direct Constructor
    public SupportTowerStats(string n,
                             Sprite spt,
                             Color col,
                             float s,
                             bool r,
                             float ad,
                             float tr,
                             int cos,
                             TowerPlacementZone.TPZType zt,
                             float adm,
                             float trm,
                             int npm,
                             float tmpsam,
                             float rpsam,
                             List<DamageAttribute> tattm,
                             int cam,
                             int pam,
                             int dm,
                             List<DamageAttribute> pattm,
                             float fsm,
                             float lsm,
                             float mesrm,
                             float aoedrm,
                             float pmpsam)
        : base(n, spt, col, s, r, ad, tr, cos, zt)
    {
        // The first nine arguments go to TowerStats; these fifteen set the modifiers in the order
        // the fields are declared above.
        this.actionDelayMod = adm;
        this.towerRangeMod = trm;
        this.numProjectilesMod = npm;
        this.towerMultipleProjectileSpreadAngleMod = tmpsam;
        this.randomProjectileSpreadAngleMod = rpsam;
        // Lists passed in are stored as given, not copied.
        this.towerAttributesMod = tattm;
        this.cashAmountMod = cam;
        this.pierceAmountMod = pam;
        this.damageMod = dm;
        this.projectileAttributesMod = pattm;
        this.flightSpeedMod = fsm;
        this.lifeSpanMod = lsm;
        this.maxEnemySearchRangeMod = mesrm;
        this.aoeDamageRangeMod = aoedrm;
        this.projectileMultipleProjectileSpreadAngleMod = pmpsam;
    }
}
