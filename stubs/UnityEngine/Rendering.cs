// Stand-in for Unity's rendering components. Nothing is drawn: renderers, materials, cameras, text
// meshes and particles keep the state the game gives them (enabled, text, texture, colour, playing),
// which the host's `show` reads back. Cameras map world and screen points for an orthographic view.
namespace UnityEngine
{
    public class Texture : Object { }

    public enum TextureFormat { DXT1 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
    }

    public class Sprite : Object { }

    public class Material
    {
        public Texture mainTexture;
        public Vector2 mainTextureScale = Vector2.one;
        public Vector2 mainTextureOffset;
        /// <summary>
        /// The property name is ignored and mainTexture is always set, whereas Unity sets the
        /// texture property with that name.
        /// </summary>
        public void SetTexture(string name, Texture t) { mainTexture = t; }
        public void SetTextureOffset(string name, Vector2 v) { mainTextureOffset = v; }
        public void SetTextureScale(string name, Vector2 v) { mainTextureScale = v; }
        public Vector2 GetTextureScale(string name) { return mainTextureScale; }
        /// <summary>
        /// The colour is dropped here, whereas Unity stores it on the material under that name.
        /// </summary>
        public void SetColor(string name, Color c) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        Material mat;
        public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Mesh
    {
        public Vector3[] vertices = new Vector3[0];
        public Bounds bounds;
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class GUIText : Behaviour
    {
        public string text = string.Empty;
        public int fontSize;
        public Vector2 pixelOffset;
    }

    public class GUIStyle { }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public float emissionRate;
        public Color startColor;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleEmitter : Component
    {
        public int emitted;
        public void Emit() { emitted++; }
        public void ClearParticles() { emitted = 0; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public Color backgroundColor;

        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.AllComponents(false))
                    if (c is Camera cam && cam.enabled && cam.gameObject.activeInHierarchy && cam.tag == "MainCamera") return cam;
                return null;
            }
        }

        public int pixelWidth { get { return Screen.width; } }

        float HalfHeight { get { return orthographicSize; } }
        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        /// <summary>
        /// Always maps as an orthographic view, whatever the orthographic field holds, unlike
        /// Unity, which uses a perspective projection when it is false.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * HalfHeight, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3(((w.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((w.y - c.y) / HalfHeight + 1) / 2 * Screen.height, w.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
        }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), transform.forward); }
    }
}
