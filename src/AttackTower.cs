using System.Collections.Generic;
using UnityEngine;

// A tower that attacks the enemies in its range: it fires a projectile at the enemy furthest along the track, or its flash hits every enemy in range at once
public class AttackTower : Tower
{
    [HeaderAttribute("Prefab References")]
    [TooltipAttribute("The projectile instantiated when the manager's pool has none to reuse")]
    public GameObject projectilePrefab;

    // The enemies within range, each of which also lists this tower
    private List<Enemy> trackedEnemies = new List<Enemy>();

    // Keeps the tracked enemies in step with those in range
    private void Update()
    {
        List<Enemy> enemiesInRange = new List<Enemy>();
        foreach (Collider2D enemyCollider in Physics2D.OverlapCircleAll(transform.position, towerData.GetCurrentTowerStats().towerRange, 1 << LayerMask.NameToLayer("Enemy")))
        {
            enemiesInRange.Add(enemyCollider.GetComponent<Enemy>());
        }

        foreach (Enemy enemy in enemiesInRange)
        {
            if (!trackedEnemies.Contains(enemy))
            {
                trackedEnemies.Add(enemy);
                enemy.AddTowerToTracking(this);
            }
        }

        foreach (Enemy enemy in trackedEnemies.ToArray())
        {
            if (!enemiesInRange.Contains(enemy))
            {
                RemoveEnemyFromTracking(enemy);
                enemy.RemoveTowerFromTracking(this);
            }
        }
    }

    // Called by an enemy that leaves the game world
    public void RemoveEnemyFromTracking(Enemy toRemove)
    {
        trackedEnemies.Remove(toRemove);
    }

    public void IncrementEnemiesDefeated()
    {
        enemiesDefeated++;
    }

    protected override void TowerAction()
    {
        if (trackedEnemies.Count == 0)
        {
            return;
        }

        AttackTowerStats attackStats = (AttackTowerStats)towerData.GetCurrentTowerStats();
        if (attackStats.attackType == AttackTowerStatsSO.AttackType.Flash)
        {
            // A copy is walked, since each defeated enemy removes itself from the tracked list
            foreach (Enemy enemy in trackedEnemies.ToArray())
            {
                enemy.ReceiveAttack(attackStats.projectileType, this);
            }
            return;
        }

        Enemy target = trackedEnemies[0];
        foreach (Enemy enemy in trackedEnemies)
        {
            if (enemy.enemyPathFollower.distanceTravelled > target.enemyPathFollower.distanceTravelled)
            {
                target = enemy;
            }
        }
        FireProjectile(attackStats.projectileType, target);
    }

    // Reuses a projectile from the manager's pool when there is one
    private void FireProjectile(ProjectileStatsSO projectileType, Enemy target)
    {
        Projectile projectile;
        if (towerDefenseManager.inactiveProjectiles.Count > 0)
        {
            projectile = towerDefenseManager.inactiveProjectiles[0];
            towerDefenseManager.inactiveProjectiles.RemoveAt(0);
            projectile.transform.position = transform.position;
            projectile.gameObject.SetActive(true);
        }
        else
        {
            projectile = Instantiate(projectilePrefab, transform.position, Quaternion.identity).GetComponent<Projectile>();
        }

        towerDefenseManager.AddActiveProjectile(projectile);
        projectile.Initialize(this, projectileType, target, towerData.statAlterations);
    }
}
