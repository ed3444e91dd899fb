// Plain stand-in for the Unity engine (no renderer, no sound device): value types, math, time,
// input, screen, console, PlayerPrefs, Application and GUI, as the game scripts call them.
// Scripts say Random for UnityEngine.Random, as in Unity (the project's implicit `using System` would
// make the name ambiguous).
global using Random = UnityEngine.Random;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		// Unity compares vectors approximately.
		public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Math.Clamp(t, 0f, 1f); return a + (b - a) * t; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white => new Color(1, 1, 1, 1);
		public static Color black => new Color(0, 0, 0, 1);
		public static Color red => new Color(1, 0, 0, 1);
		public static Color clear => new Color(0, 0, 0, 0);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public static class Mathf
	{
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
		public static float Log(float f) => (float)Math.Log(f);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static float Round(float f) => (float)Math.Round(f);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	}

	/// <summary>Unity's random numbers on a System.Random that InitState reseeds.</summary>
	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		// The maximum is excluded; equal bounds give min.
		public static int Range(int min, int max) => max > min ? rng.Next(min, max) : max < min ? rng.Next(max + 1, min + 1) : min;
		// Both bounds are included.
		public static float Range(float min, float max) => min + (max - min) * (rng.Next(0x1000001) / (float)0x1000000);
	}

	public static class Time
	{
		public static float time => (float)Engine.Now;
		/// <summary>
		/// Always the fixed Host.FrameStep, whereas Unity's deltaTime is the measured duration of
		/// the last frame.
		/// </summary>
		public static float deltaTime => Host.FrameStep;
	}

	public static class Input
	{
		internal static bool held, down, up, pendingDown, pendingUp;
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration => Host.Acceleration;
		/// <summary>
		/// Only button 0 is ever reported; Unity also reports the right and middle buttons (1 and
		/// 2).
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
	}

	public static class Screen
	{
		public static int width => Host.ScreenWidth;
		public static int height => Host.ScreenHeight;
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Print(message?.ToString() ?? "Null");
	}

	public static class QualitySettings
	{
		/// <summary>
		/// Ignores the index, whereas Unity switches to that quality level.
		/// </summary>
		public static void SetQualityLevel(int index) { }
	}

	public static class Application
	{
		static string data;
		/// <summary>
		/// Defaults to a data folder under the current directory, unlike Unity's per-platform,
		/// per-application folder.
		/// </summary>
		public static string persistentDataPath { get => data ??= Path.GetFullPath("data"); internal set => data = value; }
		/// <summary>
		/// The frame loop never reads this, so frames are never capped, whereas Unity limits the
		/// frame rate to it.
		/// </summary>
		public static int targetFrameRate = -1;

		/// <summary>Sends OnApplicationQuit and sets Host.QuitRequested; the process goes on.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour b in Engine.Behaviours.ToArray())
				Engine.Call(b, "OnApplicationQuit");
			Host.QuitRequested = true;
		}
	}

	/// <summary>Kept in the file PlayerPrefs.txt of the data folder, written on every change.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) { prefs[key] = value; Save(); }
		public static void SetFloat(string key, float value) { prefs[key] = value; Save(); }
		public static void DeleteKey(string key) { if (prefs.Remove(key)) Save(); }
		public static void DeleteAll() { prefs.Clear(); Save(); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "f") + "\t"
				+ Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		internal static void Load()
		{
			prefs.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length == 3)
					prefs[p[0]] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture) : (object)float.Parse(p[2], CultureInfo.InvariantCulture);
			}
		}
	}

	public class GUIStyle { public int fontSize; }
	public class GUISkin { public GUIStyle button = new GUIStyle(); }

	public static class GUI
	{
		internal static readonly List<string> clicks = new List<string>();
		public static GUISkin skin = new GUISkin();

		/// <summary>True once, for the label the host clicked (Host.ClickGui).</summary>
		public static bool Button(Rect position, string text) => clicks.Remove(text);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
