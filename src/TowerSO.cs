using System.Collections.Generic;
using UnityEngine;

// Container for the stats related to a game object Tower - extends the functionality of ScriptableObject as it is only a container, not a component
[CreateAssetMenu(fileName = "TowerSO", menuName = "ScriptableObjects/Tower/TowerSO", order = 0)]
public class TowerSO : ScriptableObject
{
    [HeaderAttribute("Tower Stats")]
    // The default stats of the tower
    public TowerStats baseStats;
    // The list of support tower alterations that the tower currently possesses
    public List<SupportTowerStats> statAlterations;
    // The amalgamated TowerStats of the baseStats and statAlterations
    public TowerStats finalStats;
    // The current values of TowerStats being taken into account in the tower
    public TowerStats currentStats;

    // The asset the stats are built from
    private TowerStatsSO towerStatsType;

    // Mimics the functionality of a constructor as this script is not a MonoBehaviour, it is a ScriptableObject
    public void Initialize(Tower parentTower, TowerStatsSO towerStatsType)
    {
        this.towerStatsType = towerStatsType;
        baseStats = CreateStats();
        statAlterations = new List<SupportTowerStats>();
        UpdateStats();
    }

    public TowerStats GetCurrentTowerStats()
    {
        return currentStats;
    }

    // Adds a support tower's stats as an alteration and rebuilds the final stats
    public void AddAlteration(SupportTowerStats alteration)
    {
        statAlterations.Add(alteration);
        UpdateStats();
    }

    // Removes a support tower's alteration and rebuilds the final stats
    public void RemoveAlteration(SupportTowerStats alteration)
    {
        statAlterations.Remove(alteration);
        UpdateStats();
    }

    // Builds the stats class that matches the asset's tower type
    private TowerStats CreateStats()
    {
        if (towerStatsType is AttackTowerStatsSO attackStats)
        {
            return new AttackTowerStats(attackStats);
        }
        if (towerStatsType is CashGenerationTowerStatsSO cashStats)
        {
            return new CashGenerationTowerStats(cashStats);
        }
        if (towerStatsType is SupportTowerStatsSO supportStats)
        {
            return new SupportTowerStats(supportStats);
        }
        return new TowerStats(towerStatsType);
    }

    // The action delay is scaled by each alteration's actionDelayMod; range and cash amount are added to
    private void UpdateStats()
    {
        finalStats = CreateStats();
        foreach (SupportTowerStats alteration in statAlterations)
        {
            finalStats.actionDelay *= alteration.actionDelayMod;
            finalStats.towerRange += alteration.towerRangeMod;
            if (finalStats is CashGenerationTowerStats cashStats)
            {
                cashStats.cashAmount += alteration.cashAmountMod;
            }
        }
        // Nothing in a tower's stats changes in play, so the current stats are the final ones
        currentStats = finalStats;
    }
}
