// Stand-in for UnityEngine.Physics, Ray, RaycastHit, LayerMask and Collision: plain integration, overlaps and bounces.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    /// <summary>
    /// Holds only the other collider, with no contact points, impulse or relative velocity, which
    /// Unity's Collision carries.
    /// </summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        static Dictionary<(Collider a, Collider b), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        internal static void Reset()
        {
            gravity = new Vector3(0f, -9.81f, 0f);
            contacts.Clear();
        }

        /// <summary>
        /// The default mask of -1 includes every layer, so colliders on the Ignore Raycast layer
        /// are hit too, while Unity's default mask leaves that layer out.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
        {
            hitInfo = default;
            bool hit = false;
            foreach (var c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (Cast(c, ray, out float t, out Vector3 normal) && t <= maxDistance && (!hit || t < hitInfo.distance))
                {
                    hit = true;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, normal = normal, distance = t, collider = c };
                }
            }
            return hit;
        }

        internal static void Step(float dt)
        {
            foreach (var rb in Object.FindObjectsOfType<Rigidbody>()) rb.Integrate(dt);

            var cols = Live();
            var now = new Dictionary<(Collider a, Collider b), bool>();
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (a.GetInstanceID() > b.GetInstanceID()) (a, b) = (b, a);
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool dynA = ra != null && !ra.isKinematic, dynB = rb != null && !rb.isKinematic;
                    if (!trigger && !dynA && !dynB) continue;
                    if (!Overlap(a, b, out Vector3 n, out float depth)) continue;
                    now[(a, b)] = trigger;
                    if (trigger) continue;
                    float share = dynA && dynB ? 0.5f : 1f;
                    if (dynA) Bounce(ra, n, depth * share);
                    if (dynB) Bounce(rb, -n, depth * share);
                }

            var before = contacts;
            contacts = now;
            foreach (var p in now)
                Send(p.Key.a, p.Key.b, p.Value, before.ContainsKey(p.Key) ? "Stay" : "Enter");
            foreach (var p in before)
                if (!now.ContainsKey(p.Key)) Send(p.Key.a, p.Key.b, p.Value, "Exit");
        }

        static Collider[] Live() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();

        /// <summary>
        /// Moves the body out along n and reflects the approaching part of its velocity in full, so
        /// every contact bounces back whatever the mass or material, whereas with Unity's default
        /// material a body stops moving into the surface instead of rebounding.
        /// </summary>
        static void Bounce(Rigidbody body, Vector3 n, float depth)
        {
            body.transform.position += n * depth;
            float vn = Vector3.Dot(body.velocity, n);
            if (vn < 0f) body.velocity -= 2f * vn * n;
        }

        static void Send(Collider a, Collider b, bool trigger, string phase)
        {
            Message(a, b, trigger, phase);
            Message(b, a, trigger, phase);
        }

        static void Message(Collider self, Collider other, bool trigger, string phase)
        {
            if (self == null || other == null || !self.gameObject.activeInHierarchy) return;
            if (trigger) self.gameObject.SendMessage("OnTrigger" + phase, other, SendMessageOptions.DontRequireReceiver);
            else self.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = other }, SendMessageOptions.DontRequireReceiver);
        }

        // Normal n points from b towards a; depth is how far they overlap along it.
        static bool Overlap(Collider a, Collider b, out Vector3 n, out float depth)
        {
            Vector3 ca = a.WorldCenter, cb = b.WorldCenter;
            a.Shape(out Vector3 ha, out float ra);
            b.Shape(out Vector3 hb, out float rb);
            n = Vector3.up;
            depth = 0f;
            if (ra > 0f && rb > 0f)
            {
                Vector3 d = ca - cb;
                float dist = d.magnitude;
                if (dist >= ra + rb) return false;
                if (dist > 0f) n = d / dist;
                depth = ra + rb - dist;
                return true;
            }
            if (ra > 0f || rb > 0f)
            {
                bool sphereA = ra > 0f;
                Vector3 s = sphereA ? ca : cb, c = sphereA ? cb : ca, h = sphereA ? hb : ha;
                float r = sphereA ? ra : rb;
                Vector3 q = new Vector3(Mathf.Clamp(s.x, c.x - h.x, c.x + h.x), Mathf.Clamp(s.y, c.y - h.y, c.y + h.y), Mathf.Clamp(s.z, c.z - h.z, c.z + h.z));
                Vector3 d = s - q;
                float dist = d.magnitude;
                if (dist >= r) return false;
                if (dist > 0f)
                {
                    n = sphereA ? d / dist : -d / dist;
                    depth = r - dist;
                    return true;
                }
            }
            // Boxes are compared only along the world x, y and z axes, so their rotation plays no
            // part, whereas Unity tests rotated boxes as they stand.
            for (int k = 0; k < 3; k++)
            {
                float o = ha[k] + hb[k] - Mathf.Abs(ca[k] - cb[k]);
                if (o <= 0f) return false;
                if (k == 0 || o < depth)
                {
                    depth = o;
                    n = Vector3.zero;
                    n[k] = ca[k] >= cb[k] ? 1f : -1f;
                }
            }
            return true;
        }

        static bool Cast(Collider c, Ray ray, out float t, out Vector3 normal)
        {
            Vector3 center = c.WorldCenter, o = ray.origin, d = ray.direction;
            c.Shape(out Vector3 h, out float r);
            t = 0f;
            normal = Vector3.zero;
            if (r > 0f)
            {
                Vector3 oc = o - center;
                float b = Vector3.Dot(oc, d), disc = b * b - (Vector3.Dot(oc, oc) - r * r);
                if (disc < 0f) return false;
                t = -b - Mathf.Sqrt(disc);
                normal = (o + d * t - center) / r;
                return t >= 0f;
            }
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int k = 0; k < 3; k++)
            {
                float lo = center[k] - h[k], hi = center[k] + h[k];
                if (Mathf.Abs(d[k]) < 1e-8f)
                {
                    if (o[k] < lo || o[k] > hi) return false;
                    continue;
                }
                float t1 = (lo - o[k]) / d[k], t2 = (hi - o[k]) / d[k];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > near)
                {
                    near = t1;
                    normal = Vector3.zero;
                    normal[k] = d[k] > 0f ? -1f : 1f;
                }
                far = Mathf.Min(far, t2);
            }
            t = near;
            return near >= 0f && near <= far;
        }
    }
}
