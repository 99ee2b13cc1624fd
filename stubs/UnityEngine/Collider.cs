// Stand-in for UnityEngine's Collider, BoxCollider, CapsuleCollider and MeshCollider (engine stand-in: world bounds and ray tests, no simulation).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // The collider's box in the object's local space.
        protected virtual Bounds LocalBounds
        {
            get { return new Bounds(Vector3.zero, Vector3.one); }
        }

        // The collider's shape in the object's local space, as boxes: one box unless a mesh has more.
        protected virtual Bounds[] LocalBoxes
        {
            get { return new[] { LocalBounds }; }
        }

        // World-space axis-aligned box around all the local boxes, through the transform's position, rotation and scale.
        public Bounds bounds
        {
            get
            {
                Bounds[] boxes = LocalBoxes;
                Bounds world = WorldBox(boxes[0]);
                for (int i = 1; i < boxes.Length; i++)
                {
                    Bounds b = WorldBox(boxes[i]);
                    world.Encapsulate(b.min);
                    world.Encapsulate(b.max);
                }
                return world;
            }
        }

        // World-space axis-aligned box around one local box.
        Bounds WorldBox(Bounds local)
        {
            Vector3 e = local.extents;
            Bounds world = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                world.Encapsulate(transform.TransformPoint(corner));
            }
            return world;
        }

        // True when this collider can be hit: enabled and on an active object.
        internal bool IsLive
        {
            get { return this != null && enabled && gameObject.activeInHierarchy; }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (!IsLive)
            {
                return false;
            }
            // The nearest box the ray enters; as Unity, a ray that starts inside a box does not hit it.
            float distance = float.PositiveInfinity;
            foreach (Bounds box in LocalBoxes)
            {
                float d;
                if (WorldBox(box).IntersectRay(ray, out d) && d > 0f && d < distance)
                {
                    distance = d;
                }
            }
            if (float.IsPositiveInfinity(distance) || distance > maxDistance)
            {
                return false;
            }
            hitInfo.m_Collider = this;
            hitInfo.m_Distance = distance;
            hitInfo.m_Point = ray.GetPoint(distance);
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        protected override Bounds LocalBounds
        {
            get { return new Bounds(center, size); }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        // 0 = x, 1 = y, 2 = z: the axis the capsule's height runs along.
        public int direction { get; set; } = 1;

        protected override Bounds LocalBounds
        {
            get
            {
                float d = radius * 2f;
                float h = Mathf.Max(height, d);
                Vector3 size = direction == 0 ? new Vector3(h, d, d) : direction == 2 ? new Vector3(d, d, h) : new Vector3(d, h, d);
                return new Bounds(center, size);
            }
        }
    }

    // The mesh is not known: it is the boxes the scene gives it (local space), else the unit cube around the object's origin.
    public class MeshCollider : Collider
    {
        public bool convex { get; set; }

        Bounds[] m_Boxes;

        protected override Bounds[] LocalBoxes
        {
            get { return m_Boxes != null && m_Boxes.Length > 0 ? m_Boxes : base.LocalBoxes; }
        }
    }
}
