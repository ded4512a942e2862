using System.Collections.Generic;
using UnityEngine;

// Container for the stats related to a game object Projectile - extends the functionality of ScriptableObject as it is only a container, not a component
[CreateAssetMenu(fileName = "ProjectileSO", menuName = "ScriptableObjects/Projectile/ProjectileSO", order = 0)]
public class ProjectileSO : ScriptableObject
{
    [HeaderAttribute("Projectile Stats")]
    // The default stats of the projectile
    public ProjectileStats baseStats;
    // The support tower alterations of the tower that fired the projectile
    public List<SupportTowerStats> statAlterations;
    // The amalgamated ProjectileStats of the baseStats and statAlterations
    public ProjectileStats finalStats;
    // The current values of ProjectileStats being taken into account in the projectile
    public ProjectileStats currentStats;

    // Mimics the functionality of a constructor as this script is not a MonoBehaviour, it is a ScriptableObject
    public void Initialize(Projectile parentProjectile, ProjectileStatsSO projectileStatsType, List<SupportTowerStats> alterations)
    {
        baseStats = new ProjectileStats(projectileStatsType);
        statAlterations = alterations;
        finalStats = new ProjectileStats(baseStats);

        // Each alteration adds its modifiers; its attributes join the projectile's own
        foreach (SupportTowerStats alteration in statAlterations)
        {
            finalStats.damage += alteration.damageMod;
            finalStats.pierceAmount += alteration.pierceAmountMod;
            finalStats.flightSpeed += alteration.flightSpeedMod;
            finalStats.lifeSpan += alteration.lifeSpanMod;
            foreach (DamageAttribute attribute in alteration.projectileAttributesMod)
            {
                if (!finalStats.projectileAttributes.Contains(attribute))
                {
                    finalStats.projectileAttributes.Add(attribute);
                }
            }
        }

        // Only currentStats.pierceAmount changes in play, as the projectile hits enemies
        currentStats = new ProjectileStats(finalStats);
    }
}
