// Stand-in for UnityEngine rendering, audio, animation and IMGUI: textures (real PNG encoding), sprites, cameras, renderers, Animator, AudioSource, GUI.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, ETC_RGB4 = 34 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum HorizontalWrapMode { Wrap, Overflow }
	public enum VerticalWrapMode { Truncate, Overflow }
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture
	{
		Color32[] pixels;
		public TextureFormat format { get; private set; }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { format = textureFormat; Resize(width, height); }
		public bool Resize(int w, int h) { width = w; height = h; pixels = new Color32[w * h]; return true; }
		public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color[] GetPixels() => Array.ConvertAll(pixels, p => (Color)p);
		public void SetPixels(Color[] colors) { for (int i = 0; i < pixels.Length && i < colors.Length; i++) pixels[i] = colors[i]; }
		public Color32[] GetPixels32() => (Color32[])pixels.Clone();
		public void SetPixels32(Color32[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
		// Nothing is drawn, so the screen reads back as opaque black.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
		}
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
		public byte[] EncodeToJPG(int quality = 75) => EncodeToPNG();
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
		public int depth;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
		public bool Create() => true;
		public void Release() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect => rect;
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100;
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
			=> new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; foreach (var kv in source.props) props[kv.Key] = kv.Value; name = source.name; }
		T Get<T>(string k, T d) => props.TryGetValue(k, out object v) ? (T)v : d;
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
		public Vector2 mainTextureScale { get => Get("_MainTex_ST", Vector2.one); set => props["_MainTex_ST"] = value; }
		public void SetColor(string name, Color value) => props[name] = value;
		public Color GetColor(string name) => Get(name, Color.white);
		public void SetFloat(string name, float value) => props[name] = value;
		public float GetFloat(string name) => Get(name, 0f);
		public void SetInt(string name, int value) => props[name] = value;
		public void SetTexture(string name, Texture value) => props[name] = value;
		public Texture GetTexture(string name) => Get<Texture>(name, null);
		public void SetTextureOffset(string name, Vector2 value) => props[name + "_Offset"] = value;
		public Vector2 GetTextureOffset(string name) => Get(name + "_Offset", Vector2.zero);
	}

	public class Renderer : Component
	{
		Material shared, instance;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get => shared; set { shared = value; instance = null; } }
		public Material material
		{
			get { if (instance == null && shared != null) { instance = new Material(shared); shared = instance; } return shared; }
			set { sharedMaterial = value; }
		}
		public Material[] materials { get => material == null ? new Material[0] : new[] { material }; set => material = value.Length > 0 ? value[0] : null; }
		public Material[] sharedMaterials { get => shared == null ? new Material[0] : new[] { shared }; set => sharedMaterial = value.Length > 0 ? value[0] : null; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		public Bounds bounds => new Bounds(transform.position, Vector3.one);
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
		public Vector2 size { get; set; } = Vector2.one;
	}
	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public int fontSize { get; set; }
		public float characterSize { get; set; } = 1;
		public TextAnchor anchor { get; set; }
		public Font font { get; set; }
	}
	public class Font : Object { }

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public RenderTexture targetTexture { get; set; }
		public Rect rect = new Rect(0, 0, 1, 1);
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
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
		public static Camera current => main;
		public void Render() { }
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
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
		public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
	}

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
		public int sortingOrder;
		public bool overrideSorting, pixelPerfect;
		public float planeDistance = 100, scaleFactor = 1;
		public string sortingLayerName = "Default";
		public static void ForceUpdateCanvases() { }
	}
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
	}

	public class RuntimeAnimatorController : Object { }
	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime, length, speed;
		public bool IsName(string name) => state == name || (state != null && state.EndsWith("." + name));
		public int shortNameHash => state?.GetHashCode() ?? 0;
	}
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state;
		public float speed = 1;
		public RuntimeAnimatorController runtimeAnimatorController;
		public bool applyRootMotion;
		T Get<T>(string n) => parameters.TryGetValue(n, out object v) && v is T t ? t : default;
		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => Get<bool>(name);
		public void SetInteger(string name, int value) => parameters[name] = value;
		public int GetInteger(string name) => Get<int>(name);
		public void SetFloat(string name, float value) => parameters[name] = value;
		public float GetFloat(string name) => Get<float>(name);
		public void SetTrigger(string name) => parameters[name] = true;
		public void ResetTrigger(string name) => parameters.Remove(name);
		public void Play(string stateName, int layer = -1, float normalizedTime = 0) => state = stateName;
		public void CrossFade(string stateName, float transitionDuration, int layer = -1) => state = stateName;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state, length = 1, speed = speed };
		public void Rebind() { parameters.Clear(); state = null; }
	}

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
	}
	public class AnimationState
	{
		public string name;
		public float speed = 1, time, normalizedTime, length = 1, weight = 1;
		public bool enabled;
		public WrapMode wrapMode;
	}
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public bool isPlaying => playing != null;
		public AnimationState this[string name] { get { if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name }; return s; } }
		public bool Play() => Play(clip != null ? clip.name : "");
		public bool Play(string animation) { playing = animation; return true; }
		public void CrossFade(string animation, float fadeLength = 0.3f) => Play(animation);
		public bool IsPlaying(string name) => playing == name;
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public void Sample() { }
	}

	public class AudioClip : Object
	{
		public float length = 1;
		public int frequency = 44100, channels = 2;
		public int samples => (int)(length * frequency);
	}
	public class AudioSource : Behaviour
	{
		double startTime = double.NaN;
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool mute, loop, playOnAwake = true;
		public float time => isPlaying ? (float)(Time.ut - startTime) : 0;
		public bool isPlaying => !double.IsNaN(startTime) && (loop || clip == null || Time.ut - startTime < clip.length);
		public void Play() { startTime = Time.ut; }
		public void Play(ulong delay) => Play();
		public void PlayDelayed(float delay) => Play();
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
		public void Stop() { startTime = double.NaN; }
		public void Pause() { }
		public void UnPause() { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { }
	}
	public class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
		public static float volume { get; set; } = 1;
	}

	public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public TextAnchor alignment;
		public FontStyle fontStyle;
		public bool wordWrap, richText = true;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { fontSize = other.fontSize; alignment = other.alignment; fontStyle = other.fontStyle; wordWrap = other.wordWrap; }
	}
	public class GUIContent { public string text; public Texture image; public GUIContent(string text = "") { this.text = text; } }
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Box(Rect position, string text) { }
		public static bool Button(Rect position, string text) => false;
		public static bool Button(Rect position, string text, GUIStyle style) => false;
		public static void DrawTexture(Rect position, Texture image) { }
	}

	// Legacy components only named by cached-component helpers.
	public class Collider : Component { public bool enabled = true, isTrigger; }
	public class Rigidbody : Component { public Vector3 velocity; public bool isKinematic, useGravity = true; }
	public class ConstantForce : Behaviour { }
	public class GUIText : Behaviour { public string text; }
	public class GUITexture : Behaviour { public Texture texture; }
	public class HingeJoint : Component { }
	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1; }
	public class NetworkView : Behaviour { }
	public class ParticleEmitter : Component { public bool emit = true; }
	public class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying => playing;
		public void Play(bool withChildren = true) => playing = true;
		public void Stop(bool withChildren = true) => playing = false;
		public void Pause(bool withChildren = true) => playing = false;
		public void Clear(bool withChildren = true) { }
		public void Emit(int count) { }
	}
}
