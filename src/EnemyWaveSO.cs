/*
 * Describes one wave as a list of spawn groups, plus a tip message. Each group gives an enemy
 * type, how many to spawn, the time to spread them over and a pause afterward. Groups are
 * serializable so they can be edited on the asset. The private helpers add a default group to the
 * end or remove one by position.
 */
using System.Collections.Generic;
using UnityEngine;

// A ScriptableObject that serves as a container for EnemySpawnGroups
[CreateAssetMenu(fileName = "EnemyWaveSO", menuName = "ScriptableObjects/Waves/EnemyWaveSO", order = 0)]
public class EnemyWaveSO : ScriptableObject
{
    // Allow the creation of the EnemySpawnGroup object in the inspector when a EnemyWaveSO instance is being inspected
    [System.Serializable]
    public class EnemySpawnGroup
    {
        [TooltipAttribute("The name of the enemy spawn group used in UI and Editor scripts")]
        public string enemySpawnGroupName;
        [TooltipAttribute("The type of enemy to be spawned")]
        public EnemyStatsSO enemyType;
        [TooltipAttribute("The quantity of the enemy to be spawned")]
        public int enemyQuantity = 1;
        [TooltipAttribute("The duration of time over which to spawn enemyQuantity amount of enemyType enemies")]
        public float spawnDuration = 1f;
        [TooltipAttribute("The duration of time after the whole EnemySpawnGroup has been spawned that should be waited for before spawning the next group")]
        public float postSpawnDelay;

        // Initialize EnemySpawnGroup values to avoid null warnings
        public EnemySpawnGroup()
        {
            // Matches the field initializers, so a new group starts with an empty name, no enemy
            // type and one enemy over one second with no pause.
            enemySpawnGroupName = "";
            enemyType = null;
            enemyQuantity = 1;
            spawnDuration = 1f;
            postSpawnDelay = 0;
        }
    }

    [TooltipAttribute("The types of enemies that spawn in a given wave")]
    public List<EnemySpawnGroup> waveEnemyContents;
    [TooltipAttribute("If not blank, this message will be displayed as a tip before the round begins")]
    public string waveTipMessage;

    private void AddSpawnGroup()
    {
        waveEnemyContents.Add(new EnemySpawnGroup());
    }

    private void RemoveSpawnGroup(int index)
    {
        // Index must lie between 0 and Count - 1, or RemoveAt throws.
        waveEnemyContents.RemoveAt(index);
    }
}
