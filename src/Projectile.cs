using System.Collections.Generic;
using UnityEngine;

// A projectile fired by an AttackTower: it flies at its target, and enemies it touches take its damage until its pierce is used up
public class Projectile : MonoBehaviour
{
    [HeaderAttribute("Projectile Stats")]
    // The Scriptable Object info used to store projectile stats
    private ProjectileSO projectileData;

    [HeaderAttribute("Object References")]
    // The tower that fired this projectile
    [HideInInspector]
    public Tower parentTower;
    // The enemy the projectile flies at
    private Enemy target;
    // The direction of flight, kept once the target is gone
    private Vector3 flightDirection;
    // The time since the projectile was fired
    private float timeAlive;

    // The component that displays the projectile on screen
    private SpriteRenderer spriteRenderer;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Initializes this instance of Projectile for a shot of the given tower at the given enemy
    public void Initialize(AttackTower firingTower, ProjectileStatsSO projectileStatsType, Enemy targetEnemy, List<SupportTowerStats> alterations)
    {
        parentTower = firingTower;
        target = targetEnemy;
        timeAlive = 0;
        flightDirection = (target.transform.position - transform.position).normalized;

        spriteRenderer.sprite = projectileStatsType.projectileSprite;
        spriteRenderer.color = projectileStatsType.projectileColor;
        gameObject.layer = LayerMask.NameToLayer("Projectile");

        // Each projectile gets its own ProjectileSO, so its pierce count stays on this instance
        projectileData = ScriptableObject.CreateInstance<ProjectileSO>();
        projectileData.Initialize(this, projectileStatsType, alterations);
    }

    public ProjectileSO GetProjectileData()
    {
        return projectileData;
    }

    private void Update()
    {
        // Homes in on the target while it is on the track, then flies straight on
        if (target.gameObject.activeInHierarchy)
        {
            flightDirection = (target.transform.position - transform.position).normalized;
        }
        transform.position += flightDirection * projectileData.currentStats.flightSpeed * Time.deltaTime;

        timeAlive += Time.deltaTime;
        if (timeAlive >= projectileData.currentStats.lifeSpan)
        {
            Despawn();
        }
    }

    // Called by an enemy this projectile damaged; the projectile returns to the pool once its pierce is used up
    public void HitEnemy()
    {
        projectileData.currentStats.pierceAmount--;
        if (projectileData.currentStats.pierceAmount <= 0)
        {
            Despawn();
        }
    }

    private void Despawn()
    {
        parentTower.towerDefenseManager.RemoveActiveProjectile(this);
    }
}
