using UnityEngine;

// Runtime stat holder for cash generation towers
public class CashGenerationTowerStats : TowerStats
{
    [Header("Cash Generation")]
    [Tooltip("The amount of cash generated per action")]
    public int cashAmount;

    // ScriptableObject Constructor
    public CashGenerationTowerStats(CashGenerationTowerStatsSO cgtsso) : base(cgtsso)
    {
        this.cashAmount = cgtsso.cashAmount;
    }
}
