// Stand-in for Unity's engine (UnityEngine): camera, screen, meshes, renderers, particles; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Portrait 1080 × 1920.
    /// </summary>
    public static class Screen
    {
        public static int width { get; } = 1080;
        public static int height { get; } = 1920;
    }

    /// <summary>
    /// Always projects orthographically; it looks along its transform's forward (+z unrotated).
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// These are Unity's default clip distances, fixed here because this stub has no
        /// nearClipPlane or farClipPlane; CalculateFrustumPlanes uses them for its near and far
        /// planes.
        /// </summary>
        internal const float Near = 0.3f;
        internal const float Far = 1000f;

        /// <summary>
        /// True by default, unlike Unity, where a new camera is perspective; setting it false does
        /// not change the projection here.
        /// </summary>
        [field: SerializeField] public bool orthographic { get; set; } = true;
        [field: SerializeField] public float orthographicSize { get; set; } = 5f;

        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>
        /// The first live camera tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.Components)
                {
                    if (c is Camera camera && c._live && c.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Pixels from the bottom-left corner; z is the distance in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = orthographicSize;
            float halfWidth = halfHeight * aspect;
            return new Vector3((local.x / halfWidth + 1f) * 0.5f * Screen.width, (local.y / halfHeight + 1f) * 0.5f * Screen.height, local.z);
        }
    }

    public static class GeometryUtility
    {
        /// <summary>
        /// The orthographic box's planes, normals inwards: left, right, bottom, top, near, far.
        /// </summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Transform t = camera.transform;
            Vector3 position = t.position;
            Vector3 right = t.rotation * Vector3.right;
            Vector3 up = t.rotation * Vector3.up;
            Vector3 forward = t.rotation * Vector3.forward;
            float halfHeight = camera.orthographicSize;
            float halfWidth = halfHeight * camera.aspect;
            return new[]
            {
                new Plane(right, position - right * halfWidth),
                new Plane(-right, position + right * halfWidth),
                new Plane(up, position - up * halfHeight),
                new Plane(-up, position + up * halfHeight),
                new Plane(forward, position + forward * Camera.Near),
                new Plane(-forward, position + forward * Camera.Far),
            };
        }

        /// <summary>
        /// True when the box is inside or crosses every plane.
        /// </summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane plane in planes)
            {
                Vector3 n = plane.normal;
                Vector3 e = bounds.extents;
                Vector3 farthest = bounds.center + new Vector3(n.x >= 0f ? e.x : -e.x, n.y >= 0f ? e.y : -e.y, n.z >= 0f ? e.z : -e.z);
                if (plane.GetDistanceToPoint(farthest) < 0f)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];

        /// <summary>
        /// The box around the vertices.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                if (vertices.Length == 0)
                {
                    return new Bounds(Vector3.zero, Vector3.zero);
                }
                Vector3 min = vertices[0];
                Vector3 max = vertices[0];
                foreach (Vector3 v in vertices)
                {
                    min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
                    max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
            uv = new Vector2[0];
        }

        /// <summary>
        /// Does nothing: this stub's meshes have no normals, where Unity computes them from the
        /// triangles.
        /// </summary>
        public void RecalculateNormals()
        {
        }
    }

    public class MeshFilter : Component
    {
        [SerializeField] Mesh _mesh;

        /// <summary>
        /// Made empty on first read.
        /// </summary>
        public Mesh mesh => _mesh ?? (_mesh = new Mesh());
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain property here; Unity's material getter gives this renderer its own copy of the
        /// shared material.
        /// </summary>
        [field: SerializeField] public Material material { get; set; }
        [field: SerializeField] public int sortingOrder { get; set; }

        /// <summary>
        /// The MeshFilter's mesh bounds moved to the transform's position, else an empty box there.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                if (filter == null)
                {
                    return new Bounds(transform.position, Vector3.zero);
                }
                Bounds local = filter.mesh.bounds;
                // Only translates the box: rotation and scale are ignored, unlike Unity, whose
                // world-space bounds include them.
                return new Bounds(local.center + transform.position, local.size);
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        [field: SerializeField] public Sprite sprite { get; set; }
    }

    public class TrailRenderer : Renderer
    {
        [field: SerializeField] public bool emitting { get; set; } = true;
        [field: SerializeField] public Color startColor { get; set; } = Color.white;
        [field: SerializeField] public Color endColor { get; set; } = Color.white;

        /// <summary>
        /// Does nothing, as this stub keeps no trail points; Unity's Clear removes them.
        /// </summary>
        public void Clear()
        {
        }
    }

    public enum ParticleSystemShapeType
    {
        Cone = 4,
        Mesh = 6
    }

    /// <summary>
    /// Plays on becoming active (play on awake) and counts its own time with Time.deltaTime; it is
    /// alive while playing and less than its 5 s duration has passed since Play. Emits nothing.
    /// </summary>
    public class ParticleSystem : Component
    {
        [SerializeField] MinMaxGradient _startColor = Color.white;
        [SerializeField] bool _shapeEnabled = true;
        [SerializeField] ParticleSystemShapeType _shapeType = ParticleSystemShapeType.Cone;
        [SerializeField] Mesh _shapeMesh;
        bool _playing;
        float _time;

        public MainModule main => new MainModule(this);
        public ShapeModule shape => new ShapeModule(this);
        /// <summary>
        /// Turns false 5 s after Play even though a Unity system loops by default; with no
        /// particles, IsAlive rests on this alone, where Unity also counts particles still living
        /// after Stop.
        /// </summary>
        public bool isPlaying => _playing && _time < 5f;

        public bool IsAlive(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Family(withChildren))
            {
                if (ps.isPlaying)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With its children; a system still playing goes on.
        /// </summary>
        public void Play()
        {
            foreach (ParticleSystem ps in Family(true))
            {
                if (!ps.isPlaying)
                {
                    ps._playing = true;
                    ps._time = 0f;
                }
            }
        }

        public void Stop()
        {
            foreach (ParticleSystem ps in Family(true))
            {
                ps._playing = false;
            }
        }

        /// <summary>
        /// Moves the clock on by t (from 0 if restart).
        /// </summary>
        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            // The playing flag is left as it is, unlike Unity, which pauses the system after
            // simulating.
            foreach (ParticleSystem ps in Family(withChildren))
            {
                ps._time = (restart ? 0f : ps._time) + t;
            }
        }

        IEnumerable<ParticleSystem> Family(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        void OnEnable()
        {
            _playing = true;
            _time = 0f;
        }

        void OnDisable()
        {
            _playing = false;
        }

        void Update()
        {
            if (_playing)
            {
                _time += Time.deltaTime;
            }
        }

        public struct MinMaxGradient
        {
            public Color color { get; set; }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient { color = color };
        }

        /// <summary>
        /// Writes through to its particle system.
        /// </summary>
        public struct MainModule
        {
            readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public MinMaxGradient startColor { get => _system._startColor; set => _system._startColor = value; }
        }

        /// <summary>
        /// Writes through to its particle system.
        /// </summary>
        public struct ShapeModule
        {
            readonly ParticleSystem _system;

            internal ShapeModule(ParticleSystem system)
            {
                _system = system;
            }

            public bool enabled { get => _system._shapeEnabled; set => _system._shapeEnabled = value; }
            public ParticleSystemShapeType shapeType { get => _system._shapeType; set => _system._shapeType = value; }
            public Mesh mesh { get => _system._shapeMesh; set => _system._shapeMesh = value; }
        }
    }

    public class GUIStyle
    {
    }
}
