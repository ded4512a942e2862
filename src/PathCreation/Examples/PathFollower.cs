using UnityEngine;

namespace PathCreation.Examples
{
    public class PathFollower : MonoBehaviour
    {
        public PathCreator pathCreator;
        public EndOfPathInstruction endOfPathInstruction;
        public float speed = 5;
        public float distanceTravelled;

        protected virtual void Start()
        {
            if (pathCreator != null)
            {
                // Subscribed to the pathUpdated event so that we're notified if the path changes during the game
                pathCreator.pathUpdated += OnPathChanged;
            }
        }

        protected virtual void OnDestroy()
        {
            if (pathCreator != null)
            {
                pathCreator.pathUpdated -= OnPathChanged;
            }
        }

        protected virtual void Update()
        {
            if (pathCreator != null)
            {
                // The distance grows without bound. endOfPathInstruction decides whether it loops,
                // reverses or stops at the end.
                distanceTravelled += speed * Time.deltaTime;
                transform.position = pathCreator.path.GetPointAtDistance(distanceTravelled, endOfPathInstruction);
                transform.rotation = pathCreator.path.GetRotationAtDistance(distanceTravelled, endOfPathInstruction);
            }
        }

        // If the path changes during the game, update the distance travelled so that the follower's position on the new path
        // is as close as possible to its position on the old path
        protected void OnPathChanged()
        {
            // Moves the follower to the nearest point on the changed path, so it does not jump to
            // its old distance on the new shape.
            distanceTravelled = pathCreator.path.GetClosestDistanceAlongPath(transform.position);
        }
    }
}
