// Plain stand-in of the Unity engine (not Unity): 2D physics as axis-aligned boxes. Bodies move by
// their velocity and pass through each other; overlaps give trigger/collision enter and exit messages.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public PhysicsMaterial2D sharedMaterial;

        public void AddForce(Vector2 force) { velocity += force / mass * Physics2D.Step; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);   // stand-in only: world size of the box around transform.position
    }

    public class BoxCollider2D : Collider2D { }
    /// <summary>
    /// Here a polygon collider is the same axis-aligned box of size around its position as any
    /// other collider. In Unity, the polygon's own points are tested.
    /// </summary>
    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider;   // the other side
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public static class Physics2D
    {
        public const float Step = 0.02f;

        struct Pair : IEquatable<Pair>
        {
            public Collider2D a, b;
            public bool Equals(Pair o) { return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b); }
            public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) * 31 + RuntimeHelpers.GetHashCode(b); }
        }

        static Dictionary<Pair, bool> contacts = new Dictionary<Pair, bool>();   // value: trigger

        internal static void Reset() { contacts.Clear(); }

        static List<Collider2D> Colliders()
        {
            var list = new List<Collider2D>();
            foreach (var g in Host.objects)
            {
                if (!g.activeInHierarchy) continue;
                foreach (var c in g.components)
                    if (c is Collider2D col && col.enabled) list.Add(col);
            }
            return list;
        }

        // The nearest Rigidbody2D on the collider's object or up its parents.
        static Rigidbody2D BodyOf(Collider2D c)
        {
            for (Transform t = c.transform; t != null; t = t.parentT)
            {
                var rb = t.gameObject.GetComponent<Rigidbody2D>();
                if (rb != null) return rb;
            }
            return null;
        }

        // One fixed step: move the bodies, then send enter/exit messages for overlaps that began or ended.
        internal static void Simulate()
        {
            foreach (var g in Host.objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                var rb = g.GetComponent<Rigidbody2D>();
                // Bodies move only by their velocity. There is no gravity and no pushing apart of
                // solid colliders, unlike Unity, where a dynamic body falls under gravity and
                // collisions change its motion.
                if (rb != null) g.transform.position = g.transform.position + (Vector3)(rb.velocity * Step);
            }

            var cols = Colliders();
            int n = cols.Count;
            var bodies = new Rigidbody2D[n];
            var pos = new Vector2[n];
            for (int i = 0; i < n; i++) { bodies[i] = BodyOf(cols[i]); pos[i] = cols[i].transform.position; }
            var now = new Dictionary<Pair, bool>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    if (bodies[i] == null && bodies[j] == null) continue;
                    if (ReferenceEquals(bodies[i], bodies[j])) continue;
                    if (Math.Abs(pos[i].x - pos[j].x) * 2 >= cols[i].size.x + cols[j].size.x) continue;
                    if (Math.Abs(pos[i].y - pos[j].y) * 2 >= cols[i].size.y + cols[j].size.y) continue;
                    var p = cols[i].id < cols[j].id ? new Pair { a = cols[i], b = cols[j] } : new Pair { a = cols[j], b = cols[i] };
                    now[p] = cols[i].isTrigger || cols[j].isTrigger;
                }

            var old = contacts;
            contacts = now;
            foreach (var kv in old)
                if (!now.ContainsKey(kv.Key)) Tell(kv.Key, kv.Value, "Exit");
            foreach (var kv in now)
                if (!old.ContainsKey(kv.Key)) Tell(kv.Key, kv.Value, "Enter");
        }

        static void Tell(Pair p, bool trigger, string what)
        {
            Tell(p.a, p.b, trigger, what);
            Tell(p.b, p.a, trigger, what);
        }

        static void Tell(Collider2D self, Collider2D other, bool trigger, string what)
        {
            GameObject g = self.go;
            if (g.destroyed || !g.activeInHierarchy) return;
            object arg = trigger ? (object)other : new Collision2D { collider = other };
            string msg = (trigger ? "OnTrigger" : "OnCollision") + what + "2D";
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour mb) Host.Send(mb, msg, arg);
        }

        // The nearest enabled collider on an active object of a layer in the mask whose box the ray
        // crosses within the distance (a ray starting inside a box hits it at 0).
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            float len = direction.magnitude;
            if (len < 1e-6f) return hit;
            Vector2 d = direction / len;
            float best = distance;
            foreach (var c in Colliders())
            {
                if (((1 << c.go.layer) & layerMask) == 0) continue;
                Vector2 p = c.transform.position;
                float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
                if (!Slab(origin.x, d.x, p.x - c.size.x / 2, p.x + c.size.x / 2, ref t0, ref t1)) continue;
                if (!Slab(origin.y, d.y, p.y - c.size.y / 2, p.y + c.size.y / 2, ref t0, ref t1)) continue;
                if (t1 < t0 || t1 < 0) continue;
                float t = Math.Max(t0, 0);
                if (t <= best && (hit.collider == null || t < best))
                {
                    best = t;
                    hit.collider = c;
                    hit.distance = t;
                    hit.point = origin + d * t;
                }
            }
            return hit;
        }

        static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return true;
        }
    }
}
