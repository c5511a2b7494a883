// Stand-in for the Unity engine's asset types: textures (RenderTexture's temporary pool), materials,
// sprites, text assets, audio clips, asset bundles (a folder under Assets/), Graphics.Blit and
// ScreenCapture, which draw nothing here; and the 2D box colliders.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class RenderTexture : Texture
    {
        internal static readonly HashSet<RenderTexture> temporary = new HashSet<RenderTexture>();
        public RenderTexture(int width, int height) { this.width = width; this.height = height; }

        public static RenderTexture GetTemporary(int width, int height)
        {
            var rt = new RenderTexture(width, height);
            temporary.Add(rt);
            return rt;
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp != null) temporary.Remove(temp);
        }
    }

    public static class Graphics
    {
        /// <summary>Draws nothing: the stand-in has no renderer.</summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
    }

    public static class ScreenCapture
    {
        /// <summary>The stand-in draws nothing, so the texture holds no pixels.</summary>
        public static void CaptureScreenshotIntoRenderTexture(RenderTexture renderTexture) { }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
        public void SetFloat(string name, float value) { }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>A folder under Assets/.</summary>
    public class AssetBundle : Object
    {
        readonly string folder;
        public AssetBundle(string folder) { this.folder = folder; name = Path.GetFileName(folder); }

        public T LoadAsset<T>(string name) where T : Object
        {
            var file = Directory.EnumerateFiles(folder).FirstOrDefault(f => Path.GetFileName(f).ToLowerInvariant() == name.ToLowerInvariant());
            return file == null ? null : (T)(Object)new TextAsset(File.ReadAllText(file));
        }
    }

    public class Collider2D : Behaviour
    {
        /// <summary>The world rectangle (x0, y0, x1, y1), rotation ignored.</summary>
        internal virtual (float, float, float, float) WorldRect() => default;
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = new Vector2(1, 1);
        [SerializeField] private Vector2 m_Offset;
        public Vector2 size { get => m_Size; set => m_Size = value; }
        public Vector2 offset { get => m_Offset; set => m_Offset = value; }

        internal override (float, float, float, float) WorldRect()
        {
            var c = transform.TransformPoint(m_Offset);
            var s = transform.lossyScale;
            float hw = System.Math.Abs(m_Size.x * s.x) / 2, hh = System.Math.Abs(m_Size.y * s.y) / 2;
            return (c.x - hw, c.y - hh, c.x + hw, c.y + hh);
        }
    }
}
