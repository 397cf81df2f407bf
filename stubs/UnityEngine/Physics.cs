// Stand-in for Unity's physics queries and colliders: no simulation; a raycast or point test hits
// the enabled box colliders of the live scene (and nothing when there are none), and the object the
// host's finger is on (Input.Tap): its art's shape and place are not here, so a ray through its point
// hits it first, its collider a placeholder's hands out. Each frame, a trigger and a collider, one of
// them on an object with a Rigidbody, whose boxes in the world come to overlap or come apart tell both
// objects (OnTriggerEnter, OnTriggerExit); a collider whose shape is art stands as its object's point.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal static readonly List<Collider> s_all = new List<Collider>();

        public Collider() { s_all.Add(this); }
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // The shape in its object's space (one the art holds is not here: its object's point).
        internal virtual Bounds Shape { get { return new Bounds(); } }

        // The box in the world that holds the shape.
        public Bounds bounds
        {
            get
            {
                Vector3 lo = Shape.min, hi = Shape.max;
                var box = new Bounds(transform.TransformPoint(lo), Vector3.zero);
                for (int i = 1; i < 8; i++) box.Encapsulate(transform.TransformPoint(new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z)));
                return box;
            }
        }

        // The distance along the ray to this collider, or null when it misses.
        internal virtual float? Hit(Ray ray) { return null; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds Shape { get { return new Bounds(center, size); } }

        internal override float? Hit(Ray ray)
        {
            Vector3 origin = transform.InverseTransformPoint(ray.origin), direction = transform.InverseTransformVector(ray.direction);
            if (!new Bounds(center, size).IntersectRay(new Ray(origin, direction), out float local)) return null;
            return Vector3.Distance(ray.origin, transform.TransformPoint(origin + direction.normalized * local));
        }
    }

    // Kept, not simulated: nothing moves a body (no gravity or forces are applied). Unity's default
    // capsule: radius 0.5, height 2, upright.
    public class CapsuleCollider : Collider
    {
        internal override Bounds Shape { get { return new Bounds(Vector3.zero, new Vector3(1f, 2f, 1f)); } }
    }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
    }

    public class Collider2D : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public virtual bool OverlapPoint(Vector2 point) { return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset { get; set; }
        public Vector2 center { get { return offset; } set { offset = value; } }
        public Vector2 size { get; set; } = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 lo = transform.TransformPoint(offset - size / 2f), hi = transform.TransformPoint(offset + size / 2f);
                var b = new Bounds(lo, Vector3.zero);
                b.Encapsulate(hi);
                return b;
            }
        }

        public override bool OverlapPoint(Vector2 point)
        {
            Vector3 p = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
            return Mathf.Abs(p.x - offset.x) <= size.x / 2f && Mathf.Abs(p.y - offset.y) <= size.y / 2f;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            GameObject on = Input.s_pointed;
            if (on != null && on.Live && ((1 << on.layer) & layerMask) != 0)
            {
                Vector3 point = on.transform.position;
                var c = (Collider)on.GetComponent(typeof(Collider));
                float d = Vector3.Distance(ray.origin, point);
                if (c != null && c.enabled && d <= maxDistance && Vector3.Cross(ray.direction, point - ray.origin).magnitude < 1e-3f)
                {
                    hitInfo = new RaycastHit { collider = c, distance = d, point = point };
                    return true;
                }
            }
            float best = maxDistance;
            foreach (Collider c in Live<Collider>().Where(c => c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0))
            {
                float? d = c.Hit(ray);
                if (d.HasValue && d.Value <= best)
                {
                    best = d.Value;
                    hitInfo = new RaycastHit { collider = c, distance = d.Value, point = ray.GetPoint(d.Value) };
                }
            }
            return hitInfo.collider != null;
        }

        static readonly HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

        // The trigger contacts of this frame, as Unity's physics step reports them.
        internal static void Step()
        {
            Collider.s_all.RemoveAll(c => c.m_destroyed);
            Collider[] live = Collider.s_all.Where(c => c.enabled && c.gameObject.Live).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider a = live[i], b = live[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && (Body(a) || Body(b)) && a.bounds.Intersects(b.bounds)) now.Add((a, b));
                }
            foreach (var pair in now.Except(s_touching)) Tell(pair, "OnTriggerEnter");
            foreach (var pair in s_touching.Except(now).Where(p => live.Contains(p.Item1) && live.Contains(p.Item2))) Tell(pair, "OnTriggerExit");
            s_touching.Clear();
            s_touching.UnionWith(now);
        }

        static bool Body(Collider c) { return c.gameObject.GetComponent(typeof(Rigidbody), false) != null; }

        static void Tell((Collider, Collider) pair, string message)
        {
            pair.Item1.gameObject.SendMessage(message, pair.Item2, SendMessageOptions.DontRequireReceiver);
            pair.Item2.gameObject.SendMessage(message, pair.Item1, SendMessageOptions.DontRequireReceiver);
        }

        internal static void Forget()
        {
            Collider.s_all.Clear();
            s_touching.Clear();
        }

        internal static T[] Live<T>() where T : Component
        {
            return EngineLoop.AllSceneObjects().Where(go => go.Live).SelectMany(go => go.m_components.OfType<T>()).ToArray();
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = Physics.DefaultRaycastLayers)
        {
            return Physics.Live<Collider2D>().FirstOrDefault(c => c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0 && c.OverlapPoint(point));
        }
    }
}
