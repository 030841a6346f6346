// Stand-in for UnityEngine rendering, audio, animation and IMGUI: textures (real PNG encoding), sprites, cameras, renderers, Animator, AudioSource, GUI.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
	public enum TextAnchor { UpperLeft, MiddleCenter, MiddleRight }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color32[] pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		/// <summary>
		/// textureFormat and mipChain are ignored and pixels are always kept as Color32, unlike
		/// Unity, where they choose the storage format and the mip levels.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { Resize(width, height); }
		public bool Resize(int w, int h) { width = w; height = h; pixels = new Color32[w * h]; return true; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
		// Nothing is drawn, so the screen reads back as opaque black.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
		}
		/// <summary>
		/// Only the PNG signature and IHDR header are checked and used to size the texture; pixels
		/// are not decoded and stay zeroed, and other data returns false, whereas Unity decodes PNG
		/// and JPG pixel data.
		/// </summary>
		public bool LoadImage(byte[] data, bool markNonReadable = false)
		{
			byte[] sig = { 137, 80, 78, 71, 13, 10, 26, 10 };
			if (data == null || data.Length < 24 || data[12] != 'I' || data[13] != 'H' || data[14] != 'D' || data[15] != 'R') return false;
			for (int i = 0; i < 8; i++) if (data[i] != sig[i]) return false;
			Resize(BE(data, 16), BE(data, 20));
			return true;
		}
		static int BE(byte[] d, int o) => d[o] << 24 | d[o + 1] << 16 | d[o + 2] << 8 | d[o + 3];
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < width; x++) { Color32 p = pixels[y * width + x]; z.WriteByte(p.r); z.WriteByte(p.g); z.WriteByte(p.b); z.WriteByte(p.a); }
				}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var ihdr = new byte[13];
			PutBE(ihdr, 0, width); PutBE(ihdr, 4, height);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", raw.ToArray()); Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void PutBE(byte[] d, int o, int v) { d[o] = (byte)(v >> 24); d[o + 1] = (byte)(v >> 16); d[o + 2] = (byte)(v >> 8); d[o + 3] = (byte)v; }
		static uint[] crcTable;
		static void Chunk(Stream s, string type, byte[] data)
		{
			if (crcTable == null)
			{
				crcTable = new uint[256];
				for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; crcTable[n] = c; }
			}
			var buf = new byte[8 + data.Length];
			PutBE(buf, 0, data.Length);
			for (int i = 0; i < 4; i++) buf[4 + i] = (byte)type[i];
			data.CopyTo(buf, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < buf.Length; i++) crc = crcTable[(crc ^ buf[i]) & 0xFF] ^ (crc >> 8);
			var tail = new byte[4];
			PutBE(tail, 0, (int)(crc ^ 0xFFFFFFFF));
			s.Write(buf); s.Write(tail);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
			=> new Sprite { texture = texture };
	}

	public class Shader : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material(Shader shader) { }
		T Get<T>(string k, T d) => props.TryGetValue(k, out object v) ? (T)v : d;
		public void SetTextureOffset(string name, Vector2 value) => props[name + "_Offset"] = value;
		public Vector2 GetTextureOffset(string name) => Get(name + "_Offset", Vector2.zero);
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}
	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public RenderTexture targetTexture { get; set; }
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}
		public void Render() { }
		/// <summary>
		/// Assumes an orthographic camera and ignores its rotation, while Unity applies the full
		/// view and projection, perspective included.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		T Get<T>(string n) => parameters.TryGetValue(n, out object v) && v is T t ? t : default;
		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => Get<bool>(name);
	}

	public class Animation : Behaviour { }

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Plays no sound in this stub, unlike Unity, which plays the clip.
		/// </summary>
		public void Play() { }
	}
	public class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
	}

	public class GUIStyleState { public Color textColor = Color.black; }
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public TextAnchor alignment;
	}
	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { }
	}

	// Legacy components only named by cached-component helpers.
	public class Collider : Component { }
	public class Rigidbody : Component { }
	public class ConstantForce : Behaviour { }
	public class GUIText : Behaviour { }
	public class GUITexture : Behaviour { }
	public class HingeJoint : Component { }
	public class Light : Behaviour { }
	public class NetworkView : Behaviour { }
	public class ParticleEmitter : Component { }
	public class ParticleSystem : Component { }
}
