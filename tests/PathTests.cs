/*
 * Builds paths, followers, placers and spawners by hand on bare game objects, then lets frames run
 * with "wait" before it checks positions and distances. Path makes an open Bezier path through the
 * given points in the xy plane. Follower gives each follower speed 6, so a follower covers 6 units
 * per waited second at the time scale of 1 that Play sets. Most tests use the straight line from
 * (0, 0) to (10, 0), which is 10 units long, so the expected positions are easy to work out.
 */
using System.Linq;
using PathCreation;
using PathCreation.Examples;
using UnityEngine;
using Xunit;

// The path tools: generating, following, placing along and spawning paths, and the vector helpers.
public class PathTests : Play
{
    static PathCreator Path(params Vector3[] points)
    {
        PathCreator creator = new GameObject("Path", typeof(PathCreator)).GetComponent<PathCreator>();
        creator.bezierPath = new BezierPath(points, false, PathSpace.xy);
        return creator;
    }

    static T Follower<T>(PathCreator path, EndOfPathInstruction end) where T : PathFollower
    {
        T follower = new GameObject("Follower", typeof(T)).GetComponent<T>();
        follower.pathCreator = path;
        follower.endOfPathInstruction = end;
        follower.speed = 6;
        return follower;
    }

    [Fact]
    public void GeneratePathExampleBuildsASmoothPathThroughItsWaypoints()
    {
        GameObject go = new GameObject("Generated", typeof(PathCreator), typeof(GeneratePathExample));
        // The waypoints are (0, 0), (5, 5) and (10, 0). The curve must pass within 0.01 of (5, 5),
        // and its length must lie between 14.2 and 16, just over the 14.14 of the two straight
        // legs.
        Transform[] waypoints = new[] { new Vector3(0, 0), new Vector3(5, 5), new Vector3(10, 0) }.Select(p =>
        {
            Transform waypoint = new GameObject("Waypoint").transform;
            waypoint.position = p;
            return waypoint;
        }).ToArray();
        go.GetComponent<GeneratePathExample>().waypoints = waypoints;
        go.GetComponent<GeneratePathExample>().closedLoop = false;
        Run("wait 0.01");
        VertexPath path = go.GetComponent<PathCreator>().path;
        Assert.True(Vector3.Distance(new Vector3(5, 5), path.GetClosestPointOnPath(new Vector3(5, 6))) < 0.01f);
        Assert.InRange(path.length, 14.2f, 16);
    }

    [Fact]
    public void FollowersLoopReverseOrStopAtTheEndAndFollowAChangedPath()
    {
        PathCreator path = Path(new Vector3(0, 0), new Vector3(10, 0));
        PathFollower loop = Follower<PathFollower>(path, EndOfPathInstruction.Loop);
        PathFollower reverse = Follower<PathFollower>(path, EndOfPathInstruction.Reverse);
        PathFollower stop = Follower<PathFollower>(path, EndOfPathInstruction.Stop);
        // Two seconds at speed 6 is 12 units on the 10-unit line. Looping wraps to 2, reversing
        // turns at 10 and comes back to 8, and stopping stays at 10.
        Run("wait 2");
        Assert.Equal(2, loop.transform.position.x, 1);
        Assert.Equal(8, reverse.transform.position.x, 1);
        Assert.Equal(10, stop.transform.position.x, 1);
        Assert.Equal(1, loop.transform.forward.x, 3);

        // After the line moves to y = 3, the distances stay at 2 and 10, which are the followers'
        // x positions.
        path.bezierPath = new BezierPath(new[] { new Vector3(0, 3), new Vector3(10, 3) }, false, PathSpace.xy);
        Assert.Equal(2, loop.distanceTravelled, 1);
        Assert.Equal(10, stop.distanceTravelled, 1);
    }

    [Fact]
    public void EnemyFollowersTurnTheirUpAlongTheTrack()
    {
        EnemyPathFollower enemy = Follower<EnemyPathFollower>(Path(new Vector3(0, 0), new Vector3(0, 10)), EndOfPathInstruction.Stop);
        enemy.rotateOnPath = true;
        // Half a second at speed 6 is 3 units up the vertical line. With rotateOnPath set, the
        // enemy's up axis must point along +y.
        Run("wait 0.5");
        Assert.Equal(3, enemy.transform.position.y, 1);
        Assert.Equal(1, enemy.transform.up.y, 3);
        Assert.Equal(0, enemy.transform.up.x, 3);
    }

    [Fact]
    public void PathPlacerPlacesPrefabsAtEachSpacingAndTellsWhenDestroyed()
    {
        Transform prefabs = new GameObject("Prefabs").transform;
        // Under an inactive parent the prefab is inactive in the hierarchy, so only its copies are
        // live.
        prefabs.gameObject.SetActive(false);
        GameObject prefab = new GameObject("Marker");
        prefab.transform.parent = prefabs;
        PathPlacer placer = new GameObject("Placer", typeof(PathPlacer)).GetComponent<PathPlacer>();
        placer.pathCreator = Path(new Vector3(0, 0), new Vector3(10, 0));
        placer.prefab = prefab;
        placer.holder = new GameObject("Holder");
        // Two calls must still leave four copies. Stepping 3 along the 10-unit line gives 0, 3, 6
        // and 9, and 12 would be past the end.
        placer.TriggerUpdate();
        placer.TriggerUpdate();
        Assert.Equal(new float[] { 0, 3, 6, 9 }, Enumerable.Range(0, placer.holder.transform.childCount).Select(i => (float)System.Math.Round(placer.holder.transform.GetChild(i).position.x, 2)));

        bool destroyed = false;
        placer.onDestroyed += () => destroyed = true;
        Object.Destroy(placer.gameObject);
        Run("wait 0.01");
        Assert.True(destroyed);
    }

    [Fact]
    public void PathSpawnerGivesEachSpawnPointItsOwnPathAndFollower()
    {
        Transform prefabs = new GameObject("Prefabs").transform;
        // Both prefabs sit under an inactive object, so the FindObjectsOfType call below sees only
        // the spawned followers.
        prefabs.gameObject.SetActive(false);
        PathCreator pathPrefab = Path(new Vector3(0, 0), new Vector3(10, 0));
        pathPrefab.transform.parent = prefabs;
        PathFollower followerPrefab = new GameObject("Follower", typeof(PathFollower)).GetComponent<PathFollower>();
        followerPrefab.transform.parent = prefabs;
        PathSpawner spawner = new GameObject("Spawner", typeof(PathSpawner)).GetComponent<PathSpawner>();
        spawner.pathPrefab = pathPrefab;
        spawner.followerPrefab = followerPrefab;
        spawner.spawnPoints = new[] { new GameObject("A").transform, new GameObject("B").transform };
        spawner.spawnPoints[1].position = new Vector3(4, 4);
        Run("wait 0.1");

        // Each spawn point's first child must be that point's own copy of the path, placed at the
        // spawn point, such as B at (4, 4).
        PathCreator[] spawned = spawner.spawnPoints.Select(p => p.GetChild(0).GetComponent<PathCreator>()).ToArray();
        Assert.Equal(new Vector3(4, 4), spawned[1].transform.position);
        PathFollower[] followers = Object.FindObjectsOfType<PathFollower>();
        Assert.Equal(spawned, followers.Select(f => f.pathCreator));
        // Follower B stands on its copy, which runs from (4, 4) along +x. Its y stays 4, and its x
        // must have moved no more than 1 in 0.1 s.
        Assert.Equal(4, followers[1].transform.position.y, 3);
        Assert.InRange(followers[1].transform.position.x, 4, 5);
    }

    [Fact]
    public void VectorHelpersSwizzleAndAlignRotations()
    {
        Vector3 v = new Vector3(1, 2, 3);
        Assert.Equal((1f, 2f), (v.xy().x, v.xy().y));
        Assert.Equal((1f, 3f), (v.XZ2().x, v.XZ2().y));
        Assert.Equal(new Vector3(1, 0, 3), v.XZ());
        Assert.Equal(new Vector3(7, 2, 9), v.WithX(7).WithZ(9));
        Assert.Equal(new Vector3(1, 2, 4), new Vector4(1, 2, 4, 5).XYZ());

        Transform t = new GameObject("Arrow").transform;
        // Aligning to (1, 0, 0) must turn the transform's up axis onto +x.
        VectorRotationHelper.AlignRotationWithVector(t, new Vector3(1, 0, 0));
        Assert.Equal(1, t.up.x, 3);
    }
}
