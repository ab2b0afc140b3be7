// Stand-in for Unity's engine (UnityEngine), not rebuilt: 2D physics queries over box colliders.
// Nothing integrates motion: a body moves only when code moves it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public class Collider2D : Behaviour { }

    /// <summary>A box of size around its object's position, in its object's layer.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float rotation;

        /// <summary>
        /// MoveRotation sets the angle at once here. Unity's Rigidbody2D.MoveRotation applies it
        /// during the next physics step instead.
        /// </summary>
        public void MoveRotation(float angle) => rotation = angle;
    }

    public class Collision2D
    {
        public Transform transform;
    }

    public static class Physics2D
    {
        private static IEnumerable<BoxCollider2D> Boxes(int layerMask) =>
            Object.FindObjectsOfType<BoxCollider2D>().Where(b => b.enabled && (layerMask & 1 << b.gameObject.layer) != 0);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            foreach (BoxCollider2D box in Boxes(layerMask))
            {
                // The ray hits where the stretches of it inside the box's x and y ranges overlap.
                float near = 0, far = distance;
                if (Slab(origin.x, direction.x / length, box.transform.position.x, box.size.x, ref near, ref far)
                    && Slab(origin.y, direction.y / length, box.transform.position.y, box.size.y, ref near, ref far))
                {
                    // This gives the first enabled box the ray crosses in search order, where
                    // Unity gives the closest one. The hit also carries no point, normal or
                    // distance.
                    return new RaycastHit2D { collider = box };
                }
            }
            return new RaycastHit2D();
        }

        private static bool Slab(float origin, float direction, float centre, float size, ref float near, ref float far)
        {
            float low = centre - size / 2, high = centre + size / 2;
            if (direction == 0) return origin >= low && origin <= high;
            float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => Boxes(layerMask).FirstOrDefault(box =>
        {
            float dx = Math.Max(Math.Abs(point.x - box.transform.position.x) - box.size.x / 2, 0);
            float dy = Math.Max(Math.Abs(point.y - box.transform.position.y) - box.size.y / 2, 0);
            return dx * dx + dy * dy <= radius * radius;
        });
    }
}
