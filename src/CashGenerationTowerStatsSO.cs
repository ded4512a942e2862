using UnityEngine;

// Editor asset for towers that earn cash for the player
[CreateAssetMenu(fileName = "CashGenerationTowerStatsSO", menuName = "ScriptableObjects/Tower/CashGenerationTowerStatsSO", order = 0)]
public class CashGenerationTowerStatsSO : TowerStatsSO
{
    [Header("Cash Generation")]
    [Tooltip("The amount of cash generated per action")]
    public int cashAmount = 25;
}
