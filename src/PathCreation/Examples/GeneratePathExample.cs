/*
 * Builds a Bezier path through the waypoint transforms once at start and gives it to the sibling
 * PathCreator; an empty waypoint array leaves the existing path unchanged.
 */
using UnityEngine;

namespace PathCreation.Examples
{
    [RequireComponent(typeof(PathCreator))]
    public class GeneratePathExample : MonoBehaviour
    {

        public Transform[] waypoints;
        public bool closedLoop = true;

        // Use this for initialization
        void Start()
        {
            if (waypoints.Length != 0)
            {
                BezierPath bezierPath = new BezierPath(waypoints, closedLoop, PathSpace.xyz);
                GetComponent<PathCreator>().bezierPath = bezierPath;
            }
        }
    }
}
