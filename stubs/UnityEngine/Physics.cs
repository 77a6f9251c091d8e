// Stand-in for UnityEngine's physics queries (the engine can't be had): Physics.Raycast tests
// the ray against the world bounds of live, enabled colliders (box: center and size; mesh: the
// mesh's bounds), scaled by the transform and placed at it, rotation ignored.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        protected virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.one); } }

        public Bounds bounds
        {
            get
            {
                Bounds b = LocalBounds;
                Vector3 s = transform.localScale;
                for (Transform t = transform.parent; t != null; t = t.parent)
                    s = Vector3.Scale(s, t.localScale);
                return new Bounds(transform.TransformPoint(b.center), Vector3.Scale(b.size, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z))));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        protected override Bounds LocalBounds { get { return new Bounds(center, size); } }
    }

    public class MeshCollider : Collider
    {
        Mesh m_mesh;
        public Mesh sharedMesh { get { return m_mesh ?? GetComponent<MeshFilter>()?.sharedMesh; } set { m_mesh = value; } }
        protected override Bounds LocalBounds { get { Mesh m = sharedMesh; return m == null ? new Bounds() : m.bounds; } }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
        }

        /// <summary>The nearest collider that the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (GameObject go in GameObject.s_all)
            {
                if (go.m_destroyed || !go.activeInHierarchy)
                    continue;
                foreach (Collider c in go.GetComponents<Collider>())
                    if (c.enabled && c.bounds.IntersectRay(ray, out float d) && d <= maxDistance && d < best)
                    {
                        best = d;
                        hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d };
                    }
            }
            return hitInfo.collider != null;
        }
    }
}
