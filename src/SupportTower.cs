using System.Collections.Generic;
using UnityEngine;

// A tower whose stats stand as an alteration on every tower in its range while it is placed
public class SupportTower : Tower
{
    // The towers this tower currently alters
    private List<Tower> supportedTowers = new List<Tower>();

    // Alters the towers already in range, and each tower placed in range later
    public override void TowerPlaced()
    {
        SupportTowersInRange();
        towerDefenseManager.OnTowerPlaced.AddListener(SupportNewestTower);
    }

    // Takes the alteration off every supported tower that still stands
    public override void TowerRemoved()
    {
        foreach (Tower tower in supportedTowers)
        {
            if (tower != null)
            {
                tower.GetTowerData().RemoveAlteration((SupportTowerStats)towerData.GetCurrentTowerStats());
            }
        }
        supportedTowers.Clear();
    }

    // A tower removed with its round stops watching for new towers too
    private void OnDestroy()
    {
        towerDefenseManager.OnTowerPlaced.RemoveListener(SupportNewestTower);
    }

    private void SupportNewestTower()
    {
        Tower newestTower = towerDefenseManager.GetNewestTower();
        if (Vector2.Distance(newestTower.transform.position, transform.position) <= towerData.GetCurrentTowerStats().towerRange + newestTower.GetTowerData().GetCurrentTowerStats().sizeFootprint)
        {
            Support(newestTower);
        }
    }

    private void SupportTowersInRange()
    {
        Collider2D[] towerColliders = Physics2D.OverlapCircleAll(transform.position, towerData.GetCurrentTowerStats().towerRange, 1 << LayerMask.NameToLayer("Tower"));
        for (int i = 0; i < towerColliders.Length; i++)
        {
            Support(towerColliders[i].GetComponent<Tower>());
        }
    }

    private void Support(Tower tower)
    {
        if (tower != this && !supportedTowers.Contains(tower))
        {
            supportedTowers.Add(tower);
            tower.GetTowerData().AddAlteration((SupportTowerStats)towerData.GetCurrentTowerStats());
        }
    }
}
