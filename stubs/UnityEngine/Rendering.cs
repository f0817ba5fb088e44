// Stand-in for Unity's colours and rendering/physics components (Camera, Renderer, Material,
// Texture, Sprite, GUITexture, Collider, Rigidbody, Light, ParticleSystem...), not the real engine:
// plain holders of the state the code sets and reads; nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
	[Serializable]
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f, 1); } }
		public static Color cyan { get { return new Color(0, 1, 1, 1); } }
		public static Color magenta { get { return new Color(1, 0, 1, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
		public static Color grey { get { return gray; } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public static Color operator +(Color a, Color b) { return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }
		public static Color operator -(Color a, Color b) { return new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a); }
		public static Color operator *(Color a, Color b) { return new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a); }
		public static Color operator *(Color a, float f) { return new Color(a.r * f, a.g * f, a.b * f, a.a * f); }
		public static Color operator /(Color a, float f) { return new Color(a.r / f, a.g / f, a.b / f, a.a / f); }
		/// <summary>
		/// This stub compares each channel exactly; Unity compares colours as 4D vectors within a
		/// small tolerance, so nearly equal colours count as equal there.
		/// </summary>
		public static bool operator ==(Color a, Color b) { return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a; }
		public static bool operator !=(Color a, Color b) { return !(a == b); }
		public static implicit operator Vector4(Color c) { return new Vector4(c.r, c.g, c.b, c.a); }
		public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
		public override bool Equals(object o) { return o is Color c && this == c; }
		public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	[Serializable]
	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
		public static implicit operator Color32(Color c)
		{
			return new Color32(B(c.r), B(c.g), B(c.b), B(c.a));
		}
		static byte B(float f) { return (byte)Math.Round(Mathf.Clamp01(f) * 255f); }
	}

	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		/// <summary>
		/// Setting aspect does nothing here, and the ratio always follows the screen; in Unity a
		/// set aspect overrides it.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } set { } }
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Rect pixelRect { get { return new Rect(0, 0, pixelWidth, pixelHeight); } set { } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public bool useOcclusionCulling { get; set; }

		public static Camera main
		{
			get { return Engine.FindAll(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
		}
		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return Engine.FindAll(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray(); } }
		public static int allCamerasCount { get { return allCameras.Length; } }

		// Orthographic mapping around the camera's position, enough for placing things on screen.
		float HalfHeight { get { return orthographic ? orthographicSize : 1f; } }
		/// <summary>
		/// For a perspective camera the half height is fixed at one unit, fieldOfView is ignored
		/// and z is a local offset; Unity spans the frustum at distance z.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			float h = HalfHeight, w = h * aspect;
			return transform.TransformPoint(new Vector3((p.x - 0.5f) * 2f * w, (p.y - 0.5f) * 2f * h, p.z));
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			float h = HalfHeight, w = h * aspect;
			return new Vector3(l.x / (2f * w) + 0.5f, l.y / (2f * h) + 0.5f, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z); }
		public void Render() { }
	}

	public class Renderer : Component
	{
		Material _material;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get { return _material; } set { _material = value; } }
		/// <summary>
		/// This returns the same object as sharedMaterial and makes one only when none is set;
		/// Unity's material gives the renderer its own copy of the shared material.
		/// </summary>
		public Material material { get { return _material ?? (_material = new Material((Shader)null)); } set { _material = value; } }
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
		/// <summary>
		/// A renderer holds at most one material here, so a set array keeps only its first entry.
		/// </summary>
		public Material[] materials
		{
			get { return _material == null ? new Material[0] : new[] { _material }; }
			set { _material = value != null && value.Length > 0 ? value[0] : null; }
		}
		/// <summary>
		/// A zero-size box at the pivot, like Collider.bounds below; Unity gives the world-space
		/// box that encloses what is drawn.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public bool isVisible { get { return enabled; } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
	}
	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Mesh : Object
	{
		public int subMeshCount { get; set; } = 1;
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Bounds bounds { get; set; }
		public void Clear() { }
		public void RecalculateBounds() { }
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			// Only the sub-mesh count changes and no vertices are copied in, unlike Unity.
			subMeshCount = mergeSubMeshes ? 1 : Math.Max(1, combine.Length);
		}
		public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }
	}
	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public int subMeshIndex { get; set; }
	}

	public class Material : Object
	{
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader; color = source.color; mainTexture = source.mainTexture; renderQueue = source.renderQueue; name = source.name;
		}
		public Material(string contents) { }
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public int renderQueue { get; set; } = 2000;
		/// <summary>
		/// Only _Color and _MainTex are kept and other property names are dropped; Get calls ignore
		/// the name, GetFloat gives 0 and HasProperty is always true, whereas Unity keeps each
		/// shader property by name.
		/// </summary>
		public void SetColor(string propertyName, Color c) { if (propertyName == "_Color") color = c; }
		public Color GetColor(string propertyName) { return color; }
		public void SetFloat(string propertyName, float value) { }
		public float GetFloat(string propertyName) { return 0f; }
		public void SetTexture(string propertyName, Texture t) { if (propertyName == "_MainTex") mainTexture = t; }
		public Texture GetTexture(string propertyName) { return mainTexture; }
		public bool HasProperty(string propertyName) { return true; }
		public void CopyPropertiesFromMaterial(Material m) { color = m.color; mainTexture = m.mainTexture; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here; Unity returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static int PropertyToID(string name) { return name.GetHashCode(); }
		public bool isSupported { get { return true; } }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; }
	}
	public class Texture2D : Texture
	{
		Color[] _pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
		{
			this.width = width; this.height = height; this.format = format;
			_pixels = new Color[Math.Max(0, width * height)];
		}
		public TextureFormat format { get; private set; }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) _pixels[y * width + x] = color; }
		public Color GetPixel(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height ? _pixels[y * width + x] : Color.clear; }
		public Color[] GetPixels() { return (Color[])_pixels.Clone(); }
		public void SetPixels(Color[] colors) { if (colors.Length == _pixels.Length) _pixels = (Color[])colors.Clone(); }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		/// <summary>
		/// Nothing is decoded: any non-empty data gives true and leaves size and pixels unchanged,
		/// where Unity decodes the image and resizes the texture; EncodeToPNG likewise gives no
		/// bytes.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public byte[] EncodeToPNG() { return new byte[0]; }
		public bool Resize(int width, int height) { this.width = width; this.height = height; _pixels = new Color[width * height]; return true; }
	}
	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Rect rect { get; set; }
		public Texture2D texture { get; set; }
		public Bounds bounds { get; set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public class GUIElement : Behaviour { }
	public class GUITexture : GUIElement
	{
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture { get; set; }
		public Rect pixelInset { get; set; }
	}
	public class GUIText : GUIElement
	{
		public string text { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}
	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
	}
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float mass { get; set; } = 1f;
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool loop { get; set; } = true;
		public float duration { get; set; } = 5f;
		public float playbackSpeed { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public void Play() { isPlaying = true; }
		public void Play(bool withChildren) { Play(); }
		public void Stop() { isPlaying = false; }
		public void Stop(bool withChildren) { Stop(); }
		public void Pause() { isPlaying = false; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Simulate(float t) { }
	}
}
