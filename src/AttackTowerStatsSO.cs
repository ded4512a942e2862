using UnityEngine;

// Editor asset for towers that attack enemies in their range
[CreateAssetMenu(fileName = "AttackTowerStatsSO", menuName = "ScriptableObjects/Tower/AttackTowerStatsSO", order = 0)]
public class AttackTowerStatsSO : TowerStatsSO
{
    // How the tower attacks: by firing a projectile at one enemy, or by a flash that hits every enemy in range at once
    public enum AttackType
    {
        Projectile,
        Flash
    }

    [Header("Attack")]
    [Tooltip("The projectile the tower fires, or whose damage its flash deals")]
    public ProjectileStatsSO projectileType;

    [Tooltip("How the tower attacks")]
    public AttackType attackType;
}
