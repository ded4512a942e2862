using System.Collections.Generic;
using UnityEngine;

// The object responsible for encapsulating the stats relating to an instance of Projectile
public class ProjectileStats
{
    [HeaderAttribute("Projectile Stats")]
    [TooltipAttribute("The visual appearance of the projectile")]
    public Sprite projectileSprite;
    [TooltipAttribute("Tint color of projectile sprite")]
    public Color projectileColor;
    [TooltipAttribute("The damange inflicted by this projectile on any enemy it hits")]
    public int damage;
    [TooltipAttribute("The number of enemies that can be hit by this projectile before it despawns")]
    public int pierceAmount;
    [TooltipAttribute("The attribute types of the projectile")]
    public List<DamageAttribute> projectileAttributes;
    [TooltipAttribute("The speed at which the projectile flies")]
    public float flightSpeed;
    [TooltipAttribute("The time before the projectile is destroyed after not hitting anything")]
    public float lifeSpan;

    // Assigns stats to the new instance of Projectile as determined by the passed in ProjectileStatsSO
    public ProjectileStats(ProjectileStatsSO psso)
    {
        projectileSprite = psso.projectileSprite;
        projectileColor = psso.projectileColor;
        damage = psso.damage;
        pierceAmount = psso.pierceAmount;
        projectileAttributes = new List<DamageAttribute>(psso.projectileAttributes);
        flightSpeed = psso.flightSpeed;
        lifeSpan = psso.lifeSpan;
    }

    // Creates a copy of the given ProjectileStats with its own attribute list
    public ProjectileStats(ProjectileStats ps)
    {
        projectileSprite = ps.projectileSprite;
        projectileColor = ps.projectileColor;
        damage = ps.damage;
        pierceAmount = ps.pierceAmount;
        projectileAttributes = new List<DamageAttribute>(ps.projectileAttributes);
        flightSpeed = ps.flightSpeed;
        lifeSpan = ps.lifeSpan;
    }
}
