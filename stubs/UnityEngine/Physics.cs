// Stand-in for the Unity engine: colliders as world boxes, rigidbodies on flat ground at y = 0,
// trigger and collision messages, and ray, line and sphere queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Physics here has no collision response: bodies fall to and slide on the plane y = 0 and pass
    /// through one another. Colliders are tested only through the axis-aligned box around their
    /// transformed local box, unlike Unity, which resolves contacts against each collider's true
    /// shape.
    /// </summary>
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
        /// <summary>
        /// Only the built-in layer names are known, so any user-defined layer gives -1, unlike
        /// Unity, which reads the project's layer names.
        /// </summary>
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames) { int layer = NameToLayer(n); if (layer >= 0) mask |= 1 << layer; }
            return mask;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        Vector3 dir;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
        public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
        public Vector3 GetPoint(float distance) { return origin + dir * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
        public Collider thisCollider, otherCollider;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            Vector3 c = LocalCenter, h = LocalSize * 0.5f;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
        }
        internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero, size = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return Vector3.one * (2f * radius); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize
        {
            get { Vector3 s = Vector3.one * (2f * radius); s[direction] = Mathf.Max(height, 2f * radius); return s; }
        }
    }

    /// <summary>Without meshes, bounded by a unit box scaled by its transform.</summary>
    public class MeshCollider : Collider { }

    public class WheelCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return Vector3.one * (2f * radius); } }
    }

    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f, height = 2f;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return new Vector3(2f * radius, Mathf.Max(height, 2f * radius), 2f * radius); } }
    }

    public class Rigidbody : Component
    {
        const float Gravity = 9.81f, Friction = 0.5f;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true, isKinematic;
        public RigidbodyConstraints constraints;

        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
        }

        Vector3 Change(Vector3 f, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return f * (Time.fixedDeltaTime / mass);
                case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
                case ForceMode.Impulse: return f / mass;
                default: return f;
            }
        }
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) velocity += Change(force, mode); }
        public void AddRelativeForce(Vector3 force) { AddRelativeForce(force, ForceMode.Force); }
        public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }
        public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
        public void AddTorque(Vector3 torque, ForceMode mode) { if (!isKinematic) angularVelocity += Change(torque, mode); }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f, ForceMode.Force); }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 dir = transform.position - explosionPosition;
            float distance = dir.magnitude;
            if (explosionRadius > 0f && distance > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            dir = distance > 0f ? dir / distance : Vector3.up;
            // This adds upwardsModifier times up to the unit direction and applies no torque,
            // whereas Unity lowers the explosion centre by upwardsModifier and pushes at the
            // collider's closest point.
            AddForce((dir + Vector3.up * upwardsModifier).normalized * (explosionForce * falloff), mode);
        }

        internal void Step(float dt)
        {
            if (isKinematic) return;
            Vector3 p = transform.position;
            bool grounded = p.y <= 1e-4f && velocity.y <= 0f;
            if (useGravity && !grounded) velocity.y -= Gravity * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            velocity *= Mathf.Clamp01(1f - drag * dt);
            p += velocity * dt;
            if (useGravity && p.y <= 0f && velocity.y <= 0f)
            {
                p.y = 0f;
                velocity.y = 0f;
                Vector3 flat = new Vector3(velocity.x, 0f, velocity.z);
                // Ground friction is fixed at half of gravity's deceleration with no physic
                // materials, unlike Unity.
                float speed = flat.magnitude, slowed = Mathf.Max(0f, speed - Friction * Gravity * dt);
                velocity = speed > 0f ? flat * (slowed / speed) : Vector3.zero;
                angularVelocity *= Mathf.Clamp01(1f - 2f * dt);
            }
            transform.position = p;
            // Only all three rotation freezes together stop rotation here, so freezing one or two
            // axes has no effect, unlike Unity, which honours each axis.
            if (!freezeRotation && angularVelocity.sqrMagnitude > 1e-8f)
            {
                float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(angle, angularVelocity.normalized) * transform.rotation;
                angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
            }
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2), AllLayers = -1, IgnoreRaycastLayer = 1 << 2;
        public static bool queriesHitTriggers = true;
        static readonly HashSet<Pair> ignored = new HashSet<Pair>();
        static HashSet<Pair> touching = new HashSet<Pair>();

        struct Pair : IEquatable<Pair>
        {
            public Collider a, b;
            public bool trigger;
            public Pair(Collider x, Collider y, bool trigger)
            {
                bool swap = x.GetHashCode() > y.GetHashCode();
                a = swap ? y : x; b = swap ? x : y; this.trigger = trigger;
            }
            public bool Equals(Pair o) { return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b); }
            public override int GetHashCode() { return a.GetHashCode() * 31 + b.GetHashCode(); }
        }

        internal static void Clear() { ignored.Clear(); touching.Clear(); queriesHitTriggers = true; }

        public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            Pair p = new Pair(collider1, collider2, false);
            if (ignore) ignored.Add(p); else ignored.Remove(p);
        }

        static List<Collider> LiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (Component c in Engine.components.ToArray()) if (c is Collider col && col.Live) list.Add(col);
            return list;
        }

        // What moves a collider: its rigidbody, else a character controller on it or above it.
        static Transform Body(Collider c)
        {
            Rigidbody rb = c.attachedRigidbody;
            if (rb != null) return rb.transform;
            CharacterController cc = c.GetComponentInParent<CharacterController>();
            return cc != null ? cc.transform : null;
        }

        internal static void Simulate(float dt)
        {
            foreach (Component c in Engine.components.ToArray())
                if (c is Rigidbody rb && !rb.destroyed && rb.gameObject.activeInHierarchy) rb.Step(dt);
            List<Collider> cols = LiveColliders();
            Vector3[] min = new Vector3[cols.Count], max = new Vector3[cols.Count];
            Transform[] bodies = new Transform[cols.Count];
            for (int i = 0; i < cols.Count; i++) { cols[i].WorldBox(out min[i], out max[i]); bodies[i] = Body(cols[i]); }
            HashSet<Pair> now = new HashSet<Pair>();
            List<Pair> began = new List<Pair>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Transform ba = bodies[i], bb = bodies[j];
                    if (a.gameObject == b.gameObject || (ba == null && bb == null) || ba == bb) continue;
                    if (!Overlap(min[i], max[i], min[j], max[j])) continue;
                    Pair p = new Pair(a, b, a.isTrigger || b.isTrigger);
                    if (ignored.Contains(p)) continue;
                    now.Add(p);
                    if (touching.Contains(p)) { if (p.trigger) SendTrigger(p, "OnTriggerStay"); }
                    else began.Add(p);
                }
            foreach (Pair p in touching)
                if (!now.Contains(p) && p.a.Live && p.b.Live && p.trigger) SendTrigger(p, "OnTriggerExit");
            touching = now;
            // Solid pairs get only OnCollisionEnter, once when they start to overlap. Unity also
            // sends OnCollisionStay and OnCollisionExit.
            foreach (Pair p in began)
            {
                if (p.trigger) { SendTrigger(p, "OnTriggerEnter"); continue; }
                p.a.WorldBox(out Vector3 amin, out Vector3 amax);
                p.b.WorldBox(out Vector3 bmin, out Vector3 bmax);
                Vector3 point = (Vector3.Max(amin, bmin) + Vector3.Min(amax, bmax)) * 0.5f;
                SendCollision(p.a, p.b, point);
                SendCollision(p.b, p.a, point);
            }
        }

        static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
        {
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
        }

        static void Deliver(Collider self, string message, object argument)
        {
            GameObject go = self.gameObject;
            Rigidbody rb = self.attachedRigidbody;
            DeliverTo(go, message, argument);
            if (rb != null && rb.gameObject != go) DeliverTo(rb.gameObject, message, argument);
        }

        // Unity sends physics messages to disabled scripts too.
        static void DeliverTo(GameObject go, string message, object argument)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awakened && !mb.destroyed) Engine.Call(mb, message, argument, true);
        }

        static void SendTrigger(Pair p, string message)
        {
            Deliver(p.a, message, p.b);
            if (p.b.Live || message == "OnTriggerExit") Deliver(p.b, message, p.a);
        }

        static void SendCollision(Collider self, Collider other, Vector3 point)
        {
            if (!self.Live || !other.Live) return;
            Rigidbody rs = self.attachedRigidbody, ro = other.attachedRigidbody;
            // Each contact carries one point at the centre of the two boxes' overlap and a zero
            // normal, unlike Unity, which reports the actual contact points and normals.
            Collision c = new Collision
            {
                collider = other,
                contacts = new[] { new ContactPoint { point = point, thisCollider = self, otherCollider = other } },
                relativeVelocity = (ro != null ? ro.velocity : Vector3.zero) - (rs != null ? rs.velocity : Vector3.zero)
            };
            Deliver(self, "OnCollisionEnter", c);
        }

        static bool Accepts(Collider c, int layerMask, QueryTriggerInteraction q)
        {
            if ((layerMask & (1 << c.gameObject.layer)) == 0) return false;
            if (!c.isTrigger) return true;
            return q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(new Ray(origin, direction), out RaycastHit hit, maxDistance, layerMask, queryTriggerInteraction);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }
        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(ray, out RaycastHit hit, maxDistance, layerMask, queryTriggerInteraction);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in LiveColliders())
            {
                if (!Accepts(c, layerMask, queryTriggerInteraction)) continue;
                c.WorldBox(out Vector3 min, out Vector3 max);
                if (Slab(ray, min, max, out float t, out Vector3 normal) && t <= maxDistance && (!found || t < hitInfo.distance))
                {
                    found = true;
                    // The normal is always one of the six world axes, because every collider is
                    // tested as its world box, whereas Unity gives the normal of the real surface.
                    hitInfo = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t), normal = normal };
                }
            }
            return found;
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Linecast(start, end, out RaycastHit hit, layerMask, queryTriggerInteraction);
        }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Vector3 d = end - start;
            if (d.sqrMagnitude == 0f) { hitInfo = new RaycastHit(); return false; }
            return Raycast(new Ray(start, d), out hitInfo, d.magnitude, layerMask, queryTriggerInteraction);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in LiveColliders())
            {
                if (!Accepts(c, layerMask, queryTriggerInteraction)) continue;
                c.WorldBox(out Vector3 min, out Vector3 max);
                Vector3 closest = Vector3.Max(min, Vector3.Min(max, position));
                if ((closest - position).sqrMagnitude <= radius * radius) found.Add(c);
            }
            return found.ToArray();
        }

        // Entry distance of a ray into a box; a ray starting inside the box does not hit it, as in Unity.
        static bool Slab(Ray ray, Vector3 min, Vector3 max, out float tEnter, out Vector3 normal)
        {
            tEnter = 0f;
            normal = Vector3.zero;
            float tExit = float.MaxValue, best = float.MinValue;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (Mathf.Abs(d) < 1e-9f)
                {
                    if (o < min[i] || o > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > best) { best = t1; normal = Vector3.zero; normal[i] = d > 0 ? -1f : 1f; }
                tExit = Mathf.Min(tExit, t2);
            }
            if (best > tExit || best < 0f) return false;
            tEnter = best;
            return true;
        }
    }
}
