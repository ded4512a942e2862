using UnityEngine;

// A tower that adds cash to the player's balance each action
public class CashGenerationTower : Tower
{
    protected override void TowerAction()
    {
        int cashAmount = ((CashGenerationTowerStats)towerData.GetCurrentTowerStats()).cashAmount;
        towerDefenseManager.AdjustPlayerCash(cashAmount);
        moneyEarned += cashAmount;
    }
}
