using System.Collections.Generic;
using UnityEngine;

// Container for the stats related to a game object Enemy - extends the functionality of ScriptableObject as it is only a container, not a component
[CreateAssetMenu(fileName = "EnemyStatsSO", menuName = "ScriptableObjects/Enemy/EnemyStatsSO", order = 0)]
public class EnemyStatsSO : ScriptableObject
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

    // Returns the total Health value of the instance of EnemyStatsSO plus the health value of all of its childEnemies and any of their childEnemies, recursively
    public int GetHierarchyHealthRecursive()
    {
        // childEnemies must be non-null and must not cycle back to an earlier entry. For example,
        // health 3 with two 1-health children totals 5.
        if(childEnemies.Count > 0)
        {
            int childHealthTotal = 0;
            for(int i = 0; i < childEnemies.Count; i++)
            {
                childHealthTotal += childEnemies[i].GetHierarchyHealthRecursive();
            }
            return health + childHealthTotal;
        }
        else
        {
            return health;
        }
    }
}
