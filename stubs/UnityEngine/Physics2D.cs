// Stand-in for Unity's 2D physics queries (Unity engine): BoxCollider2D, RaycastHit2D and
// Physics2D.Raycast / BoxCast / BoxCastAll against the enabled colliders of the active objects,
// filtered by layer mask. No simulation: only the queries. A collider's box is its size and offset
// put through its transform (scale, sign of scale and rotation); a query that starts inside a
// collider hits it at distance 0, as with Unity's default queriesStartInColliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        /// <summary>The collider's outline in world space (a convex polygon).</summary>
        internal abstract Vector2[] WorldCorners();
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = Vector2.one;
        [SerializeField] Vector2 m_Offset = Vector2.zero;

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        public Vector2 offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }

        internal override Vector2[] WorldCorners()
        {
            Vector2 h = m_Size / 2f;
            Transform t = transform;
            return new Vector2[]
            {
                t.TransformPoint(new Vector3(m_Offset.x - h.x, m_Offset.y - h.y, 0f)),
                t.TransformPoint(new Vector3(m_Offset.x + h.x, m_Offset.y - h.y, 0f)),
                t.TransformPoint(new Vector3(m_Offset.x + h.x, m_Offset.y + h.y, 0f)),
                t.TransformPoint(new Vector3(m_Offset.x - h.x, m_Offset.y + h.y, 0f)),
            };
        }
    }

    public struct RaycastHit2D
    {
        Collider2D m_Collider;
        Vector2 m_Point;
        float m_Distance;

        internal RaycastHit2D(Collider2D collider, Vector2 point, float distance)
        {
            m_Collider = collider;
            m_Point = point;
            m_Distance = distance;
        }

        public Collider2D collider => m_Collider;
        public Vector2 point => m_Point;
        public float distance => m_Distance;
        public Transform transform => m_Collider != null ? m_Collider.transform : null;

        /// <summary>True when the query hit something.</summary>
        public static implicit operator bool(RaycastHit2D hit) { return hit.m_Collider != null; }
    }

    public static class Physics2D
    {
        const float Epsilon = 1e-5f;

        /// <summary>The first collider a ray from origin along direction meets within distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = Cast(new[] { origin }, origin, direction, distance, layerMask);
            return hits.Count > 0 ? hits[0] : default(RaycastHit2D);
        }

        /// <summary>The first collider a box (centre origin, turned by angle degrees) meets when moved
        /// along direction up to distance.</summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = Cast(Box(origin, size, angle), origin, direction, distance, layerMask);
            return hits.Count > 0 ? hits[0] : default(RaycastHit2D);
        }

        /// <summary>Every collider the moving box meets, nearest first.</summary>
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            return Cast(Box(origin, size, angle), origin, direction, distance, layerMask).ToArray();
        }

        static Vector2[] Box(Vector2 centre, Vector2 size, float angle)
        {
            Vector2 h = new Vector2(Mathf.Abs(size.x) / 2f, Mathf.Abs(size.y) / 2f);
            float rad = angle * Mathf.Deg2Rad;
            float cos = Mathf.Cos(rad);
            float sin = Mathf.Sin(rad);
            Vector2[] local = { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y) };
            Vector2[] corners = new Vector2[4];
            for (int i = 0; i < 4; i++)
            {
                corners[i] = centre + new Vector2(local[i].x * cos - local[i].y * sin, local[i].x * sin + local[i].y * cos);
            }
            return corners;
        }

        /// <summary>Moves the shape along direction and collects, ordered by distance, each collider it
        /// touches on the way.</summary>
        static List<RaycastHit2D> Cast(Vector2[] shape, Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            float maxDistance = dir == Vector2.zero ? 0f : Mathf.Max(distance, 0f);
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D collider in Colliders(layerMask))
            {
                Vector2[] target = collider.WorldCorners();
                if (!Sweep(shape, target, dir, maxDistance, out float at)) continue;
                Vector2 point = shape.Length == 1 ? origin + dir * at : ContactPoint(Moved(shape, dir * at), target);
                hits.Add(new RaycastHit2D(collider, point, at));
            }
            // OrderBy is stable: colliders at equal distance stay in scene order.
            return hits.OrderBy(h => h.distance).ToList();
        }

        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                {
                    if (c.enabled) yield return c;
                }
            }
        }

        /// <summary>Separating-axis sweep of a convex shape moving along dir against a still convex
        /// shape: the smallest travel in [0, maxDistance] at which they touch.</summary>
        static bool Sweep(Vector2[] moving, Vector2[] still, Vector2 dir, float maxDistance, out float at)
        {
            at = 0f;
            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            List<Vector2> axes = new List<Vector2>();
            AddAxes(moving, axes);
            AddAxes(still, axes);
            if (axes.Count == 0) return false;
            foreach (Vector2 axis in axes)
            {
                Project(moving, axis, out float a0, out float a1);
                Project(still, axis, out float b0, out float b1);
                float speed = Vector2.Dot(dir, axis);
                if (Mathf.Abs(speed) < Epsilon)
                {
                    if (a0 > b1 + Epsilon || a1 < b0 - Epsilon) return false;
                    continue;
                }
                float t1 = (b0 - a1) / speed;
                float t2 = (b1 - a0) / speed;
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            if (enter > exit + Epsilon || exit < -Epsilon || enter > maxDistance + Epsilon) return false;
            at = Mathf.Clamp(enter, 0f, maxDistance);
            return true;
        }

        static void AddAxes(Vector2[] shape, List<Vector2> axes)
        {
            for (int i = 0; i < shape.Length; i++)
            {
                Vector2 edge = shape[(i + 1) % shape.Length] - shape[i];
                if (edge.sqrMagnitude < Epsilon * Epsilon) continue;
                // The edge's own direction is added too, so that a box flattened to a segment is
                // still bounded along it; for a true box it repeats the other edge's normal.
                AddAxis(new Vector2(-edge.y, edge.x).normalized, axes);
                AddAxis(edge.normalized, axes);
            }
        }

        static void AddAxis(Vector2 axis, List<Vector2> axes)
        {
            foreach (Vector2 a in axes)
            {
                if (Mathf.Abs(a.x * axis.y - a.y * axis.x) < Epsilon) return;
            }
            axes.Add(axis);
        }

        static void Project(Vector2[] shape, Vector2 axis, out float min, out float max)
        {
            min = float.PositiveInfinity;
            max = float.NegativeInfinity;
            foreach (Vector2 p in shape)
            {
                float d = Vector2.Dot(p, axis);
                min = Mathf.Min(min, d);
                max = Mathf.Max(max, d);
            }
        }

        static Vector2[] Moved(Vector2[] shape, Vector2 by)
        {
            Vector2[] moved = new Vector2[shape.Length];
            for (int i = 0; i < shape.Length; i++) moved[i] = shape[i] + by;
            return moved;
        }

        /// <summary>The centre of the region the two touching shapes share.</summary>
        static Vector2 ContactPoint(Vector2[] a, Vector2[] b)
        {
            List<Vector2> region = Area(b) != 0f ? Clip(a, b) : Area(a) != 0f ? Clip(b, a) : new List<Vector2>();
            if (region.Count == 0) return Centre(new List<Vector2>(a));
            return Centre(region);
        }

        static Vector2 Centre(List<Vector2> points)
        {
            Vector2 sum = Vector2.zero;
            foreach (Vector2 p in points) sum += p;
            return sum / points.Count;
        }

        static float Area(Vector2[] polygon)
        {
            float area = 0f;
            for (int i = 0; i < polygon.Length; i++)
            {
                Vector2 p = polygon[i];
                Vector2 q = polygon[(i + 1) % polygon.Length];
                area += p.x * q.y - q.x * p.y;
            }
            return Mathf.Abs(area) < Epsilon ? 0f : area / 2f;
        }

        /// <summary>Sutherland-Hodgman: the part of subject inside the convex polygon clip.</summary>
        static List<Vector2> Clip(Vector2[] subject, Vector2[] clip)
        {
            float winding = Mathf.Sign(Area(clip));
            List<Vector2> output = new List<Vector2>(subject);
            for (int i = 0; i < clip.Length && output.Count > 0; i++)
            {
                Vector2 e0 = clip[i];
                Vector2 e1 = clip[(i + 1) % clip.Length];
                if ((e1 - e0).sqrMagnitude < Epsilon * Epsilon) continue;
                List<Vector2> input = output;
                output = new List<Vector2>();
                for (int j = 0; j < input.Count; j++)
                {
                    Vector2 p = input[j];
                    Vector2 q = input[(j + 1) % input.Count];
                    float dp = Side(e0, e1, p) * winding;
                    float dq = Side(e0, e1, q) * winding;
                    bool pIn = dp >= -Epsilon;
                    bool qIn = dq >= -Epsilon;
                    if (pIn) output.Add(p);
                    if (pIn != qIn && Mathf.Abs(dp - dq) > 0f) output.Add(p + (q - p) * (dp / (dp - dq)));
                }
            }
            return output;
        }

        static float Side(Vector2 e0, Vector2 e1, Vector2 p)
        {
            Vector2 edge = e1 - e0;
            Vector2 rel = p - e0;
            return (edge.x * rel.y - edge.y * rel.x) / edge.magnitude;
        }
    }
}
