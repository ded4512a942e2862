using System.Collections.Generic;
using UnityEngine;

// The object responsible for encapsulating the stats relating to an instance of Enemy
public class EnemyStats
{
    [HeaderAttribute("Enemy Stats")]
    [TooltipAttribute("The name of the enemy")]
    public string enemyName;
    [TooltipAttribute("The visual appearance of the enemy")]
    public Sprite enemySprite;
    [TooltipAttribute("Tint color of enemy sprite")]
    public Color enemyColor;

    [TooltipAttribute("Whether or not the enemy sprite rotates along with track movement")]
    public bool enemyMovementRotation;
    [TooltipAttribute("The speed at which the enemy moves along the track")]
    public float speed = 1.0f;
    [TooltipAttribute("The amount of damage the enemy must take to be defeated")]
    public int health = 1;
    [TooltipAttribute("The attribute types of the enemy")]
    public List<DamageAttribute> enemyAttributes;
    [TooltipAttribute("The enemies that are spawned when this enemy is defeated")]
    public List<EnemyStatsSO> childEnemies;

    // Assigns stats to the new instance of Enemy as determined by the passed in EnemyStatsSO
    public EnemyStats(EnemyStatsSO esso)
    {
        enemyName = esso.enemyName;
        enemySprite = esso.enemySprite;
        enemyColor = esso.enemyColor;
        enemyMovementRotation = esso.enemyMovementRotation;
        speed = esso.speed;
        health = esso.health;
        // The lists are shared with the source, not copied. Editing them through this instance
        // also edits the EnemyStatsSO asset.
        enemyAttributes = esso.enemyAttributes;
        childEnemies = esso.childEnemies;
    }

    // Creates an exact copy of the given EnemyStats
    public EnemyStats(EnemyStats es)
    {
        enemyName = es.enemyName;
        enemySprite = es.enemySprite;
        enemyColor = es.enemyColor;
        enemyMovementRotation = es.enemyMovementRotation;
        speed = es.speed;
        health = es.health;
        // Again only the list references are copied, so the original and the copy share the same
        // attribute and child lists.
        enemyAttributes = es.enemyAttributes;
        childEnemies = es.childEnemies;
    }

    // Creates an EnemyStats instance filled in by given parameters
    public EnemyStats(string n, Sprite spt, Color c, bool r, float spd, int h, List<DamageAttribute> ea, List<EnemyStatsSO> ce)
    {
        enemyName = n;
        enemySprite = spt;
        enemyColor = c;
        enemyMovementRotation = r;
        speed = spd;
        health = h;
        enemyAttributes = ea;
        childEnemies = ce;
    }
}
