// Stand-in for Unity's engine (UnityEngine): 2D colliders, trigger contacts and layer masks.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only overlap: the world shape sits at the transform's world position; circles and boxes ignore
    /// rotation and scale.
    /// </summary>
    public class Collider2D : Behaviour
    {
        [field: SerializeField] public bool isTrigger { get; set; }

        internal virtual Shape2D Shape => new Shape2D { center = transform.position, points = new Vector2[0], kind = Shape2D.Edge };
    }

    public class CircleCollider2D : Collider2D
    {
        [field: SerializeField] public float radius { get; set; } = 0.5f;

        internal override Shape2D Shape => new Shape2D { kind = Shape2D.Circle, center = transform.position, radius = radius };
    }

    public class BoxCollider2D : Collider2D
    {
        [field: SerializeField] public Vector2 size { get; set; } = Vector2.one;

        internal override Shape2D Shape => new Shape2D { kind = Shape2D.Box, center = transform.position, half = size * 0.5f };
    }

    public class EdgeCollider2D : Collider2D
    {
        [field: SerializeField] public Vector2[] points { get; set; } = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        /// <summary>
        /// The points are local: they turn with the transform's world rotation.
        /// </summary>
        internal override Shape2D Shape
        {
            get
            {
                Vector2[] world = new Vector2[points.Length];
                Vector3 position = transform.position;
                Quaternion rotation = transform.rotation;
                for (int i = 0; i < world.Length; i++)
                {
                    world[i] = position + rotation * (Vector3)points[i];
                }
                return new Shape2D { kind = Shape2D.Edge, points = world };
            }
        }
    }

    /// <summary>
    /// Rigidbody2D here only marks which colliders move, for contact pairing; it has no velocity,
    /// mass or gravity and moves nothing, unlike Unity's.
    /// </summary>
    public class Rigidbody2D : Component
    {
    }

    internal struct Shape2D
    {
        public const int Circle = 0;
        public const int Box = 1;
        public const int Edge = 2;

        public int kind;
        public Vector2 center;
        public float radius;
        public Vector2 half;
        public Vector2[] points;

        /// <summary>
        /// Touching counts. Only a circle is tested against another shape: only the balls' circles
        /// carry a body, and OverlapCircleAll tests a circle.
        /// </summary>
        public static bool Overlap(Shape2D a, Shape2D b)
        {
            if (a.kind > b.kind)
            {
                return Overlap(b, a);
            }
            if (a.kind == Circle && b.kind == Circle)
            {
                float r = a.radius + b.radius;
                return (a.center - b.center).sqrMagnitude <= r * r;
            }
            if (a.kind == Circle && b.kind == Box)
            {
                Vector2 nearest = new Vector2(
                    Mathf.Clamp(a.center.x, b.center.x - b.half.x, b.center.x + b.half.x),
                    Mathf.Clamp(a.center.y, b.center.y - b.half.y, b.center.y + b.half.y));
                return (a.center - nearest).sqrMagnitude <= a.radius * a.radius;
            }
            if (a.kind != Circle || b.kind != Edge)
            {
                // Box against box, box against edge and edge against edge never overlap here,
                // whereas in Unity such pairs can touch and send trigger or collision messages.
                return false;
            }
            int last = b.points.Length - 1;
            for (int i = 0; i < b.points.Length; i++)
            {
                if (SegmentDistanceSqr(a.center, b.points[i], b.points[Mathf.Min(i + 1, last)]) <= a.radius * a.radius)
                {
                    return true;
                }
            }
            return false;
        }

        static float SegmentDistanceSqr(Vector2 c, Vector2 p, Vector2 q)
        {
            Vector2 d = q - p;
            float length = d.sqrMagnitude;
            float t = length > 0f ? Mathf.Clamp01(((c.x - p.x) * d.x + (c.y - p.y) * d.y) / length) : 0f;
            return (c - (p + d * t)).sqrMagnitude;
        }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> s_contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Live colliders on objects whose layer is in layerMask that overlap the circle.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            Shape2D circle = new Shape2D { kind = Shape2D.Circle, center = point, radius = radius };
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Shape2D.Overlap(circle, c.Shape))
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        static List<Collider2D> LiveColliders()
        {
            List<Collider2D> live = new List<Collider2D>();
            foreach (Component c in Engine.Components)
            {
                if (c is Collider2D collider && c._live)
                {
                    live.Add(collider);
                }
            }
            return live;
        }

        static Rigidbody2D Body(Collider2D c)
        {
            for (Transform t = c.transform; t != null; t = t._parent)
            {
                Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    return body;
                }
            }
            return null;
        }

        /// <summary>
        /// Each pair with a Rigidbody2D (on the object or an ancestor) on at least one side, not both
        /// on the same one, that overlaps now but did not last frame sends OnTriggerEnter2D(other) to
        /// both objects' behaviours.
        /// </summary>
        internal static void Simulate()
        {
            List<Collider2D> colliders = LiveColliders();
            Shape2D[] shapes = new Shape2D[colliders.Count];
            Rigidbody2D[] bodies = new Rigidbody2D[colliders.Count];
            for (int i = 0; i < colliders.Count; i++)
            {
                shapes[i] = colliders[i].Shape;
                bodies[i] = Body(colliders[i]);
            }
            HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    bool moving = bodies[i] != null || bodies[j] != null;
                    // isTrigger is never consulted, so two solid colliders also get
                    // OnTriggerEnter2D, whereas Unity sends trigger messages only when at least
                    // one side is a trigger and OnCollisionEnter2D otherwise; OnTriggerStay2D and
                    // OnTriggerExit2D are never sent here.
                    if (moving && bodies[i] != bodies[j] && Shape2D.Overlap(shapes[i], shapes[j]))
                    {
                        (Collider2D, Collider2D) pair = (colliders[i], colliders[j]);
                        contacts.Add(pair);
                        if (!s_contacts.Contains(pair))
                        {
                            entered.Add(pair);
                        }
                    }
                }
            }
            s_contacts = contacts;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                Enter(a, b);
                Enter(b, a);
            }
        }

        static void Enter(Collider2D self, Collider2D other)
        {
            foreach (Component c in self.gameObject._components.ToArray())
            {
                if (c is MonoBehaviour && self.gameObject.activeInHierarchy)
                {
                    Engine.Send(c, "OnTriggerEnter2D", other);
                }
            }
        }

        internal static void Reset()
        {
            s_contacts.Clear();
        }
    }

    /// <summary>
    /// Unity's built-in layer names; any other name is given the next free user layer (8 up) the
    /// first time it is asked for, and keeps it.
    /// </summary>
    public struct LayerMask
    {
        static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        static readonly List<string> s_user = new List<string>();

        /// <summary>
        /// Unity returns -1 for any name not set up in the project's layer settings instead of
        /// handing out a new layer on demand.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            int builtIn = System.Array.IndexOf(s_names, layerName);
            if (builtIn >= 0)
            {
                return builtIn;
            }
            if (!s_user.Contains(layerName))
            {
                if (s_user.Count == 24)
                {
                    return -1;
                }
                s_user.Add(layerName);
            }
            return 8 + s_user.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
