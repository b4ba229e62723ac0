// Stand-in for the Unity engine's physics, written from what the game's scripts call: plain
// axis-aligned shapes in world space (sizes scaled by lossyScale, rotation ignored). 3D: the box
// raycast that the buttons use. 2D: point and ray tests, triggers, and simple dynamic bodies.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            return Raycast(ray, out hit, maxDistance, DefaultRaycastLayers);
        }

        /// <summary>The nearest enabled BoxCollider on an active object whose layer is in the mask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            float best = float.MaxValue;
            // Only BoxColliders are tested here, whereas Unity's Physics.Raycast tests every 3D
            // collider shape.
            foreach (BoxCollider box in Engine.Live<BoxCollider>())
            {
                if (!box.enabled || !box.gameObject.activeInHierarchy || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Vector3 c = box.transform.TransformPoint(box.center);
                Vector3 s = Vector3.Scale(box.size, box.transform.lossyScale);
                Vector3 half = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)) * 0.5f;
                // A ray that starts inside a box hits it at distance 0 here, because Slab reports
                // 0 for an origin inside the box; Unity's Physics.Raycast does not report a
                // collider that contains the ray's origin.
                if (Slab(ray.origin, ray.direction, c - half, c + half, out float t) && t <= maxDistance && t < best)
                {
                    best = t;
                    hit = new RaycastHit { collider = box, distance = t, point = ray.GetPoint(t) };
                }
            }
            return hit.collider != null;
        }

        /// <summary>Where a ray enters a box (0 when it starts inside).</summary>
        internal static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
        {
            float near = 0f, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) { t = 0; return false; }
                    continue;
                }
                float a = (min[i] - o[i]) / d[i], b = (max[i] - o[i]) / d[i];
                near = Mathf.Max(near, Mathf.Min(a, b));
                far = Mathf.Min(far, Mathf.Max(a, b));
            }
            t = near;
            return near <= far;
        }
    }

    // -- 2D ---------------------------------------------------------------------------------

    public class PhysicsMaterial2D : Object
    {
        public PhysicsMaterial2D() { }
        public PhysicsMaterial2D(string name) { this.name = name; }
    }

    public class Collider2D : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;

        internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }

        /// <summary>The body that carries this collider: on its object or a parent.</summary>
        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal Vector2 Center { get { return transform.TransformPoint(offset); } }

        internal Vector2 Scale2 { get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }

        /// <summary>World box around the shape.</summary>
        internal virtual void Box(out Vector2 min, out Vector2 max) { min = max = Center; }

        internal virtual bool Contains(Vector2 p)
        {
            Box(out Vector2 min, out Vector2 max);
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }

        internal virtual bool Overlaps(Collider2D other)
        {
            if (other is EdgeCollider2D || other is CircleCollider2D) return other.Overlaps(this);
            Box(out Vector2 a0, out Vector2 a1);
            other.Box(out Vector2 b0, out Vector2 b1);
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y;
        }

        internal virtual bool Cast(Vector2 o, Vector2 d, out float t)
        {
            Box(out Vector2 min, out Vector2 max);
            return Physics.Slab(new Vector3(o.x, o.y, 0), new Vector3(d.x, d.y, 0), new Vector3(min.x, min.y, -1), new Vector3(max.x, max.y, 1), out t);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override void Box(out Vector2 min, out Vector2 max)
        {
            Vector2 c = Center, s = Scale2;
            Vector2 half = new Vector2(size.x * s.x, size.y * s.y) * 0.5f;
            min = c - half;
            max = c + half;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        float WorldRadius { get { Vector2 s = Scale2; return radius * Mathf.Max(s.x, s.y); } }

        internal override void Box(out Vector2 min, out Vector2 max)
        {
            Vector2 r = new Vector2(WorldRadius, WorldRadius);
            min = Center - r;
            max = Center + r;
        }

        internal override bool Contains(Vector2 p) { return (p - Center).sqrMagnitude <= WorldRadius * WorldRadius; }

        internal override bool Overlaps(Collider2D other)
        {
            if (other is EdgeCollider2D) return other.Overlaps(this);
            if (other is CircleCollider2D c) return (c.Center - Center).magnitude <= c.WorldRadius + WorldRadius;
            other.Box(out Vector2 min, out Vector2 max);
            Vector2 p = Center;
            Vector2 q = new Vector2(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y));
            return (q - p).sqrMagnitude <= WorldRadius * WorldRadius;
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        internal override void Box(out Vector2 min, out Vector2 max)
        {
            min = max = Center;
            for (int i = 0; i < points.Length; i++)
            {
                Vector2 p = transform.TransformPoint(points[i] + offset);
                if (i == 0) min = max = p;
                min = Vector2.Min(min, p);
                max = Vector2.Max(max, p);
            }
        }

        internal override bool Contains(Vector2 p) { return false; }

        /// <summary>Each segment is sampled against the other shape.</summary>
        internal override bool Overlaps(Collider2D other)
        {
            if (other is EdgeCollider2D) return false;
            for (int i = 0; i + 1 < points.Length; i++)
            {
                Vector2 a = transform.TransformPoint(points[i] + offset), b = transform.TransformPoint(points[i + 1] + offset);
                int steps = Mathf.Max(1, Mathf.CeilToInt((b - a).magnitude / 0.01f));
                for (int k = 0; k <= steps; k++)
                    if (other.Contains(Vector2.Lerp(a, b, (float)k / steps))) return true;
            }
            return false;
        }

        /// <summary>The nearest segment that the ray crosses.</summary>
        internal override bool Cast(Vector2 o, Vector2 d, out float t)
        {
            t = float.MaxValue;
            for (int i = 0; i + 1 < points.Length; i++)
            {
                Vector2 a = transform.TransformPoint(points[i] + offset), e = (Vector2)transform.TransformPoint(points[i + 1] + offset) - a;
                float den = d.x * e.y - d.y * e.x;
                if (Mathf.Abs(den) < 1e-8f) continue;
                Vector2 ao = a - o;
                float along = (ao.x * e.y - ao.y * e.x) / den, u = (ao.x * d.y - ao.y * d.x) / den;
                if (along >= 0 && u >= 0 && u <= 1 && along < t) t = along;
            }
            return t < float.MaxValue;
        }
    }

    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public RigidbodyConstraints2D constraints;
        public bool isKinematic;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            // Force mode changes velocity at once, scaled by Time.deltaTime; Unity applies the
            // force during the next physics step, over its fixed time step.
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
        }

        public void AddTorque(float torque, ForceMode2D mode)
        {
            // Torque is divided by mass here; Unity divides it by the body's rotational inertia.
            angularVelocity += torque / mass * Mathf.Rad2Deg * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Collider2D otherCollider;
        public Transform transform { get { return collider.transform; } }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics2D
    {
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> s_triggers = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> s_contacts = new HashSet<(Collider2D, Collider2D)>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = Cast(origin, direction, distance, layerMask);
            return hits.Count > 0 ? hits[0] : new RaycastHit2D();
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return Cast(origin, direction, distance, layerMask).ToArray();
        }

        /// <summary>Hits sorted by distance; a zero direction is a point test, and a ray that
        /// starts inside a collider hits it at distance 0.</summary>
        static List<RaycastHit2D> Cast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            Vector2 d = direction.normalized;
            foreach (Collider2D c in Engine.Live<Collider2D>())
            {
                if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t;
                if (d == Vector2.zero) { if (!c.Contains(origin)) continue; t = 0; }
                else if (!c.Cast(origin, d, out t) || t > distance) continue;
                hits.Add(new RaycastHit2D { collider = c, distance = t, point = origin + d * t });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        static void Send(Collider2D c, string message, object arg)
        {
            Engine.SendMessage(c.gameObject, message, arg, true, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D rb = c.attachedRigidbody;
            if (rb != null && rb.gameObject != c.gameObject) Engine.SendMessage(rb.gameObject, message, arg, true, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>One physics step: dynamic bodies fall and move, are pushed out of solid
        /// colliders, then trigger pairs get their enter and exit messages.</summary>
        internal static void Simulate(float dt)
        {
            List<Collider2D> live = new List<Collider2D>();
            foreach (Collider2D c in Engine.Live<Collider2D>()) if (c.Live) live.Add(c);
            if (live.Count == 0 && s_triggers.Count == 0) return;
            Rigidbody2D[] bodies = new Rigidbody2D[live.Count];
            for (int i = 0; i < live.Count; i++) bodies[i] = live[i].attachedRigidbody;
            foreach (Rigidbody2D rb in Engine.Live<Rigidbody2D>())
                if (!rb.isKinematic && rb.gameObject.activeInHierarchy) Move(rb, dt, live, bodies);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (!(a.isTrigger || b.isTrigger) || (bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j]) continue;
                    if (!a.Overlaps(b)) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    now.Add(key);
                    if (!s_triggers.Contains(key)) entered.Add(key);
                }
            }
            foreach (var key in s_triggers)
            {
                if (now.Contains(key) || !key.Item1.Live || !key.Item2.Live) continue;
                Send(key.Item1, "OnTriggerExit2D", key.Item2);
                Send(key.Item2, "OnTriggerExit2D", key.Item1);
            }
            s_triggers = now;
            foreach (var key in entered)
            {
                // No OnTriggerStay2D is ever sent here; Unity sends it each step while a trigger
                // pair keeps overlapping.
                Send(key.Item1, "OnTriggerEnter2D", key.Item2);
                Send(key.Item2, "OnTriggerEnter2D", key.Item1);
            }
        }

        static void Move(Rigidbody2D rb, float dt, List<Collider2D> live, Rigidbody2D[] bodies)
        {
            rb.velocity += gravity * rb.gravityScale * dt;
            if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) rb.velocity.x = 0;
            if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) rb.velocity.y = 0;
            Transform t = rb.transform;
            t.position += (Vector3)(rb.velocity * dt);
            if ((rb.constraints & RigidbodyConstraints2D.FreezeRotation) == 0 && rb.angularVelocity != 0)
                t.localRotation = t.localRotation * Quaternion.Euler(new Vector3(0, 0, rb.angularVelocity * dt));

            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                Collider2D mine = live[i];
                if (mine.isTrigger || bodies[i] != rb) continue;
                for (int j = 0; j < live.Count; j++)
                {
                    Collider2D other = live[j];
                    if (other.isTrigger || bodies[j] == rb || !mine.Overlaps(other)) continue;
                    mine.Box(out Vector2 a0, out Vector2 a1);
                    other.Box(out Vector2 b0, out Vector2 b1);
                    float left = a1.x - b0.x, right = b1.x - a0.x, down = a1.y - b0.y, up = b1.y - a0.y;
                    float px = left < right ? -left : right, py = down < up ? -down : up;
                    if (Mathf.Abs(px) < Mathf.Abs(py)) { t.position += new Vector3(px, 0, 0); rb.velocity.x = 0; }
                    else { t.position += new Vector3(0, py, 0); rb.velocity.y = 0; }
                    var key = (mine, other);
                    touching.Add(key);
                    if (!s_contacts.Contains(key))
                    {
                        // Only the moving body's own object gets OnCollisionEnter2D, and no
                        // OnCollisionStay2D or OnCollisionExit2D is ever sent; Unity sends
                        // collision messages to both objects and also reports stays and exits.
                        Engine.SendMessage(rb.gameObject, "OnCollisionEnter2D", new Collision2D { collider = other, otherCollider = mine }, true, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            s_contacts.RemoveWhere(k => k.Item1.attachedRigidbody == rb);
            s_contacts.UnionWith(touching);
        }
    }
}
