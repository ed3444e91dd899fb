// Plain stand-in for the Unity engine (no renderer, no sound device): cameras, renderers,
// materials, textures with real pixels, sprites, text meshes, lights, animators, particles, audio.

namespace UnityEngine
{
	/// <summary>Orthographic: orthographicSize is half the screen height in world units.</summary>
	public class Camera : Behaviour
	{
		float aspectSet;
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float aspect { get => aspectSet > 0 ? aspectSet : (float)Screen.width / Screen.height; set => aspectSet = value; }

		/// <summary>The enabled camera on an active scene object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.Objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.InScene && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		float Unit => 2 * orthographicSize / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / Unit + Screen.width / 2f, (p.y - c.y) / Unit + Screen.height / 2f, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, while Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; shader = source.shader; }
	}

	/// <summary>Each renderer has its own material, white by default.</summary>
	public class Renderer : Component
	{
		Material mat;
		public bool enabled = true;
		public Material material { get => mat ??= new Material((Shader)null); set => mat = value; }
		public Bounds bounds => new Bounds(transform.position, transform.localScale);
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class LensFlare : Behaviour
	{
		public Color color = Color.white;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public float speed = 1;
		/// <summary>
		/// Any parameter name is stored here, while Unity warns when the animator has no parameter
		/// with that name.
		/// </summary>
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
	}

	public class ParticleSystem : Component
	{
		bool playing, emitting = true;
		float rate;
		Color start = Color.white;
		public bool isPlaying => playing;
		public void Play() { playing = true; }
		public EmissionModule emission => new EmissionModule(this);
		public MainModule main => new MainModule(this);

		/// <summary>A handle that writes into its particle system.</summary>
		public struct EmissionModule
		{
			readonly ParticleSystem ps;
			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
			public bool enabled { get => ps.emitting; set => ps.emitting = value; }
			public float rateOverDistance { get => ps.rate; set => ps.rate = value; }
		}

		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }
			public Color startColor { get => ps.start; set => ps.start = value; }
		}
	}

	public class AudioClip : Object { }

	/// <summary>No sound device: a played clip is printed as "[sound] name".</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; if (!(clip is null)) Host.Print("[sound] " + clip.name); }
		public void Pause() { isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { if (!(clip is null)) Host.Print("[sound] " + clip.name); }
	}

	public class Texture : Object
	{
		public virtual int width => 0;
		public virtual int height => 0;
	}

	public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }

	/// <summary>Real RGBA pixels, row 0 at the bottom as in Unity; a uniform texture keeps one colour until written.</summary>
	public class Texture2D : Texture
	{
		int w, h;
		byte[] px;
		Color fill = Color.clear;

		public Texture2D(int width, int height) { w = width; h = height; }
		/// <summary>
		/// The format and mip chain arguments are ignored, so pixels are always kept as 8-bit RGBA,
		/// unlike Unity.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		public override int width => w;
		public override int height => h;

		public Color GetPixel(int x, int y)
		{
			if (px == null) return fill;
			int i = (Math.Clamp(y, 0, h - 1) * w + Math.Clamp(x, 0, w - 1)) * 4;
			return new Color(px[i] / 255f, px[i + 1] / 255f, px[i + 2] / 255f, px[i + 3] / 255f);
		}

		public void SetPixels(Color[] colors)
		{
			Fill();
			for (int i = 0; i < w * h && i < colors.Length; i++) Put(i, colors[i]);
		}

		/// <summary>Copies from the frame buffer, which is blank (black) here.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int x1 = Math.Min(w, destX + (int)source.width), y1 = Math.Min(h, destY + (int)source.height);
			if (destX <= 0 && destY <= 0 && x1 >= w && y1 >= h) { px = null; fill = Color.black; return; }
			Fill();
			for (int y = Math.Max(0, destY); y < y1; y++)
				for (int x = Math.Max(0, destX); x < x1; x++) Put(y * w + x, Color.black);
		}

		/// <summary>
		/// Does nothing in this stub, because the pixels are read straight from the byte array;
		/// Unity uploads them to the GPU here.
		/// </summary>
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			Fill();
			byte[] top = Flip(px);
			using MemoryStream ms = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WritePng(top, w, h, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
			return ms.ToArray();
		}

		public bool LoadImage(byte[] data)
		{
			try
			{
				StbImageSharp.ImageResult img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
				w = img.Width; h = img.Height;
				px = Flip(img.Data);
				return true;
			}
			catch (Exception) { return false; }
		}

		void Fill()
		{
			if (px != null) return;
			px = new byte[w * h * 4];
			for (int i = 0; i < w * h; i++) Put(i, fill);
		}

		void Put(int i, Color c)
		{
			px[i * 4] = B(c.r); px[i * 4 + 1] = B(c.g); px[i * 4 + 2] = B(c.b); px[i * 4 + 3] = B(c.a);
		}
		static byte B(float f) => (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f);

		byte[] Flip(byte[] src)
		{
			byte[] d = new byte[w * h * 4];
			for (int y = 0; y < h; y++) Array.Copy(src, y * w * 4, d, (h - 1 - y) * w * 4, w * 4);
			return d;
		}
	}

	public class Sprite : Object
	{
		/// <summary>
		/// Every argument is ignored, and the sprite has no texture or rect, unlike Unity's
		/// Sprite.Create.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) => new Sprite();
	}

	public struct WebCamDevice
	{
		public string name { get; internal set; }
	}

	/// <summary>One stand-in camera giving blank 640x480 frames.</summary>
	public class WebCamTexture : Texture
	{
		public static WebCamDevice[] devices => new[] { new WebCamDevice { name = "Camera" } };
		public string deviceName = "Camera";
		public bool isPlaying { get; private set; }
		public override int width => 640;
		public override int height => 480;
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public Color[] GetPixels() => new Color[640 * 480];
	}

	/// <summary>Only file:// addresses: the file is read at once.</summary>
	public class WWW
	{
		readonly byte[] bytes;
		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : null;
			if (path != null && File.Exists(path)) bytes = File.ReadAllBytes(path);
		}
		public Texture2D texture
		{
			get { Texture2D t = new Texture2D(2, 2); if (bytes != null) t.LoadImage(bytes); return t; }
		}
		public void Dispose() { }
	}
}
