// Stand-in for the Unity engine (UnityEngine): the renderer, camera, physics and animation parts that
// the game touches. There is no renderer here: these keep the values the game sets and reads.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct Plane
    {
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.MaxValue);
        }

        /// <summary>The UI's rays go straight into the screen: the nearest active, enabled box collider with an area
        /// whose front face lies ahead of the ray's origin, within the distance, is hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            foreach (GameObject go in PlayerLoop.AllSceneObjects())
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null || !box.enabled || !go.activeInHierarchy)
                {
                    continue;
                }
                Vector3 center = go.transform.TransformPoint(box.center);
                Vector3 half = Vector3.Scale(box.size, go.transform.lossyScale) * 0.5f;
                float ahead = center.z - System.Math.Abs(half.z) - ray.origin.z;
                if (half.x != 0f && half.y != 0f && System.Math.Abs(ray.origin.x - center.x) <= System.Math.Abs(half.x)
                    && System.Math.Abs(ray.origin.y - center.y) <= System.Math.Abs(half.y) && ahead > 0f && ahead <= distance)
                {
                    distance = ahead;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class GeometryUtility
    {
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            return new Plane[6];
        }

        /// <summary>Without a renderer every bounds counts as seen.</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            return true;
        }
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(Material source)
        {
            if (source != null)
            {
                renderQueue = source.renderQueue;
                mainTexture = source.mainTexture;
                foreach (KeyValuePair<string, Color> pair in source.colors)
                {
                    colors[pair.Key] = pair.Value;
                }
            }
        }

        public int renderQueue { get; set; }

        public Texture mainTexture { get; set; }

        public Color GetColor(string propertyName)
        {
            Color color;
            return colors.TryGetValue(propertyName, out color) ? color : Color.white;
        }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }
    }

    public class Renderer : Component
    {
        Material ownMaterial;

        public bool enabled { get; set; } = true;

        public Material material
        {
            get { return ownMaterial ?? (ownMaterial = new Material(null)); }
            set { ownMaterial = value; }
        }

        public Material sharedMaterial
        {
            get { return material; }
            set { material = value; }
        }

        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Bounds localBounds { get; set; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }

        public int[] triangles { get; set; }

        public Vector2[] uv { get; set; }

        public Vector2[] uv2 { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class BoxCollider : Collider
    {
        // Unity serializes a box's centre and size: a copy keeps them.
        [field: SerializeField]
        public Vector3 center { get; set; }

        [field: SerializeField]
        public Vector3 size { get; set; }
    }

    public class Camera : Behaviour
    {
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(position), Vector3.forward);
        }

        /// <summary>The UI camera maps the 960 x 640 screen onto world units of one pixel, centred.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x + Screen.width / 2f, position.y + Screen.height / 2f, position.z);
        }
    }

    public class ParticleSystem : Component
    {
        public void Clear()
        {
        }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
    }

    public class AnimationState
    {
        public float time;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    /// <summary>Legacy animation: clips that the model does not hold have a length of zero.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>A serialized setting: a copy keeps it.</summary>
        public WrapMode wrapMode;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                {
                    states[name] = state = new AnimationState();
                }
                return state;
            }
        }

        public AnimationClip GetClip(string name)
        {
            return new AnimationClip { name = name };
        }
    }
}
