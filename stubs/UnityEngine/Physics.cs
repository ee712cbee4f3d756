// Stand-in for Unity's physics, with no solver: a Rigidbody moves by its velocity, an Animator state
// may carry a forward speed (root motion), colliders report OnTriggerEnter / OnCollisionEnter when
// their bounds start to overlap, and a raycast from the camera hits the object the host names as
// being under the finger, when it is active, its collider enabled and its layer in the mask.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Impulse }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Bounds WorldBounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Bounds WorldBounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position + transform.rotation * Vector3.Scale(center, s),
                    new Vector3(System.Math.Abs(size.x * s.x), System.Math.Abs(size.y * s.y), System.Math.Abs(size.z * s.z)));
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float drag;
        public float angularDrag;

        /// <summary>
        /// The force goes straight into velocity, as an impulse on a body of mass 1, and the mode
        /// is ignored; Unity divides by the body's mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider?.transform; } }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);
        static readonly HashSet<long> touching = new HashSet<long>();

        internal static bool Pickable(GameObject g, int layerMask)
        {
            if (g == null || !g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) return false;
            foreach (Collider c in g.GetComponents<Collider>())
                if (c.enabled) return true;
            return false;
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray, out hit, maxDistance, DefaultRaycastLayers); }

        /// <summary>
        /// The ray and maxDistance are ignored, and the hit carries only a collider, with no point
        /// or distance as Unity would fill in.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            GameObject g = Input.Pointer;
            if (!Pickable(g, layerMask)) return false;
            foreach (Collider c in g.GetComponents<Collider>())
                if (c.enabled) { hit.collider = c; break; }
            return true;
        }

        /// <summary>One frame of motion and contacts.</summary>
        internal static void Step()
        {
            List<Collider> all = new List<Collider>();
            List<Bounds> bounds = new List<Bounds>();
            List<int> movers = new List<int>();
            foreach (Component c in Engine.AllComponents(false))
            {
                if (c is Animator a && a.enabled) a.Advance();
                if (c is Rigidbody rb)
                {
                    // No gravity is added, unlike Unity, where a Rigidbody falls by default.
                    rb.transform.position += rb.velocity * Time.deltaTime;
                    rb.velocity = rb.velocity * (1f / (1f + rb.drag * Time.deltaTime));
                }
            }
            foreach (Component c in Engine.AllComponents(false))
                if (c is Collider col && col.enabled)
                {
                    if (col.GetComponent<Rigidbody>() != null || col.GetComponent<Animator>() != null) movers.Add(all.Count);
                    all.Add(col);
                    bounds.Add(col.WorldBounds);
                }
            HashSet<long> now = new HashSet<long>();
            foreach (int m in movers)
                for (int o = 0; o < all.Count; o++)
                {
                    if (o == m || all[o].gameObject == all[m].gameObject || !bounds[m].Intersects(bounds[o])) continue;
                    long key = PairKey(all[m], all[o]);
                    if (!now.Add(key) || touching.Contains(key)) continue;
                    Contact(all[m], all[o]);
                    Contact(all[o], all[m]);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static long PairKey(Collider a, Collider b)
        {
            long x = a.GetHashCode(), y = b.GetHashCode();
            return x < y ? (x << 32) ^ y : (y << 32) ^ x;
        }

        static void Contact(Collider self, Collider other)
        {
            if (!self.IsAlive || !other.IsAlive) return;
            // Only the enter messages are sent; the Stay and Exit messages that Unity also sends
            // are never raised here.
            if (self.isTrigger || other.isTrigger) Engine.Send(self.gameObject, "OnTriggerEnter", other, false);
            else Engine.Send(self.gameObject, "OnCollisionEnter", new Collision { gameObject = other.gameObject }, false);
        }
    }
}
