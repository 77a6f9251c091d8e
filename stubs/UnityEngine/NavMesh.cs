// Stand-in for UnityEngine.AI's NavMesh (the engine can't be had; nothing is baked): the walkable
// area is the union of the boxes a scene or test puts in NavMesh.walkable. A point is on the mesh
// inside a box; a straight move is clear while every point along it (sampled every 0.05) is on
// it; paths are the shortest runs through the boxes' corners and the corners of their overlaps.
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
        public float distance { get; internal set; }
        public bool hit { get; internal set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        const float Step = 0.05f, Inset = 0.01f;

        /// <summary>Stand-in only: the walkable area, as boxes.</summary>
        public static readonly List<Bounds> walkable = new List<Bounds>();

        static bool OnMesh(Vector3 p)
        {
            foreach (Bounds b in walkable)
                if (b.Contains(p))
                    return true;
            return false;
        }

        /// <summary>The nearest walkable point within maxDistance.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            foreach (Bounds b in walkable)
            {
                Vector3 p = Vector3.Max(b.min, Vector3.Min(b.max, sourcePosition));
                float d = Vector3.Distance(p, sourcePosition);
                if (d <= maxDistance && (!hit.hit || d < hit.distance))
                    hit = new NavMeshHit { position = p, distance = d, hit = true };
            }
            return hit.hit;
        }

        /// <summary>True when the straight move is blocked; hit is then the last walkable point on it.</summary>
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            Vector3 delta = targetPosition - sourcePosition, last = sourcePosition;
            int n = (int)Math.Ceiling(delta.magnitude / Step);
            for (int i = 0; i <= n; i++)
            {
                Vector3 p = n == 0 ? targetPosition : sourcePosition + delta * ((float)i / n);
                if (!OnMesh(p))
                {
                    hit = new NavMeshHit { position = last, distance = Vector3.Distance(sourcePosition, last), hit = true };
                    return true;
                }
                last = p;
            }
            hit = new NavMeshHit { position = targetPosition, distance = delta.magnitude };
            return false;
        }

        /// <summary>
        /// False (PathInvalid) when either end is off the mesh; otherwise the shortest path (Dijkstra),
        /// or PathPartial to the reachable corner nearest the target.
        /// </summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.ClearCorners();
            path.status = NavMeshPathStatus.PathInvalid;
            if (!OnMesh(sourcePosition) || !OnMesh(targetPosition))
                return false;
            List<Vector3> nodes = new List<Vector3> { sourcePosition, targetPosition };
            for (int i = 0; i < walkable.Count; i++)
            {
                Corners(walkable[i].min, walkable[i].max, nodes);
                for (int j = i + 1; j < walkable.Count; j++)
                    Corners(Vector3.Max(walkable[i].min, walkable[j].min), Vector3.Min(walkable[i].max, walkable[j].max), nodes);
            }
            int count = nodes.Count;
            float[] dist = new float[count];
            int[] prev = new int[count];
            bool[] done = new bool[count];
            for (int i = 0; i < count; i++)
            {
                dist[i] = float.PositiveInfinity;
                prev[i] = -1;
            }
            dist[0] = 0;
            for (int u = 0; u >= 0;)
            {
                done[u] = true;
                for (int v = 0; v < count; v++)
                {
                    float d = dist[u] + Vector3.Distance(nodes[u], nodes[v]);
                    if (!done[v] && d < dist[v] && !Raycast(nodes[u], nodes[v], out NavMeshHit hit, areaMask))
                    {
                        dist[v] = d;
                        prev[v] = u;
                    }
                }
                u = -1;
                for (int i = 0; i < count; i++)
                    if (!done[i] && dist[i] < float.PositiveInfinity && (u < 0 || dist[i] < dist[u]))
                        u = i;
            }
            int end = 1;
            for (int i = 0; !done[1] && i < count; i++)
                if (done[i] && (end == 1 || Vector3.Distance(nodes[i], targetPosition) < Vector3.Distance(nodes[end], targetPosition)))
                    end = i;
            List<Vector3> corners = new List<Vector3>();
            for (int i = end; i >= 0; i = prev[i])
                corners.Insert(0, nodes[i]);
            path.corners = corners.ToArray();
            path.status = end == 1 ? NavMeshPathStatus.PathComplete : NavMeshPathStatus.PathPartial;
            return true;
        }

        /// <summary>The four corners of a box (if not empty), moved a little inside it, at its middle height.</summary>
        static void Corners(Vector3 min, Vector3 max, List<Vector3> nodes)
        {
            if (max.x < min.x || max.y < min.y || max.z < min.z)
                return;
            float dx = Mathf.Min(Inset, (max.x - min.x) / 2), dz = Mathf.Min(Inset, (max.z - min.z) / 2), y = (min.y + max.y) / 2;
            nodes.Add(new Vector3(min.x + dx, y, min.z + dz));
            nodes.Add(new Vector3(min.x + dx, y, max.z - dz));
            nodes.Add(new Vector3(max.x - dx, y, min.z + dz));
            nodes.Add(new Vector3(max.x - dx, y, max.z - dz));
        }
    }
}
