// Stand-in for Unity's 2D physics, reduced to what the game uses: box triggers. Not Unity: each
// frame the step finds the pairs of enabled colliders on active scene objects whose world boxes
// overlap and whose layers collide, and sends OnTriggerEnter2D / OnTriggerExit2D to every script
// on both objects as pairs begin and end. Boxes are axis-aligned; rotation is ignored.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal virtual Vector2 localSize => Vector2.zero;

        /// <summary>Disabling ends the collider's contacts (exits are sent at the next step); enabling lets the next step find them anew.</summary>
        internal override void OnEnabledChanged() { if (!enabled) Physics2D.EndContacts(this); }

        internal (Vector2 min, Vector2 max) Bounds()
        {
            Vector2 center = transform.TransformPoint(offset);
            Vector3 scale = transform.lossyScale;
            Vector2 half = new Vector2(Mathf.Abs(localSize.x * scale.x), Mathf.Abs(localSize.y * scale.y)) / 2;
            return (center - half, center + half);
        }

        internal static bool Overlap((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b)
            => a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;

        internal bool Live => enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 localSize => size;
    }

    public static class Physics2D
    {
        static readonly bool[,] ignored = new bool[32, 32];
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly List<(Collider2D, Collider2D)> ended = new List<(Collider2D, Collider2D)>();

        /// <summary>The project's layer collision matrix: pairs of layers that do not touch.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        /// <summary>All live colliders whose boxes overlap the box at point (angle ignored).</summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle)
            => Colliders().Where(c => Collider2D.Overlap(c.Bounds(), (point - size / 2, point + size / 2))).ToArray();

        internal static void Reset()
        {
            System.Array.Clear(ignored, 0, ignored.Length);
            contacts.Clear(); ended.Clear();
        }

        internal static void EndContacts(Collider2D collider)
        {
            foreach (var pair in contacts.Where(p => p.Item1 == collider || p.Item2 == collider).ToList())
            {
                contacts.Remove(pair);
                ended.Add(pair);
            }
        }

        static List<Collider2D> Colliders() => Engine.objects.ToList().SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.Live).ToList();

        internal static void Step()
        {
            var live = Colliders();
            var boxes = live.Select(c => c.Bounds()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (live[i].gameObject != live[j].gameObject && !ignored[live[i].gameObject.layer, live[j].gameObject.layer]
                        && Collider2D.Overlap(boxes[i], boxes[j]))
                        now.Add(contacts.Contains((live[j], live[i])) ? (live[j], live[i]) : (live[i], live[j]));
            ended.AddRange(contacts.Where(p => !now.Contains(p)));
            var began = now.Where(p => !contacts.Contains(p)).ToList();
            contacts = now;
            var exits = ended.ToList();
            ended.Clear();
            foreach (var (a, b) in exits) { Send(a, b, "OnTriggerExit2D"); Send(b, a, "OnTriggerExit2D"); }
            foreach (var (a, b) in began) { Send(a, b, "OnTriggerEnter2D"); Send(b, a, "OnTriggerEnter2D"); }
        }

        static void Send(Collider2D to, Collider2D other, string message)
        {
            if (to.destroyed || !to.gameObject.inScene || !to.gameObject.activeInHierarchy) return;
            foreach (var behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (!behaviour.destroyed) Engine.Call(behaviour, message, other);
        }
    }
}
