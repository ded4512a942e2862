// Stand-in for Unity's Transform and RectTransform. A child's world position is its parent's plus its
// own offset (no parent rotation or scale); a rect runs from its position (bottom-left, y up) to
// position + size, in screen pixels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                SetParentKeepLocal(value);
                position = world;
            }
        }

        internal List<Transform> Siblings => parentTransform is null ? EngineHost.roots : parentTransform.children;

        internal void SetParentKeepLocal(Transform newParent)
        {
            Siblings.Remove(this);
            parentTransform = newParent;
            Siblings.Add(this);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Only a direct child with exactly that name is found here; Unity's Find also takes a path
        /// such as "a/b" down the hierarchy.
        /// </summary>
        public Transform Find(string childName) => children.Find(c => c.name == childName);

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = Siblings;
            siblings.Remove(this);
            siblings.Insert(Math.Clamp(index, 0, siblings.Count), this);
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        public Vector2 sizeDelta;

        /// <summary>
        /// Read and set as the plain local position here; Unity measures it from the anchors to the
        /// pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float value)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = value;
            else sizeDelta.y = value;
        }

        internal bool Contains(Vector2 p)
        {
            Vector3 min = position;
            return sizeDelta.x > 0 && sizeDelta.y > 0 && p.x >= min.x && p.y >= min.y && p.x <= min.x + sizeDelta.x && p.y <= min.y + sizeDelta.y;
        }
    }
}
