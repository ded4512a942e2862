// Part of the replacement for the Path Creator core (written from its callers).
using UnityEngine;

namespace PathCreation
{
    public class PathCreator : MonoBehaviour
    {
        public event System.Action pathUpdated;

        private BezierPath _bezierPath;
        private VertexPath _path;

        public BezierPath bezierPath
        {
            get { return _bezierPath; }
            set
            {
                _bezierPath = value;
                _path = value != null ? new VertexPath(value) : null;
                if (pathUpdated != null)
                {
                    pathUpdated();
                }
            }
        }

        // Null until a bezierPath is set.
        public VertexPath path
        {
            get { return _path; }
        }
    }
}
