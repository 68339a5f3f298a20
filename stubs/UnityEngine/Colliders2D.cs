// Stand-in for the Unity engine's colliders (UnityEngine): Collider, Collider2D, BoxCollider2D, CircleCollider2D,
// EdgeCollider2D, PolygonCollider2D. They keep their shapes; bounds and OverlapPoint are worked out from the shape
// placed by the transform (position, rotation, and the product of the localScales up the parent chain).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Collider is empty here; Unity's Collider also has enabled, bounds, isTrigger,
    /// attachedRigidbody and raycast members.
    /// </summary>
    public class Collider : Component
    {
    }

    /// <summary>
    /// Unlike Unity's Collider2D, this has no isTrigger, attachedRigidbody, contact or cast
    /// members, and bounds come only from the stored shape and the transform.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public PhysicsMaterial2D sharedMaterial { get; set; }
        public Vector2 offset { get; set; }

        public Bounds bounds
        {
            get
            {
                Vector2[] shape = WorldShape();
                if (shape.Length == 0)
                {
                    return new Bounds(transform.position, Vector3.zero);
                }
                Vector2 min = shape[0];
                Vector2 max = shape[0];
                foreach (Vector2 p in shape)
                {
                    min = new Vector2(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
                    max = new Vector2(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
                }
                Vector3 center = new Vector3((min.x + max.x) * 0.5f, (min.y + max.y) * 0.5f, transform.position.z);
                return new Bounds(center, new Vector3(max.x - min.x, max.y - min.y, 0f));
            }
        }

        // Inside the area of an enabled collider. Edges have no area.
        public bool OverlapPoint(Vector2 point)
        {
            // Only enabled is checked here, so a collider on an inactive GameObject still reports
            // overlaps; Unity leaves such colliders out of physics queries.
            return enabled && Contains(point);
        }

        // The shape's outline in world space (a circle gives the corners of its bounding square).
        protected virtual Vector2[] WorldShape()
        {
            return new Vector2[0];
        }

        protected virtual bool Contains(Vector2 point)
        {
            return false;
        }

        protected Vector2 ToWorld(Vector2 local)
        {
            Vector3 scale = LossyScale();
            Vector3 scaled = new Vector3((local.x + offset.x) * scale.x, (local.y + offset.y) * scale.y, 0f);
            return transform.position + transform.rotation * scaled;
        }

        protected Vector3 LossyScale()
        {
            Vector3 scale = Vector3.one;
            for (Transform t = transform; t != null; t = t.parent)
            {
                Vector3 s = t.localScale;
                scale = new Vector3(scale.x * s.x, scale.y * s.y, scale.z * s.z);
            }
            return scale;
        }

        protected Vector2[] ToWorld(Vector2[] local)
        {
            Vector2[] world = new Vector2[local == null ? 0 : local.Length];
            for (int i = 0; i < world.Length; i++)
            {
                world[i] = ToWorld(local[i]);
            }
            return world;
        }

        // Even-odd crossing test against a closed outline.
        protected static bool InsidePolygon(Vector2[] poly, Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
            {
                Vector2 a = poly[i];
                Vector2 b = poly[j];
                if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x)
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        protected override Vector2[] WorldShape()
        {
            float hx = size.x * 0.5f;
            float hy = size.y * 0.5f;
            return ToWorld(new[] { new Vector2(-hx, -hy), new Vector2(hx, -hy), new Vector2(hx, hy), new Vector2(-hx, hy) });
        }

        protected override bool Contains(Vector2 point)
        {
            return InsidePolygon(WorldShape(), point);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        // Scaled by the larger of the x and y scales, as Unity does.
        private float WorldRadius()
        {
            Vector3 s = LossyScale();
            return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        }

        protected override Vector2[] WorldShape()
        {
            Vector2 c = ToWorld(Vector2.zero);
            float r = WorldRadius();
            return new[] { new Vector2(c.x - r, c.y - r), new Vector2(c.x + r, c.y + r) };
        }

        protected override bool Contains(Vector2 point)
        {
            float r = WorldRadius();
            return Vector2.Distance(ToWorld(Vector2.zero), point) <= r;
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        protected override Vector2[] WorldShape()
        {
            return ToWorld(points);
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        protected override Vector2[] WorldShape()
        {
            return ToWorld(points);
        }

        protected override bool Contains(Vector2 point)
        {
            return InsidePolygon(WorldShape(), point);
        }
    }
}
