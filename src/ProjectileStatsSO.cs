using System.Collections.Generic;
using UnityEngine;

// Container for the stats related to a game object Projectile - extends the functionality of ScriptableObject as it is only a container, not a component
[CreateAssetMenu(fileName = "ProjectileStatsSO", menuName = "ScriptableObjects/Projectile/ProjectileStatsSO", order = 0)]
public class ProjectileStatsSO : ScriptableObject
{
    [HeaderAttribute("Projectile Stats")]
    [TooltipAttribute("The visual appearance of the projectile")]
    public Sprite projectileSprite;
    [TooltipAttribute("Tint color of projectile sprite")]
    public Color projectileColor = Color.white;
    [TooltipAttribute("The damange inflicted by this projectile on any enemy it hits")]
    public int damage = 1;
    [TooltipAttribute("The number of enemies that can be hit by this projectile before it despawns")]
    public int pierceAmount = 1;
    [TooltipAttribute("The attribute types of the projectile")]
    public List<DamageAttribute> projectileAttributes;
    [TooltipAttribute("The speed at which the projectile flies")]
    public float flightSpeed = 10f;
    [TooltipAttribute("The time before the projectile is destroyed after not hitting anything")]
    public float lifeSpan = 2f;
}
