// Headless stand-in for the game engine's physics queries, colliders and rigidbodies (no simulation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 _dir;
        public Vector3 origin;
        public Vector3 direction { get => _dir; set => _dir = value.normalized; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; _dir = direction.normalized; }
        public override string ToString() => "Origin: " + origin + ", Dir: " + _dir;
    }

    public struct RaycastHit
    {
        internal Collider _collider;
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider => _collider;
        public Rigidbody rigidbody => _collider?.attachedRigidbody;
        public Transform transform { get { var rb = rigidbody; return rb != null ? rb.transform : _collider?.transform; } }
    }

    public struct LayerMask
    {
        int _mask;
        public static implicit operator int(LayerMask m) => m._mask;
        public static implicit operator LayerMask(int i) => new LayerMask { _mask = i };
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
        FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public float drag { get; set; }
        /// <summary>
        /// The empty body does nothing, so velocity and position are left as they were; the engine
        /// applies the explosion force to the body.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) { }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody
        {
            get { for (var t = transform; t != null; t = t._parent) { var rb = t.go.GetComponent<Rigidbody>(); if (rb != null) return rb; } return null; }
        }
        internal virtual bool IsSphere => false;
        internal virtual Vector3 Center => Vector3.zero;
        internal virtual Vector3 Size => Vector3.one;
        internal virtual float Radius => 0.5f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 Center => center;
        internal override Vector3 Size => size;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override bool IsSphere => true;
        internal override Vector3 Center => center;
        internal override float Radius => radius;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        internal override Vector3 Center => center;
        /// <summary>
        /// A capsule is treated as a box with this size in both raycasts and overlap tests, so its
        /// rounded ends act like square corners. The engine uses the true capsule shape.
        /// </summary>
        internal override Vector3 Size
        {
            get { float d = 2 * radius, h = Math.Max(height, d); return new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d); }
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5, AllLayers = -1;
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) => Cast(origin, direction, distance, layerMask, out hitInfo);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Cast(ray.origin, ray.direction, float.PositiveInfinity, DefaultRaycastLayers, out hitInfo);

        static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (var g in SceneRunner.Live())
            {
                if ((layerMask & (1 << g._layer)) == 0 || !g.activeInHierarchy) continue;
                foreach (var c in g._comps) if (c is Collider col && col.enabled && !col._destroyed) yield return col;
            }
        }

        static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hit)
        {
            hit = default;
            Vector3 d = direction.normalized;
            if (d.sqrMagnitude < 1e-12f) return false;
            float best = maxDistance;
            bool found = false;
            foreach (var c in Colliders(layerMask))
                if (Intersect(c, origin, d, out float t, out Vector3 n) && t <= best)
                {
                    best = t;
                    found = true;
                    hit = new RaycastHit { _collider = c, distance = t, point = origin + d * t, normal = n };
                }
            return found;
        }

        // Ray against the collider's shape; rays starting inside a shape do not hit it.
        static bool Intersect(Collider c, Vector3 o, Vector3 d, out float t, out Vector3 normal)
        {
            t = 0; normal = -d;
            var tr = c.transform;
            if (c.IsSphere)
            {
                Vector3 ctr = tr.TransformPoint(c.Center), s = tr.lossyScale;
                float r = c.Radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                Vector3 m = o - ctr;
                float b = Vector3.Dot(m, d), cc = Vector3.Dot(m, m) - r * r;
                if (cc <= 0) return false;
                float disc = b * b - cc;
                if (b > 0 || disc < 0) return false;
                t = -b - (float)Math.Sqrt(disc);
                normal = (o + d * t - ctr).normalized;
                return true;
            }
            Vector3 lo = tr.InverseTransformPoint(o), ld = tr.InverseTransformPoint(o + d) - lo;
            Vector3 min = c.Center - c.Size * 0.5f, max = c.Center + c.Size * 0.5f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                float p = lo[i], v = ld[i];
                if (Math.Abs(v) < 1e-9f) { if (p < min[i] || p > max[i]) return false; continue; }
                float t1 = (min[i] - p) / v, t2 = (max[i] - p) / v;
                if (t1 > t2) { var x = t1; t1 = t2; t2 = x; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                tmax = Math.Min(tmax, t2);
            }
            if (tmax < tmin || tmin < 0) return false;
            t = tmin;
            var ln = Vector3.zero;
            ln[axis] = ld[axis] > 0 ? -1 : 1;
            normal = tr.TransformDirection(ln);
            return true;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) => OverlapSphere(position, radius, AllLayers);
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            var r = new List<Collider>();
            foreach (var c in Colliders(layerMask))
            {
                var tr = c.transform;
                if (c.IsSphere)
                {
                    var s = tr.lossyScale;
                    float cr = c.Radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                    if ((tr.TransformPoint(c.Center) - position).magnitude <= radius + cr) r.Add(c);
                    continue;
                }
                Vector3 lp = tr.InverseTransformPoint(position), min = c.Center - c.Size * 0.5f, max = c.Center + c.Size * 0.5f;
                var cl = new Vector3(Mathf.Clamp(lp.x, min.x, max.x), Mathf.Clamp(lp.y, min.y, max.y), Mathf.Clamp(lp.z, min.z, max.z));
                if ((tr.TransformPoint(cl) - position).magnitude <= radius) r.Add(c);
            }
            return r.ToArray();
        }
    }
}
