/*
 * Abstract asset base holding the fields every tower stats asset shares. Only concrete subclasses
 * such as SupportTowerStatsSO can be created as assets, and TowerStats copies each of these fields
 * in its asset constructor.
 */
using UnityEngine;


public abstract class TowerStatsSO : ScriptableObject
{

    #region Appearance Stats

    /// <summary>
    /// These initializers are the values a newly created asset starts with.
    /// </summary>
    [Header("Appearance")]
    [Tooltip("The name of the tower")]
    public string towerName;

    [Tooltip("The visual appearance of the tower")]
    public Sprite towerSprite;

    [Tooltip("Tint color of tower sprite")]
    public Color towerColor;

    [Tooltip("Whether or not the tower sprite rotates along with their projectile launching")]
    public bool towerTargetRotation;

    [Tooltip("The type of zone in which the tower can be placed")]
    public TowerPlacementZone.TPZType placementZoneType;

    [Tooltip("The size of the tower's CircleCollider2D used in checking valid placements")]
    public float sizeFootprint = 0.5f;

    #endregion

    #region Shared Stats

    [Header("Tower Action")]
    [Tooltip("The amount of time waited between tower actions")]
    public float actionDelay = 1f;

    [Tooltip("The range at which the tower detects other entities")]
    public float towerRange = 2.5f;

    #endregion

    #region Tower Placement Stats

    [Header("Tower Placement")]
    [Tooltip("The cost in Player Cash to buy the tower")]
    public int towerCost = 200;

    #endregion
}
