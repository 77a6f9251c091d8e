// Stand-in for UnityEngine's physics queries (the engine can't be had): Physics.Raycast tests
// the ray against the world bounds of live colliders (box: center and size; mesh: the
// mesh's bounds), scaled by the transform and placed at it, rotation ignored.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public class Collider : Component
    {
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
        protected override Bounds LocalBounds { get { Mesh m = GetComponent<MeshFilter>()?.sharedMesh; return m == null ? new Bounds() : m.bounds; } }
    }

    public static class Physics
    {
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
                    if (c.bounds.IntersectRay(ray, out float d) && d <= maxDistance && d < best)
                    {
                        best = d;
                        hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d) };
                    }
            }
            return hitInfo.collider != null;
        }
    }
}
