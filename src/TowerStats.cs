/*
 * Plain C# class holding one tower's base stats at runtime, filled from a TowerStatsSO asset, from
 * another TowerStats, or from arguments. AnalysisWindow reads its name, sprite and color for
 * display.
 */
using UnityEngine;

public class TowerStats
{
    #region Appearance Stats

    /// <summary>
    /// Every constructor overwrites all nine fields, so these initializers (0.5, 1, 2.5, 200) never
    /// survive construction.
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

    // Constructors
    // ScriptableObject Constructor
    public TowerStats(TowerStatsSO tsso)
    {
        // Sprite is a reference, so the stats object and the asset point at the same sprite; Color
        // is a struct and is copied.
        this.towerName = tsso.towerName;
        this.towerSprite = tsso.towerSprite;
        this.towerColor = tsso.towerColor;
        this.sizeFootprint = tsso.sizeFootprint;
        this.towerTargetRotation = tsso.towerTargetRotation;
        this.actionDelay = tsso.actionDelay;
        this.towerRange = tsso.towerRange;
        this.towerCost = tsso.towerCost;
        this.placementZoneType = tsso.placementZoneType;
    }

    // Copy Constructor
    public TowerStats(TowerStats ts)
    {
        // Field-for-field copy; a subclass instance passed here yields only these base fields.
        this.towerName = ts.towerName;
        this.towerSprite = ts.towerSprite;
        this.towerColor = ts.towerColor;
        this.sizeFootprint = ts.sizeFootprint;
        this.towerTargetRotation = ts.towerTargetRotation;
        this.actionDelay = ts.actionDelay;
        this.towerRange = ts.towerRange;
        this.towerCost = ts.towerCost;
        this.placementZoneType = ts.placementZoneType;
    }

    // Direct Constructor
    public TowerStats(string n, Sprite spt, Color col, float s, bool r, float ad, float tr, int cos, TowerPlacementZone.TPZType zt)
    {
        // Argument order is not field order: s is the footprint size, r is the rotation flag, and
        // zt comes last.
        this.towerName = n;
        this.towerSprite = spt;
        this.towerColor = col;
        this.sizeFootprint = s;
        this.towerTargetRotation = r;
        // actionDelay is a delay between actions, so a larger value means slower actions.
        this.actionDelay = ad;
        this.towerRange = tr;
        this.towerCost = cos;
        this.placementZoneType = zt;
    }
}
