// Stand-in for Unity's 2D physics: circle colliders, overlap queries by layer mask, and
// OnTriggerEnter2D for each pair of colliders that began to overlap this frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : MonoBehaviour
    {
        internal virtual float Radius => 0;

        internal bool Overlaps(Vector2 point, float range) => Vector2.Distance(transform.position, point) <= Radius + range;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Radius => radius;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapPoint(Vector2 point, int layerMask) => OverlapCircle(point, 0, layerMask);

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            Collider2D[] found = OverlapCircleAll(point, radius, layerMask);
            return found.Length > 0 ? found[0] : null;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return EngineHost.ActiveComponents<Collider2D>().FindAll(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Overlaps(point, radius)).ToArray();
        }

        internal static void Simulate()
        {
            List<Collider2D> colliders = EngineHost.ActiveComponents<Collider2D>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Every overlapping pair on two different objects gets OnTriggerEnter2D both
                    // ways here, with no isTrigger flag or Rigidbody2D needed. Unity sends trigger
                    // messages only when one of the colliders is a trigger and a Rigidbody2D is
                    // involved.
                    if (a.gameObject != b.gameObject && a.Overlaps(b.transform.position, b.Radius)) now.Add((a, b));
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                if (touching.Contains((a, b))) continue;
                Enter(a, b);
                Enter(b, a);
            }
            touching = now;
        }

        static void Enter(Collider2D self, Collider2D other)
        {
            if (!self.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy) return;
            foreach (Component c in self.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour) EngineHost.Send(c, "OnTriggerEnter2D", other);
            }
        }
    }
}
