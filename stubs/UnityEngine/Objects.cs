// Plain stand-in for the Unity engine (no renderer, no sound device): objects, game objects,
// components, transforms, behaviours, coroutines, resources and scenes.
using System.Collections;

namespace UnityEngine
{
	public class Object
	{
		static int count;
		internal readonly int id = ++count;
		internal bool destroyed;
		string _name;

		public virtual string name { get => _name; set => _name = value; }

		// Unity's rule: a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
		public override int GetHashCode() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (!(obj is null)) Engine.ToDestroy.Add(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (!(go is null)) go.Root.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab, kept, fromLoad = Engine.Loading;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);
		internal GameObject Root { get { Transform t = transform; while (!(t.parentT is null)) t = t.parentT; return t.gameObject; } }
		internal bool InScene => !destroyed && !Root.prefab;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { go = this };
			components.Add(transform);
			Engine.Objects.Add(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			// Inside a frame Awake runs at once; objects the host builds wake up at the end of the load
			// or at the start of the next frame.
			if (Engine.InFrame) Engine.Refresh(this); else Engine.Dirty = true;
			return c;
		}

		public T GetComponent<T>() { foreach (Component c in components) if (c is T t) return t; return default; }

		/// <summary>Self first, then the children, depth first; inactive objects are skipped.</summary>
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default;
			T c = GetComponent<T>();
			if (c != null) return c;
			foreach (Transform child in transform.children)
			{
				c = child.gameObject.GetComponentInChildren<T>();
				if (c != null) return c;
			}
			return default;
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			Engine.Refresh(this);
		}

		/// <summary>The first active scene object with the tag, in creation order.</summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy && g.InScene);
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go is null ? base.name : go.name; set { if (go is null) base.name = value; else go.name = value; } }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
	}

	/// <summary>Position only: world = parent's world position + local position (no rotation or scale).</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 euler;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get => parentT is null ? localPosition : parentT.position + localPosition;
			set => localPosition = parentT is null ? value : value - parentT.position;
		}
		/// <summary>Each angle kept in [0, 360).</summary>
		public Vector3 eulerAngles
		{
			get => euler;
			set => euler = new Vector3(Norm(value.x), Norm(value.y), Norm(value.z));
		}
		static float Norm(float a) { a %= 360f; return a < 0 ? a + 360f : a; }

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays) position = world;
			Engine.Refresh(gameObject);
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// A root transform is left where it is here, while Unity moves it to the top of the
		/// scene's root order.
		/// </summary>
		public void SetAsFirstSibling()
		{
			if (parentT is null) return;
			parentT.children.Remove(this);
			parentT.children.Insert(0, this);
		}
		public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		/// <summary>Setting it sends OnEnable / OnDisable to a MonoBehaviour.</summary>
		public bool enabled
		{
			get => on;
			set { if (on == value) return; on = value; if (this is MonoBehaviour && !(go is null)) Engine.Refresh(go); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableSent;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			Coroutine c = new Coroutine { owner = this };
			c.stack.Push(routine);
			Engine.Routines.Add(c);
			Engine.Step(c);
			return c;
		}

		/// <summary>Calls the named method (any access); an IEnumerator result runs as a coroutine.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			if (Engine.Method(GetType(), methodName) == null) { Host.Print("[error] Coroutine '" + methodName + "' couldn't be started"); return null; }
			return Engine.Call(this, methodName) is IEnumerator e ? StartCoroutine(e) : null;
		}

		public void StopAllCoroutines() => Engine.StopRoutines(this);
		public void Invoke(string methodName, float time) => Engine.Invokes.Add(new Invocation { b = this, name = methodName, due = Engine.Now + time, rate = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Invokes.Add(new Invocation { b = this, name = methodName, due = Engine.Now + time, rate = repeatRate });
		public void CancelInvoke() => Engine.CancelInvokes(this, null);
		public void CancelInvoke(string methodName) => Engine.CancelInvokes(this, methodName);
	}

	internal sealed class Invocation
	{
		public MonoBehaviour b;
		public string name;
		public double due;
		public float rate;
		public bool dead;
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal int frame;          // earliest frame to go on in
		internal double at;          // game time to go on at
		internal bool endOfFrame, done;
		internal Coroutine waitFor;
	}

	public class StateMachineBehaviour : Object { }

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }
		public override string ToString() => text;
	}

	public static class Resources
	{
		/// <summary>A TextAsset comes from Resources/&lt;path&gt;.txt; other objects from Host.RegisterResource.</summary>
		public static T Load<T>(string path) where T : Object
		{
			if (Host.resources.TryGetValue(path, out Object o))
			{
				if (o is T t) return t;
				if (o is GameObject g) return g.GetComponent<T>();
			}
			string dir = Host.FindResources();
			if (typeof(T) == typeof(TextAsset) && dir != null && File.Exists(Path.Combine(dir, path + ".txt")))
				return (T)(Object)new TextAsset(File.ReadAllText(Path.Combine(dir, path + ".txt"))) { name = Path.GetFileName(path) };
			return null;
		}
		/// <summary>
		/// Does nothing in this stub and returns void, while Unity frees unreferenced assets and
		/// returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene(string sceneName) { Engine.PendingScene = sceneName; }
		public static void LoadScene(int sceneBuildIndex)
		{
			if (sceneBuildIndex >= 0 && sceneBuildIndex < Host.BuildOrder.Count) Engine.PendingScene = Host.BuildOrder[sceneBuildIndex];
			else Host.Print("[error] Scene with build index " + sceneBuildIndex + " couldn't be loaded");
		}
		public static Scene GetActiveScene() => new Scene { name = Engine.Scene, buildIndex = Host.BuildOrder.IndexOf(Engine.Scene) };
	}
}
