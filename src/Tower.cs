using System.Collections;
using UnityEngine;

// Base of every tower: its stats, its footprint, its range indicator, and the action it repeats every actionDelay seconds while a wave runs
public abstract class Tower : MonoBehaviour
{
    [HeaderAttribute("Tower Stats")]
    // The Scriptable Object info used to store tower stats
    protected TowerSO towerData;
    // The number of enemies this tower has defeated
    [HideInInspector]
    public int enemiesDefeated;
    // The cash this tower has earned for the player
    [HideInInspector]
    public int moneyEarned;

    [HeaderAttribute("Component References")]
    [TooltipAttribute("The child shown while the tower is selected")]
    public GameObject rangeIndicator;
    // The component that displays the tower on screen
    protected SpriteRenderer spriteRenderer;
    // The collider used in checking valid placements and selection
    protected CircleCollider2D footprintCollider;

    [HeaderAttribute("Object References")]
    // A reference to the tower defense manager
    [HideInInspector]
    public TowerDefenseManager towerDefenseManager;

    // The running action loop, kept so that it can be stopped
    private IEnumerator actionCoroutine;

    protected virtual void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        footprintCollider = GetComponent<CircleCollider2D>();
    }

    // Initializes this instance of Tower with the passed in TowerStatsSO
    public virtual void Initialize(TowerStatsSO towerStatsType)
    {
        // Each tower gets its own TowerSO, so alterations stay on this instance and never alter shared assets
        towerData = ScriptableObject.CreateInstance<TowerSO>();
        towerData.Initialize(this, towerStatsType);

        spriteRenderer.sprite = towerStatsType.towerSprite;
        spriteRenderer.color = towerStatsType.towerColor;
        footprintCollider.radius = towerStatsType.sizeFootprint;
        gameObject.layer = LayerMask.NameToLayer("Tower");
        DeselectTower();
    }

    public TowerSO GetTowerData()
    {
        return towerData;
    }

    // Starts repeating the tower's action
    public void BeginTowerFunctions()
    {
        EndTowerFunctions();
        actionCoroutine = ActionCoroutine();
        StartCoroutine(actionCoroutine);
    }

    // Stops repeating the tower's action
    public void EndTowerFunctions()
    {
        if (actionCoroutine != null)
        {
            StopCoroutine(actionCoroutine);
            actionCoroutine = null;
        }
    }

    // Waits the current action delay before each action, so a support tower's change applies from the next one
    private IEnumerator ActionCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(towerData.GetCurrentTowerStats().actionDelay);
            TowerAction();
        }
    }

    // The work the tower does once every actionDelay seconds
    protected virtual void TowerAction()
    {
    }

    // Called once the tower stands on the map
    public virtual void TowerPlaced()
    {
    }

    // Called when the tower is sold, before it is destroyed
    public virtual void TowerRemoved()
    {
    }

    public void SelectTower()
    {
        rangeIndicator.SetActive(true);
    }

    public void DeselectTower()
    {
        rangeIndicator.SetActive(false);
    }
}
