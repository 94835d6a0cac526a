// Stand-in for Unity's physics and camera, plain: sphere and axis-aligned box colliders, raycasts, overlap spheres and
// trigger enters (no forces, no gravity), and a pinhole camera (60 degree vertical field of view, 1920 x 1080).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Rigidbody : Component
    {
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        bool _enabled = true;
        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal abstract bool Overlaps(Vector3 c, float r);
        internal abstract bool Overlaps(Collider other);
        internal abstract float? Cast(Ray ray);
        internal abstract Vector3 Centre { get; }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;
        internal override Vector3 Centre { get { return transform.TransformPoint(center); } }
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        internal override bool Overlaps(Vector3 c, float r) { return Vector3.Distance(Centre, c) <= WorldRadius + r; }
        internal override bool Overlaps(Collider other) { return other.Overlaps(Centre, WorldRadius); }
        internal override float? Cast(Ray ray)
        {
            Vector3 oc = ray.origin - Centre;
            float b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - WorldRadius * WorldRadius;
            float disc = b * b - c;
            if (disc < 0) return null;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0) t = -b + (float)Math.Sqrt(disc);
            return t < 0 ? (float?)null : t;
        }
    }

    /// <summary>Axis-aligned: the object's rotation is not applied.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
        internal override Vector3 Centre { get { return transform.TransformPoint(center); } }
        Vector3 Half { get { Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
        internal override bool Overlaps(Vector3 c, float r)
        {
            Vector3 min = Centre - Half, max = Centre + Half;
            Vector3 p = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
            return Vector3.Distance(p, c) <= r;
        }
        internal override bool Overlaps(Collider other)
        {
            if (other is BoxCollider b)
            {
                Vector3 d = Centre - b.Centre, h = Half + b.Half;
                return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y && Math.Abs(d.z) <= h.z;
            }
            return other.Overlaps(this);
        }
        internal override float? Cast(Ray ray)
        {
            Vector3 min = Centre - Half, max = Centre + Half;
            float tmin = 0, tmax = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return null; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return null;
            }
            return tmin;
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Live()
        {
            return Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// A ray that starts inside a collider hits it here: a sphere at its far side, a box at
        /// distance 0. Unity's raycasts do not report colliders the ray starts inside.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.MaxValue)
        {
            hit = new RaycastHit();
            float best = maxDistance;
            foreach (Collider c in Live())
            {
                float? t = c.Cast(ray);
                if (t.HasValue && t.Value <= best) { best = t.Value; hit = new RaycastHit { collider = c, distance = t.Value, point = ray.GetPoint(t.Value) }; }
            }
            return hit.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Live().Where(c => c.Overlaps(position, radius)).ToArray();
        }

        internal static void Reset() { touching.Clear(); }

        /// <summary>One fixed step: OnTriggerEnter to both sides of each pair that begins to overlap, one a trigger, one with a Rigidbody.</summary>
        internal static void Step()
        {
            List<Collider> all = Live();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    if (!a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            touching = now;
            foreach ((Collider a, Collider b) in entered)
            {
                if (a == null || b == null || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                Enter(a.gameObject, b);
                if (a != null && b != null) Enter(b.gameObject, a);
            }
        }

        static void Enter(GameObject go, Collider other)
        {
            // Only enabled MonoBehaviours get OnTriggerEnter here, whereas Unity also sends
            // trigger messages to disabled ones.
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (mb != null && mb.enabled) Engine.CallMessage(mb, "OnTriggerEnter", other, true);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The enabled Camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.AllObjects())
                    if (go.activeInHierarchy && go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>
        /// The ray starts at the camera's position here, whereas Unity's ScreenPointToRay starts it
        /// on the near clipping plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float x = (p.x / Screen.width * 2 - 1) * TanHalf * Aspect, y = (p.y / Screen.height * 2 - 1) * TanHalf;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float sx = (l.x / l.z / (TanHalf * Aspect) + 1) * Screen.width / 2, sy = (l.y / l.z / TanHalf + 1) * Screen.height / 2;
            return new Vector3(sx, sy, l.z);
        }
    }
}
