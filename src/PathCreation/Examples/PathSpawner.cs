/*
 * For each spawn point, copies the path prefab at that point's pose, parents it there and spawns a
 * follower bound to it.
 */
using UnityEngine;

namespace PathCreation.Examples
{
    public class PathSpawner : MonoBehaviour
    {
        public PathCreator pathPrefab;
        public PathFollower followerPrefab;

        public Transform[] spawnPoints;

        private void Start()
        {
            foreach (Transform spawnPoint in spawnPoints)
            {
                PathCreator newPath = Instantiate(pathPrefab, spawnPoint.position, spawnPoint.rotation);
                // The follower's Start runs later than this assignment, so its path-change
                // subscription attaches to the new path.
                Instantiate(followerPrefab).pathCreator = newPath;
                newPath.transform.parent = spawnPoint;
            }
        }

    }
}
