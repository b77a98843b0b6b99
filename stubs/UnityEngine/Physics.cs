// Stand-in for Unity's physics: sphere and box colliders, overlap contacts (OnTriggerEnter/Stay/Exit,
// OnCollisionEnter/Exit), Rigidbody velocity and forces, Raycast. No solver: bodies pass through.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        public Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                Vector3 max = -min;
                foreach (Vector3 p in Corners())
                {
                    min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                    max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        internal virtual IEnumerable<Vector3> Corners() { yield return transform.position; }
        internal virtual bool Ray(Vector3 origin, Vector3 dir, out float t) { t = 0f; return false; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }

        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        internal override IEnumerable<Vector3> Corners()
        {
            Vector3 c = worldCenter;
            float r = worldRadius;
            yield return c - new Vector3(r, r, r);
            yield return c + new Vector3(r, r, r);
        }

        internal override bool Ray(Vector3 origin, Vector3 dir, out float t)
        {
            Vector3 m = origin - worldCenter;
            float r = worldRadius;
            float b = Vector3.Dot(m, dir), c = Vector3.Dot(m, m) - r * r;
            float disc = b * b - c;
            t = -b - Mathf.Sqrt(Mathf.Max(disc, 0f));
            return c > 0f && disc >= 0f && t >= 0f;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override IEnumerable<Vector3> Corners()
        {
            Vector3 h = size * 0.5f;
            for (int i = 0; i < 8; i++)
            {
                Vector3 local = center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
                yield return transform.TransformPoint(local);
            }
        }

        /// <summary>The point of this box nearest to a world point, in world space.</summary>
        internal Vector3 Closest(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p) - center;
            Vector3 h = size * 0.5f;
            l = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
            return transform.TransformPoint(l + center);
        }

        private bool Contains(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p) - center;
            Vector3 h = size * 0.5f;
            return Mathf.Abs(l.x) < h.x && Mathf.Abs(l.y) < h.y && Mathf.Abs(l.z) < h.z;
        }

        internal override bool Ray(Vector3 origin, Vector3 dir, out float t)
        {
            t = 0f;
            if (Contains(origin)) return false;
            Vector3 o = transform.InverseTransformPoint(origin) - center;
            Vector3 d = transform.InverseTransformPoint(origin + dir) - center - o;
            Vector3 h = size * 0.5f;
            float near = float.MinValue, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z;
                float di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float hi = i == 0 ? h.x : i == 1 ? h.y : h.z;
                if (Mathf.Abs(di) < 1e-9f)
                {
                    if (oi < -hi || oi > hi) return false;
                    continue;
                }
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                near = Mathf.Max(near, t1);
                far = Mathf.Min(far, t2);
                if (near > far || far < 0f) return false;
            }
            t = near;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += Change(force, mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += Change(torque, mode);
        }

        private Vector3 Change(Vector3 v, ForceMode mode)
        {
            if (isKinematic) return Vector3.zero;
            switch (mode)
            {
                case ForceMode.Impulse: return v;
                default: return v * Time.fixedDeltaTime;
            }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics
    {
        private static readonly HashSet<long> ignored = new HashSet<long>();
        private static Dictionary<long, (Collider, Collider)> touching = new Dictionary<long, (Collider, Collider)>();

        private static long Key(Collider a, Collider b)
        {
            long x = a.id, y = b.id;
            return x < y ? (x << 32) | y : (y << 32) | x;
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
            ignored.Add(Key(collider1, collider2));
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = distance;
            bool hit = false;
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t;
                if (c.Ray(origin, dir, out t) && t <= best)
                {
                    best = t;
                    hit = true;
                    hitInfo = new RaycastHit { point = origin + dir * t };
                }
            }
            return hit;
        }

        private static List<Collider> Live()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
                }
            }
            return list;
        }

        private static bool Overlap(Collider a, Collider b)
        {
            SphereCollider sa = a as SphereCollider, sb = b as SphereCollider;
            if (sa != null && sb != null)
            {
                float r = sa.worldRadius + sb.worldRadius;
                return (sa.worldCenter - sb.worldCenter).sqrMagnitude < r * r;
            }
            if (sa != null || sb != null)
            {
                SphereCollider s = sa ?? sb;
                BoxCollider box = (sa != null ? b : a) as BoxCollider;
                if (box == null) return false;
                Vector3 c = s.worldCenter;
                return (box.Closest(c) - c).sqrMagnitude < s.worldRadius * s.worldRadius;
            }
            return a.bounds.Intersects(b.bounds);
        }

        /// <summary>Moves bodies by their velocity, then raises the contact messages.</summary>
        internal static void Simulate(float dt)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                Rigidbody rb = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
                if (rb == null || rb.isKinematic) continue;
                go.transform.position += rb.velocity * dt;
                Vector3 w = rb.angularVelocity;
                if (w.sqrMagnitude > 0f) go.transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w.normalized) * go.transform.rotation;
            }

            List<Collider> live = Live();
            Dictionary<long, (Collider, Collider)> now = new Dictionary<long, (Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject || ignored.Contains(Key(a, b))) continue;
                    if (Overlap(a, b)) now[Key(a, b)] = (a, b);
                }
            }
            Dictionary<long, (Collider, Collider)> before = touching;
            touching = now;
            foreach (KeyValuePair<long, (Collider, Collider)> p in now)
            {
                Contact(p.Value.Item1, p.Value.Item2, before.ContainsKey(p.Key) ? "Stay" : "Enter");
            }
            foreach (KeyValuePair<long, (Collider, Collider)> p in before)
            {
                Collider a = p.Value.Item1, b = p.Value.Item2;
                if (now.ContainsKey(p.Key) || !a || !b || !a.enabled || !b.enabled) continue;
                if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                Contact(a, b, "Exit");
            }
        }

        private static void Contact(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Send(a, "OnTrigger" + phase, b);
                Send(b, "OnTrigger" + phase, a);
            }
            else if ((a.attachedRigidbody != null || b.attachedRigidbody != null) && phase != "Stay")
            {
                Send(a, "OnCollision" + phase, new Collision { collider = b });
                Send(b, "OnCollision" + phase, new Collision { collider = a });
            }
        }

        private static void Send(Collider to, string message, object arg)
        {
            if (!to || !to.gameObject.activeInHierarchy) return;
            to.gameObject.Deliver(message, arg);
            Rigidbody rb = to.attachedRigidbody;
            if (rb != null && rb.gameObject != to.gameObject) rb.gameObject.Deliver(message, arg);
        }

        internal static void ResetState()
        {
            ignored.Clear();
            touching = new Dictionary<long, (Collider, Collider)>();
        }
    }
}
