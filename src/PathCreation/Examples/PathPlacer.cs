/*
 * Rebuilds a row of prefab copies under holder whenever the path updates: every existing child of
 * holder is destroyed, then a copy is placed at each spacing step along the path with the path's
 * rotation there.
 */
using UnityEngine;

namespace PathCreation.Examples
{
    // Spawns the given prefab at regular intervals along a path.
    [ExecuteInEditMode]
    public class PathPlacer : PathSceneTool
    {

        public GameObject prefab;
        public GameObject holder;
        public float spacing = 3;

        const float minSpacing = .1f;

        void Generate()
        {
            if (pathCreator != null && prefab != null && holder != null)
            {
                DestroyObjects();

                VertexPath path = pathCreator.path;

                // Clamping to 0.1 keeps the loop below finite, since a zero or negative spacing
                // would never let dst reach the path length.
                spacing = Mathf.Max(minSpacing, spacing);
                float dst = 0;

                // With length 10 and spacing 3, copies go at 0, 3, 6 and 9; the strict comparison
                // never places one at exactly path.length.
                while (dst < path.length)
                {
                    Vector3 point = path.GetPointAtDistance(dst);
                    Quaternion rot = path.GetRotationAtDistance(dst);
                    Instantiate(prefab, point, rot, holder.transform);
                    dst += spacing;
                }
            }
        }

        void DestroyObjects()
        {
            int numChildren = holder.transform.childCount;
            // Counting down keeps the remaining indices valid while DestroyImmediate removes each
            // child at once.
            for (int i = numChildren - 1; i >= 0; i--)
            {
                DestroyImmediate(holder.transform.GetChild(i).gameObject, false);
            }
        }

        protected override void PathUpdated()
        {
            if (pathCreator != null)
            {
                Generate();
            }
        }
    }
}
