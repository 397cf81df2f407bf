// Stand-in for Unity's physics queries and colliders: no simulation; a raycast or point test hits
// the enabled box colliders of the live scene (and nothing when there are none).
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // The distance along the ray to this collider, or null when it misses.
        internal virtual float? Hit(Ray ray) { return null; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override float? Hit(Ray ray)
        {
            Vector3 origin = transform.InverseTransformPoint(ray.origin), direction = transform.InverseTransformVector(ray.direction);
            if (!new Bounds(center, size).IntersectRay(new Ray(origin, direction), out float local)) return null;
            return Vector3.Distance(ray.origin, transform.TransformPoint(origin + direction.normalized * local));
        }
    }

    // Kept, not simulated: nothing moves a body (no gravity or forces are applied).
    public class CapsuleCollider : Collider
    {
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
