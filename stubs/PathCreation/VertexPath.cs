// Part of the replacement for the Path Creator core (written from its callers).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathCreation
{
    // The curve of a BezierPath sampled into a world-space polyline, measured by distance along it.
    public class VertexPath
    {
        const int samplesPerSegment = 32;

        private readonly Vector3[] points;
        private readonly float[] distances;
        private readonly Vector3 up;

        public float length;

        internal VertexPath(BezierPath bezierPath, Vector3 position, Quaternion rotation)
        {
            List<Vector3> kept = new List<Vector3>();
            foreach (Vector3 local in bezierPath.Sample(samplesPerSegment))
            {
                Vector3 p = position + rotation * local;
                // Zero-length steps are dropped so every edge has a direction.
                if (kept.Count == 0 || (p - kept[kept.Count - 1]).sqrMagnitude > 1e-12f)
                {
                    kept.Add(p);
                }
            }
            if (kept.Count == 1)
            {
                kept.Add(kept[0]);
            }
            points = kept.ToArray();
            distances = new float[points.Length];
            for (int i = 1; i < points.Length; i++)
            {
                distances[i] = distances[i - 1] + Vector3.Distance(points[i - 1], points[i]);
            }
            length = distances[points.Length - 1];
            up = rotation * (bezierPath.space == PathSpace.xy ? -Vector3.forward : Vector3.up);
        }

        public Vector3 GetPointAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            int i = Find(dst, endOfPathInstruction, out float t);
            return points[i] + (points[i + 1] - points[i]) * t;
        }

        // Turns Vector3.forward onto the path's own forward direction at that distance.
        public Quaternion GetRotationAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            int i = Find(dst, endOfPathInstruction, out _);
            return Quaternion.LookRotation(points[i + 1] - points[i], up);
        }

        public float GetClosestDistanceAlongPath(Vector3 p)
        {
            return Closest(p, out _);
        }

        public Vector3 GetClosestPointOnPath(Vector3 p)
        {
            Closest(p, out Vector3 closest);
            return closest;
        }

        // Maps dst into [0, length] by the end instruction, then finds the edge i holding it and
        // the fraction t along that edge.
        int Find(float dst, EndOfPathInstruction endOfPathInstruction, out float t)
        {
            if (length <= 0)
            {
                dst = 0;
            }
            else if (endOfPathInstruction == EndOfPathInstruction.Loop)
            {
                dst %= length;
                if (dst < 0) dst += length;
            }
            else if (endOfPathInstruction == EndOfPathInstruction.Reverse)
            {
                dst %= 2 * length;
                if (dst < 0) dst += 2 * length;
                if (dst > length) dst = 2 * length - dst;
            }
            dst = Mathf.Min(Mathf.Max(dst, 0), length);

            int i = Array.BinarySearch(distances, dst);
            if (i < 0) i = ~i - 1;
            i = Math.Clamp(i, 0, points.Length - 2);
            float edge = distances[i + 1] - distances[i];
            t = edge > 0 ? Mathf.Clamp01((dst - distances[i]) / edge) : 0;
            return i;
        }

        // The closest point on any edge of the polyline, and its distance along the path.
        float Closest(Vector3 p, out Vector3 closest)
        {
            closest = points[0];
            float best = float.MaxValue, bestDst = 0;
            for (int i = 0; i < points.Length - 1; i++)
            {
                Vector3 a = points[i], ab = points[i + 1] - a;
                float t = ab.sqrMagnitude > 0 ? Mathf.Clamp01(Vector3.Dot(p - a, ab) / ab.sqrMagnitude) : 0;
                Vector3 q = a + ab * t;
                float sqr = (p - q).sqrMagnitude;
                if (sqr < best)
                {
                    best = sqr;
                    closest = q;
                    bestDst = distances[i] + (distances[i + 1] - distances[i]) * t;
                }
            }
            return bestDst;
        }
    }
}
