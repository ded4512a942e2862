// Part of the replacement for the Path Creator core (written from its callers).
using UnityEngine;

namespace PathCreation
{
    public class PathCreator : MonoBehaviour
    {
        public event System.Action pathUpdated;

        private BezierPath _bezierPath;
        private VertexPath _path;
        private Vector3 pathPosition;
        private Quaternion pathRotation;

        public BezierPath bezierPath
        {
            get { return _bezierPath; }
            set
            {
                _bezierPath = value;
                _path = null;
                if (pathUpdated != null)
                {
                    pathUpdated();
                }
            }
        }

        // Null until a bezierPath is set. The bezierPath's points are taken relative to this creator's
        // position and rotation as they are when the path is read.
        public VertexPath path
        {
            get
            {
                if (_bezierPath != null && (_path == null || !pathPosition.Equals(transform.position) || !pathRotation.Equals(transform.rotation)))
                {
                    pathPosition = transform.position;
                    pathRotation = transform.rotation;
                    _path = new VertexPath(_bezierPath, pathPosition, pathRotation);
                }
                return _path;
            }
        }
    }
}
