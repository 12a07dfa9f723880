// Stand-in for the Unity engine: the drawing, animation, physics and sound components. Nothing is
// drawn, animated or heard: they hold the state the game sets on them.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        /// <summary>The renderer's materials: the one it has.</summary>
        public Material[] materials
        {
            get { return new[] { material }; }
            set { material = value.Length > 0 ? value[0] : null; }
        }
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];
        public float startWidth, endWidth;

        public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public class Material : Object
    {
        readonly System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();

        public Texture mainTexture;
        public Shader shader = new Shader();

        public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }

        public Color GetColor(string propertyName) { return properties.TryGetValue(propertyName, out object v) && v is Color c ? c : Color.clear; }

        public void SetVector(string propertyName, Vector4 vector) { properties[propertyName] = vector; }
    }

    public class Shader : Object { }

    public class Texture : Object { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Animation : Behaviour, System.Collections.IEnumerable
    {
        internal readonly System.Collections.Generic.List<AnimationState> states = new System.Collections.Generic.List<AnimationState>();

        public System.Collections.IEnumerator GetEnumerator() { return states.GetEnumerator(); }

        /// <summary>The state of the clip of that name; null when the model has no such clip (a blank one has none).</summary>
        public AnimationState this[string name]
        {
            get { return states.Find(s => s.name == name); }
        }
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public WrapMode wrapMode;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
    }

    public class ParticleSystem : Component
    {
        public float playbackSpeed = 1f;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public float pitch = 1f;
    }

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

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        /// <summary>The curve's value at that time, straight between the keys (tangents are not reckoned).</summary>
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0)
                return 0f;
            if (time <= keys[0].time)
                return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
                }
            return keys[keys.Length - 1].value;
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public struct LayerMask
    {
        static readonly System.Collections.Generic.List<string> layers = new System.Collections.Generic.List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        /// <summary>The layer's index: Unity's built-in layers, then the project's own numbered from 8 in the order first named.</summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.Contains(layerName))
                layers.Add(layerName);
            return layers.IndexOf(layerName);
        }
    }
}
