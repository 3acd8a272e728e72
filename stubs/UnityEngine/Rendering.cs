// Stand-in for Unity's renderers and what they draw with: SpriteRenderer, MeshFilter and Mesh,
// TextMesh and ParticleSystem. They hold the values set on them and draw nothing; the host's show
// prints sprites and texts where they stand.
namespace UnityEngine
{
    public class Renderer : Behaviour { }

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
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    /// <summary>Holds whether it plays; it emits nothing.</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }
}
