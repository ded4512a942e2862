// Part of the replacement for the Path Creator core (written from its callers).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathCreation
{
    // A smooth curve through the points: one cubic Bezier segment per pair of neighbouring points,
    // with Catmull-Rom style control points taken from the points either side.
    public class BezierPath
    {
        private readonly Vector3[] points;
        private readonly bool isClosed;
        internal readonly PathSpace space;

        public BezierPath(IEnumerable<Vector3> points, bool isClosed = false, PathSpace space = PathSpace.xyz)
        {
            this.points = points.Select(p => Flatten(p, space)).ToArray();
            if (this.points.Length < 2)
            {
                throw new ArgumentException("A Bezier path needs at least two points.");
            }
            this.isClosed = isClosed;
            this.space = space;
        }

        public BezierPath(IEnumerable<Transform> transforms, bool isClosed = false, PathSpace space = PathSpace.xyz)
            : this(transforms.Select(t => t.position), isClosed, space)
        {
        }

        static Vector3 Flatten(Vector3 p, PathSpace space)
        {
            if (space == PathSpace.xy) p.z = 0;
            if (space == PathSpace.xz) p.y = 0;
            return p;
        }

        // Open paths repeat their end points; closed paths wrap around.
        Vector3 Point(int i)
        {
            int n = points.Length;
            if (isClosed) return points[((i % n) + n) % n];
            return points[Math.Clamp(i, 0, n - 1)];
        }

        // Points along the curve, samplesPerSegment a segment, from the first point to the last
        // (back to the first again when closed).
        internal List<Vector3> Sample(int samplesPerSegment)
        {
            int segments = isClosed ? points.Length : points.Length - 1;
            List<Vector3> result = new List<Vector3> { points[0] };
            for (int i = 0; i < segments; i++)
            {
                Vector3 a = Point(i), d = Point(i + 1);
                Vector3 b = a + (d - Point(i - 1)) / 6f;
                Vector3 c = d - (Point(i + 2) - a) / 6f;
                for (int s = 1; s <= samplesPerSegment; s++)
                {
                    float t = (float)s / samplesPerSegment, u = 1 - t;
                    result.Add(a * (u * u * u) + b * (3 * u * u * t) + c * (3 * u * t * t) + d * (t * t * t));
                }
            }
            return result;
        }
    }
}
