// Stand-in for Unity's 2D physics: box and circle colliders with simple overlap tests (boxes are
// taken as axis-aligned), a layer collision matrix, point and circle queries, and a contact check
// run by the player loop every frame that sends OnCollisionEnter2D to both objects of each pair
// that starts touching, where at least one of them carries a Rigidbody2D.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public Vector3 size { get { return extents * 2f; } }
    }

    /// <summary>
    /// This class is empty here, so no body is ever moved by gravity, velocity or forces, as Unity
    /// would move it. It only marks which colliders take part in the contact check.
    /// </summary>
    public class Rigidbody2D : Component { }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        internal Vector2 worldCenter { get { return transform.TransformPoint(offset); } }

        internal abstract Vector2 halfSize { get; }

        internal abstract bool IsCircle { get; }

        public Bounds bounds { get { return new Bounds(worldCenter, halfSize * 2f); } }

        public bool OverlapPoint(Vector2 p)
        {
            Vector2 d = p - worldCenter, h = halfSize;
            if (IsCircle) return d.sqrMagnitude <= h.x * h.x;
            return Mathf.Abs(d.x) <= h.x && Mathf.Abs(d.y) <= h.y;
        }

        /// <summary>The point of this shape nearest to p.</summary>
        internal Vector2 ClosestPoint(Vector2 p)
        {
            Vector2 c = worldCenter, h = halfSize, d = p - c;
            if (IsCircle) return d.sqrMagnitude <= h.x * h.x ? p : c + d.normalized * h.x;
            return new Vector2(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y));
        }

        internal bool OverlapCircle(Vector2 center, float radius)
        {
            return (ClosestPoint(center) - center).sqrMagnitude <= radius * radius;
        }

        internal bool Overlap(Collider2D other)
        {
            if (other.IsCircle) return OverlapCircle(other.worldCenter, other.halfSize.x);
            if (IsCircle) return other.OverlapCircle(worldCenter, halfSize.x);
            Vector2 d = other.worldCenter - worldCenter, s = halfSize + other.halfSize;
            return Mathf.Abs(d.x) <= s.x && Mathf.Abs(d.y) <= s.y;
        }

        internal bool live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 halfSize
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)) * 0.5f; }
        }

        internal override bool IsCircle { get { return false; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 halfSize
        {
            get { Vector3 s = transform.lossyScale; float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); return new Vector2(r, r); }
        }

        internal override bool IsCircle { get { return true; } }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public ContactPoint2D[] contacts;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        public const int AllLayers = -1;
        static readonly HashSet<int> ignored = new HashSet<int>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static bool hooked;

        static Physics2D() { Runtime.OnReset(() => { ignored.Clear(); touching.Clear(); hooked = false; }); }

        static int Key(int a, int b) { return a < b ? a * 32 + b : b * 32 + a; }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) ignored.Add(Key(layer1, layer2));
            else ignored.Remove(Key(layer1, layer2));
            Hook();
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored.Contains(Key(layer1, layer2)); }

        static IEnumerable<Collider2D> All(int layerMask)
        {
            Hook();
            return Runtime.AllGameObjects().Where(g => (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.live);
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = AllLayers)
        {
            return All(layerMask).FirstOrDefault(c => c.OverlapPoint(point));
        }

        /// <summary>Only the zero-direction cast the scripts use: every collider the circle touches.</summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = Mathf.Infinity, int layerMask = AllLayers)
        {
            // Direction and distance are not read. Unity sweeps the circle along direction up to
            // distance and reports the hits in order along that path.
            return All(layerMask).Where(c => c.OverlapCircle(origin, radius))
                .Select(c => new RaycastHit2D { collider = c, point = c.ClosestPoint(origin) }).ToArray();
        }

        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance = Mathf.Infinity, int layerMask = AllLayers)
        {
            RaycastHit2D[] hits = CircleCastAll(origin, radius, direction, distance, layerMask);
            int n = Mathf.Min(hits.Length, results.Length);
            System.Array.Copy(hits, results, n);
            return n;
        }

        static void Hook()
        {
            if (hooked) return;
            hooked = true;
            Runtime.physicsTick += Contacts;
        }

        /// <summary>Sends OnCollisionEnter2D to the pairs that began to touch this frame.</summary>
        static void Contacts()
        {
            List<Collider2D> live = All(AllLayers).Where(c => !c.isTrigger).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    if (a.attachedRigidbody == b.attachedRigidbody || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    if (!a.Overlap(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Vector2 point = a.ClosestPoint(b.worldCenter);
                    Send(a, b, point);
                    Send(b, a, point);
                }
            // Only pairs that start to touch get a message. Unlike Unity, no OnCollisionStay2D,
            // OnCollisionExit2D or trigger messages are sent, and triggers are left out of the
            // pairs entirely.
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send(Collider2D self, Collider2D other, Vector2 point)
        {
            if (!self.live || !other.live) return;
            Collision2D c = new Collision2D { collider = other, contacts = new[] { new ContactPoint2D { point = point } } };
            Runtime.Send(self.gameObject, "OnCollisionEnter2D", c);
        }
    }
}
