// Stand-in for Unity's renderers and what they draw with: SpriteRenderer, MeshFilter and Mesh,
// Material and Shader, LineRenderer, TextMesh, ParticleSystem and AnimationCurve. They hold the
// values set on them and draw nothing; the host's show prints sprites and texts where they stand.
// A particle system lives for its duration after Play.
namespace UnityEngine
{
    using System.Collections.Generic;

    public class Renderer : Behaviour
    {
        Material _material;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        /// <summary>The renderer's own material, made on first use.</summary>
        public Material material { get { return _material ?? (_material = new Material((Shader)null)); } set { _material = value; } }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    /// <summary>Holds the shader properties set on it.</summary>
    public class Material : Object
    {
        public Shader shader;
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Color color = Color.white;

        public Material(Shader shader) { this.shader = shader; }

        /// <summary>A copy of source's shader and properties.</summary>
        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
        }

        public void SetFloat(string name, float value) { floats[name] = value; }

        public void SetColor(string name, Color value) { colors[name] = value; }
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public Vector2[] uv2 = new Vector2[0];
        public int[] triangles = new int[0];
        public Color[] colors = new Color[0];

        public void RecalculateBounds() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public Color color;
        }

        /// <summary>The system's main settings, set through to the system.</summary>
        public struct MainModule
        {
            internal ParticleSystem system;

            public MinMaxGradient startColor { get { return system.startColor; } set { system.startColor = value; } }
        }

        [SerializeField] float duration = 1f;
        [SerializeField] MinMaxGradient startColor = new MinMaxGradient { color = Color.white };
        float playedAt = float.NegativeInfinity;

        public MainModule main { get { return new MainModule { system = this }; } }

        public void Play() { playedAt = Time.time; }

        public bool IsAlive() { return Time.time < playedAt + duration; }
    }

    /// <summary>A curve through its keys, straight between them and flat beyond the ends.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }

    public struct Keyframe
    {
        public float time, value;
    }
}
