using System.Collections.Generic;
using UnityEngine;

// Container for the stats related to a game object Enemy - extends the functionality of ScriptableObject as it is only a container, not a component
[CreateAssetMenu(fileName = "EnemySO", menuName = "ScriptableObjects/Enemy/EnemySO", order = 0)]
public class EnemySO : ScriptableObject
{
    [HeaderAttribute("Enemy Stats")]
    // The default stats of the enemy
    public EnemyStats baseStats;
    // The list of alterations that the enemy currently possesses
    public List<EnemyStats> statAlterations;
    // The amalgamated EnemyStats of the baseStats and statAlterations
    public EnemyStats finalStats;
    // The current values of EnemyStats being taken into account in the enemy
    public EnemyStats currentStats;

    // Mimics the functionality of a constructor as this script is not a MonoBehaviour, it is a ScriptableObject
    public void Initialize(Enemy parentEnemy, EnemyStatsSO enemyStatsType, List<EnemyStats> alterations = null)
    {
        // Each stage copies the one before it, but the list fields stay shared references. Only
        // currentStats.health changes in play, so finalStats.health keeps the full health.
        baseStats = new EnemyStats(enemyStatsType);
        finalStats = new EnemyStats(baseStats);
        currentStats = new EnemyStats(finalStats);
    }

    // Adjusts the current Health value of the enemy by the given amount, handling the Health <= 0 condition by calling a special method
    public void AdjustEnemyHealth(Enemy parentEnemy, int amount, AttackTower damageSourceTower)
    {
        // Callers pass negative values for damage.
        currentStats.health += amount;

        // Destroy the enemy if their current health reaches or goes below zero
        if(currentStats.health <= 0)
        {
            EnemyDefeated(parentEnemy, damageSourceTower);
        }
    }

    // Handles the Health <= 0 condition
    private void EnemyDefeated(Enemy parentEnemy, AttackTower damageSourceTower = null)
    {
        // Add the amount in the enemies finalStats health to the player's cash balance
        parentEnemy.towerDefenseManager.AdjustPlayerCash(finalStats.health);

        // If the destroyed enemy has any child enemies...
        for (int i = 0; i < currentStats.childEnemies.Count; i++)
        {
            // ... spawn them in sequence at a small offset behind the destroyed enemy
            parentEnemy.towerDefenseManager.SpawnEnemy(currentStats.childEnemies[i], parentEnemy.enemyPathFollower.distanceTravelled - (i + 0.25f));
        }

        // Increment the killing tower's enemiesDefeated value
        if (damageSourceTower != null)
        {
            // With no source tower, the kill is not counted toward any tower.
            damageSourceTower.IncrementEnemiesDefeated();
        }

        // Execute method to remove this enemy from the game world
        parentEnemy.DestroyEnemy();
    }

    // Returns the total Health value of the instance of EnemySO plus the health value of all of its childEnemies and any of their childEnemies, recursively
    public int GetHierarchyHealthRecursive()
    {
        // This enemy counts its current health, while children count their full asset health.
        // childEnemies must not form a cycle.
        if (currentStats.childEnemies.Count > 0)
        {
            int childHealthTotal = 0;
            for (int i = 0; i < currentStats.childEnemies.Count; i++)
            {
                childHealthTotal += currentStats.childEnemies[i].GetHierarchyHealthRecursive();
            }
            return currentStats.health + childHealthTotal;
        }
        else
        {
            return currentStats.health;
        }
    }
}
