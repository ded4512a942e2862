using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    [HeaderAttribute("Enemy Stats")]
    // The Scriptable Object info used to store enemy stats
    [HideInInspector]
    public EnemySO enemyData;

    [HeaderAttribute("Target Tracking")]
    // A list of all AttackTowers that are currently tracking this enemy
    public List<AttackTower> targetingTowers;

    [HeaderAttribute("Component References")]
    // The component responsible for movement
    [HideInInspector]
    public EnemyPathFollower enemyPathFollower;
    // The component that displays the enemy on screen
    [HideInInspector]
    public SpriteRenderer spriteRenderer;

    [HeaderAttribute("Object References")]
    // A reference to the tower defense manager
    [HideInInspector]
    public TowerDefenseManager towerDefenseManager;

    private void Awake()
    {
        enemyPathFollower = GetComponent<EnemyPathFollower>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        targetingTowers = new List<AttackTower>();
    }

    // Called when the enemy is encapsulated by a trigger zone
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // If the enemy collided with a projectile, take damage
        if (collision.gameObject.layer == LayerMask.NameToLayer("Projectile"))
        {
            // The parent tower is cast to AttackTower, so only projectiles fired by an AttackTower
            // belong on this layer.
            Projectile proj = collision.GetComponent<Projectile>();
            ReceiveAttack(proj, (AttackTower)proj.parentTower, true);
            // Return here so a projectile hit is never also handled as reaching the end of the
            // track.
            return;
        }
        // If the enemy collided with an end-of-track, damage the player
        if (collision.gameObject.layer == LayerMask.NameToLayer("EnemyTrack"))
        {
            // Reaching an end-of-track zone hurts the player; this handler does nothing else to
            // the enemy.
            DamagePlayer();
        }
    }

    // Initializes this instance of Enemy with the passed in EnemyStatsSO and list of potential alterations
    public void Initialize(EnemyStatsSO enemyStatsType, List<EnemyStats> alterations = null)
    {
        // The tracking list is reset here, so an instance that is initialized again starts with no
        // towers tracking it.
        targetingTowers = new List<AttackTower>();

        spriteRenderer.sprite = enemyStatsType.enemySprite;
        spriteRenderer.color = enemyStatsType.enemyColor;
        enemyPathFollower.speed = enemyStatsType.speed;
        enemyPathFollower.rotateOnPath = enemyStatsType.enemyMovementRotation;

        // Each enemy gets its own EnemySO, so health changes stay on this instance and never alter
        // shared assets.
        enemyData = ScriptableObject.CreateInstance<EnemySO>();
        enemyData.Initialize(this, enemyStatsType, alterations);
    }

    // Adds the given AttackTower to the list of trackers
    public void AddTowerToTracking(AttackTower toAdd)
    {
        targetingTowers.Add(toAdd);
    }

    // Removes the given AttackTower from the list of trackers
    public void RemoveTowerFromTracking(AttackTower toRemove)
    {
        targetingTowers.Remove(toRemove);
    }

    // Returns true when at least one AttackTower is tracking this instance of enemy
    private bool InRangeOfAnyTowers()
    {
        return targetingTowers.Count > 0;
    }

    // Returns the total Health value of this instance plus the health value of all of its childEnemies and any of their childEnemies, recursively
    public int GetTotalHealthOfHierarchy()
    {
        return enemyData.GetHierarchyHealthRecursive();
    }

    // Returns true when the damage of the given Projectile can reduce the instance of enemy's current Health value
    private bool CanTakeDamageFromProjectile(Projectile attackingProjectile)
    {
        // Every enemy attribute must appear in the projectile's attributes. An enemy with no
        // attributes can be hit by any projectile.
        bool validWeapon = true;

        foreach(DamageAttribute attribute in enemyData.currentStats.enemyAttributes)
        {
            validWeapon &= attackingProjectile.GetProjectileData().currentStats.projectileAttributes.Contains(attribute);
        }

        return validWeapon;
    }

    // Responds to a projectile colliding by causing the instance of enemy to take damage based on the attackingProjectile's properties
    public void ReceiveAttack(Projectile attackingProjectile, AttackTower damageSourceTower, bool notifyProjectileOfHit = true)
    {
        // Validate the weapon against the enemy's attributes; end if the projectile's attributes contained one of the enemies; end if not
        if (CanTakeDamageFromProjectile(attackingProjectile))
        {
            // Notify the projectile that it hit its intended target, causing the projectile to disappear
            if (notifyProjectileOfHit)
            {
                attackingProjectile.HitEnemy();
            }
            // Reduce this enemy's current health based on the attacking projectile's damage value
            enemyData.AdjustEnemyHealth(this, -attackingProjectile.GetProjectileData().currentStats.damage, damageSourceTower);
        }
    }

    // Responds to a projectile colliding by causing the instance of enemy to take damage based on the attacking projectile's ScriptableObject container of damage data
    public void ReceiveAttack(ProjectileStatsSO attackingProjectileType, AttackTower damageSourceTower)
    {
        // Ignore validation as the only current use of this method is from a Lava Flash tower AttackTower and will always damage all enemies
        // Reduce this enemy's current health based on the attacking projectile's damage value
        enemyData.AdjustEnemyHealth(this, -attackingProjectileType.damage, damageSourceTower);
    }

    // Adjusts the enemy's current health value by the passed in amount
    public void AdjustEnemyHealth(int amount, AttackTower damageSourceTower)
    {
        // Negative amounts deal damage and positive amounts heal. Health at or below zero defeats
        // the enemy.
        enemyData.AdjustEnemyHealth(this, amount, damageSourceTower);
    }

    // Reduces the Player's current health value
    private void DamagePlayer()
    {
        towerDefenseManager.DamagePlayer(this);
    }

    // Removes this instance of enemy from the game world while first notifiying all targeting towers to remove it from their tracking lists
    public void DestroyEnemy()
    {
        // Notify any targeting towers to stop tracking the current enemies health value
        if (InRangeOfAnyTowers())
        {
            for (int i = 0; i < targetingTowers.Count; i++)
            {
                targetingTowers[i].RemoveEnemyFromTracking(this);
            }
        }

        // The manager removes the enemy only after every tracking tower has been told to drop it.
        towerDefenseManager.RemoveActiveEnemy(this);
    }
}
