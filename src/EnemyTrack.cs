/*
 * Holds what GameScene.Map fills in: the PathCreator whose Bezier path runs through the map's
 * points, and single-element start and end arrays whose transforms sit at the path's first and
 * last points.
 */
using PathCreation;
using UnityEngine;

// Sits on each map prefab and describes the track that enemies follow
public class EnemyTrack : MonoBehaviour
{
    [HeaderAttribute("Track Layout")]
    [TooltipAttribute("The path that enemies follow from a start point to an end point")]
    public PathCreator enemyPath;
    [TooltipAttribute("The half-width of the track, kept clear of towers")]
    public float trackWidth = 0.5f;
    [TooltipAttribute("The points at which enemies enter the track")]
    public Transform[] trackStartpoints;
    [TooltipAttribute("The points at which enemies leave the track; each carries a collider on the EnemyTrack layer")]
    public Transform[] trackEndpoints;
}
