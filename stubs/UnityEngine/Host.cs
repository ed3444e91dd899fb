// Plain stand-in for the Unity engine (no renderer, no sound device): the host hooks the example
// and the tests drive it with, and the frame loop (lifecycle, invokes, coroutines, destroys, scenes).
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();

		public static List<string> BuildOrder = new List<string> { "Menu" };
		public static float FrameStep = 1f / 60f;
		public static int ScreenWidth = 1080, ScreenHeight = 1920;
		public static Vector3 Acceleration;
		public static bool QuitRequested;
		public static List<string> Printed = new List<string>();
		/// <summary>The Resources folder; found by searching upward for a Resources folder when null.</summary>
		public static string ResourcesFolder;

		/// <summary>Destroys every object and clears all engine state except the scene builders.</summary>
		public static void Reset(string dataFolder)
		{
			foreach (GameObject g in Engine.Objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			Engine.Objects.Clear(); Engine.Behaviours.Clear(); Engine.ToStart.Clear(); Engine.Invokes.Clear();
			Engine.Routines.Clear(); Engine.ToDestroy.Clear(); Physics.contacts.Clear();
			Engine.Now = 0; Engine.FrameCount = 0; Engine.PendingScene = null; Engine.Scene = "";
			Engine.Dirty = Engine.Loading = Engine.InFrame = Engine.InEndOfFrame = false;
			Input.mousePosition = Vector3.zero;
			Input.held = Input.down = Input.up = Input.pendingDown = Input.pendingUp = false;
			Acceleration = Vector3.zero;
			QuitRequested = false;
			GUI.clicks.Clear(); Printed.Clear(); resources.Clear(); AndroidJavaObject.Calls.Clear();
			Application.persistentDataPath = Path.GetFullPath(dataFolder);
			Directory.CreateDirectory(Application.persistentDataPath);
			PlayerPrefs.Load();
		}

		public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

		/// <summary>Loads the scene now: Awake/Main/OnEnable run here, Start on the next frame.</summary>
		public static void Start(string sceneName) { Engine.PendingScene = null; Engine.Load(sceneName); }

		public static string SceneName => Engine.Scene;

		/// <summary>One frame, in the order of DESIGN.md section 2.</summary>
		public static void Frame()
		{
			Engine.InFrame = true;
			try
			{
				Engine.FrameCount++;
				Engine.Now += FrameStep;
				Input.down = Input.pendingDown; Input.up = Input.pendingUp;
				Input.pendingDown = Input.pendingUp = false;
				if (Engine.Dirty) Engine.RefreshAll();
				Engine.StartPhase();
				// Physics advances exactly once per frame by FrameStep, whereas Unity steps
				// physics on its fixed timestep, which can run several times or not at all in one
				// frame.
				Physics.Step(FrameStep);
				Engine.Each("Update");
				Engine.RunInvokes();
				Engine.RunRoutines(false);
				Engine.Each("LateUpdate");
				// OnGUI runs once per frame here, and button clicks are its only input. Unity
				// calls OnGUI several times a frame, once for each layout, repaint and input
				// event.
				Engine.Each("OnGUI");
				GUI.clicks.Clear();
				Engine.InEndOfFrame = true;
				Engine.RunRoutines(true);
				Engine.InEndOfFrame = false;
				Engine.RunDestroys();
				if (Engine.PendingScene != null) { string s = Engine.PendingScene; Engine.PendingScene = null; Engine.Load(s); }
			}
			finally
			{
				Input.down = Input.up = false;
				Engine.InFrame = Engine.InEndOfFrame = false;
			}
		}

		/// <summary>Frames until that much game time has passed.</summary>
		public static void Run(float seconds)
		{
			double end = Engine.Now + seconds - 1e-6;
			while (Engine.Now < end) Frame();
		}

		/// <summary>Moves the pointer (mouse button 0); a press or release shows as Down/Up in the next frame only.</summary>
		public static void Pointer(Vector3 screenPos, bool down)
		{
			Input.mousePosition = screenPos;
			if (down && !Input.held) Input.pendingDown = true;
			if (!down && Input.held) Input.pendingUp = true;
			Input.held = down;
		}

		/// <summary>GUI.Button with that label returns true once, in the next frame's OnGUI.</summary>
		public static void ClickGui(string label) { GUI.clicks.Add(label); }

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Engine.Behaviours.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy) Engine.Call(b, "OnApplicationPause", paused, typeof(bool));
		}

		public static void Quit() { Application.Quit(); }

		/// <summary>A GameObject outside the scene: no lifecycle, not found by tag or Find.</summary>
		public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

		public static void RegisterResource(string path, Object obj) { resources[path] = obj; }

		public static IEnumerable<GameObject> SceneObjects => Engine.Objects.Where(g => g.InScene).ToList();

		public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name && g.InScene && g.activeInHierarchy);

		public static void Print(string line)
		{
			Printed.Add(line);
			Console.Out.WriteLine(line);
		}

		internal static string FindResources()
		{
			if (ResourcesFolder != null) return ResourcesFolder;
			foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string p = Path.Combine(d.FullName, "Resources");
					if (Directory.Exists(p)) return ResourcesFolder = p;
				}
			return null;
		}
	}

	/// <summary>The engine's state and frame steps.</summary>
	internal static class Engine
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> ToStart = new List<MonoBehaviour>();
		internal static readonly List<Invocation> Invokes = new List<Invocation>();
		internal static readonly List<Coroutine> Routines = new List<Coroutine>();
		internal static readonly List<Object> ToDestroy = new List<Object>();
		internal static double Now;
		internal static int FrameCount;
		internal static string PendingScene, Scene = "";
		internal static bool Dirty, Loading, InFrame, InEndOfFrame;

		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The named method of a script type or its script base types, any access.</summary>
		internal static MethodInfo Method(Type t, string name, Type arg = null)
		{
			if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
			Type[] args = arg == null ? Type.EmptyTypes : new[] { arg };
			for (Type k = t; m == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
				m = k.GetMethod(name, All, null, args, null);
			return methods[(t, name)] = m;
		}

		/// <summary>Calls a script method by name; an exception is printed as Unity's console would.</summary>
		internal static object Call(MonoBehaviour b, string name, object arg = null, Type argType = null)
		{
			MethodInfo m = Method(b.GetType(), name, argType);
			if (m == null) return null;
			try { return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, argType == null ? null : new[] { arg }, null); }
			catch (Exception e) { Report(e); return null; }
		}

		internal static void Report(Exception e)
		{
			MethodBase at = e.TargetSite;
			// Prints only the exception type, its message and the method that threw it, whereas
			// Unity's console also shows the stack trace.
			Host.Print("[exception] " + e.GetType().Name + ": " + e.Message + (at == null ? "" : " (at " + at.DeclaringType?.Name + "." + at.Name + ")"));
		}

		/// <summary>Brings the behaviours under go up to date: Awake/Main once active in the scene, then
		/// OnEnable/OnDisable as enabled and active change; coroutines stop on inactive objects.</summary>
		internal static void Refresh(GameObject go)
		{
			if (Loading) { Dirty = true; return; }
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				if (!b.awoken && go.InScene && go.activeInHierarchy)
				{
					b.awoken = true;
					Behaviours.Add(b);
					ToStart.Add(b);
					Call(b, "Awake");
					// Unity itself sends no Main message; here it is called right after Awake, and
					// an IEnumerator it returns is started as a coroutine.
					if (Call(b, "Main") is IEnumerator e) b.StartCoroutine(e);
				}
				bool on = b.awoken && !b.destroyed && b.on && go.activeInHierarchy;
				if (on != b.enableSent)
				{
					b.enableSent = on;
					Call(b, on ? "OnEnable" : "OnDisable");
				}
				if (!go.activeInHierarchy) StopRoutines(b);
			}
			foreach (Transform t in go.transform.children.ToArray()) Refresh(t.gameObject);
		}

		internal static void RefreshAll()
		{
			Dirty = false;
			foreach (GameObject g in Objects.ToArray())
				if (g.transform.parentT is null) Refresh(g);
		}

		internal static void StartPhase()
		{
			for (int i = 0; i < ToStart.Count; i++)
			{
				MonoBehaviour b = ToStart[i];
				if (!b.destroyed && !b.enableSent) continue;
				ToStart.RemoveAt(i--);
				if (b.destroyed) continue;
				b.started = true;
				if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
			}
		}

		internal static void Each(string name)
		{
			foreach (MonoBehaviour b in Behaviours.ToArray())
				if (b.started && b.enableSent) Call(b, name);
		}

		internal static void RunInvokes()
		{
			foreach (Invocation iv in Invokes.ToArray())
				while (!iv.dead && iv.due <= Now + 1e-6)
				{
					if (iv.rate > 0) iv.due += iv.rate;
					else { iv.dead = true; Invokes.Remove(iv); }
					if (Method(iv.b.GetType(), iv.name) == null) Host.Print("[error] Trying to Invoke method: " + iv.b.GetType().Name + "." + iv.name + " couldn't be called.");
					else Call(iv.b, iv.name);
				}
		}

		internal static void CancelInvokes(MonoBehaviour b, string name)
		{
			foreach (Invocation iv in Invokes.ToArray())
				if (ReferenceEquals(iv.b, b) && (name == null || iv.name == name)) { iv.dead = true; Invokes.Remove(iv); }
		}

		/// <summary>Runs a coroutine up to its next yield.</summary>
		internal static void Step(Coroutine r)
		{
			while (!r.done)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); Finish(r); return; }
				if (r.done) return;
				if (!more)
				{
					r.stack.Pop();
					if (r.stack.Count == 0) { Finish(r); return; }
					continue;
				}
				object y = top.Current;
				r.at = 0; r.endOfFrame = false; r.waitFor = null; r.frame = FrameCount + 1;
				if (y is IEnumerator inner) { r.stack.Push(inner); continue; }
				// A yielded WWW does not wait here: the coroutine resumes at once, whereas in
				// Unity it resumes after the download finishes.
				if (y is WWW) continue;
				if (y is WaitForSeconds w) r.at = Now + w.seconds;
				else if (y is WaitForEndOfFrame) { r.endOfFrame = true; if (InFrame && !InEndOfFrame) r.frame = FrameCount; }
				else if (y is Coroutine c) r.waitFor = c;
				return;
			}
		}

		static void Finish(Coroutine r) { r.done = true; Routines.Remove(r); }

		internal static void RunRoutines(bool endOfFrame)
		{
			foreach (Coroutine r in Routines.ToArray())
				if (!r.done && r.endOfFrame == endOfFrame && FrameCount >= r.frame && Now >= r.at - 1e-6 && (r.waitFor == null || r.waitFor.done))
					Step(r);
		}

		internal static void StopRoutines(MonoBehaviour b)
		{
			foreach (Coroutine r in Routines.ToArray())
				if (ReferenceEquals(r.owner, b)) Finish(r);
		}

		internal static void RunDestroys()
		{
			while (ToDestroy.Count > 0)
			{
				Object o = ToDestroy[0];
				ToDestroy.RemoveAt(0);
				DestroyNow(o);
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				g.transform.parentT?.children.Remove(g.transform);
				g.transform.parentT = null;
				DestroyTree(g);
			}
			else if (o is Component c && !(c is Transform))
			{
				DestroyComponent(c);
				c.gameObject?.components.Remove(c);
			}
			else if (!(o is Component)) o.destroyed = true;
		}

		static void DestroyTree(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) DestroyComponent(c);
			foreach (Transform t in g.transform.children.ToArray()) DestroyTree(t.gameObject);
			g.destroyed = true;
			Objects.Remove(g);
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour b)
			{
				if (b.enableSent) { b.enableSent = false; Call(b, "OnDisable"); }
				if (b.awoken) Call(b, "OnDestroy");
				StopRoutines(b);
				CancelInvokes(b, null);
				Behaviours.Remove(b);
				ToStart.Remove(b);
			}
			c.destroyed = true;
		}

		/// <summary>Destroys the scene objects not kept (and the builder's prefabs), runs the scene's builder, then wakes the new objects.</summary>
		internal static void Load(string name)
		{
			if (!Host.builders.TryGetValue(name, out Action build)) { Host.Print("[error] Scene '" + name + "' couldn't be loaded"); return; }
			// Prefabs a builder made go with their scene.
			foreach (GameObject g in Objects.ToArray())
				if (g.transform.parentT is null && !g.kept && (!g.prefab || g.fromLoad)) DestroyNow(g);
			Scene = name;
			Loading = true;
			try { build(); }
			finally { Loading = false; }
			RefreshAll();
		}

		/// <summary>Instantiate: copies the hierarchy and its components' serialized fields; references
		/// into the original's hierarchy (also in lists, arrays and UnityEvent listeners) point at the copies.</summary>
		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src is null) throw new ArgumentException("Instantiate needs a GameObject or a Component");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, map);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<object, object> p in map.ToArray())
				if (p.Key is Component c && !(c is Transform)) CopyFields(c, (Component)p.Value, map);
			root.transform.localPosition = src.transform.position;
			Refresh(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject s, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(s.name) { tag = s.tag, activeSelf = s.activeSelf };
			map[s] = g;
			map[s.transform] = g.transform;
			g.transform.localPosition = s.transform.localPosition;
			g.transform.localScale = s.transform.localScale;
			g.transform.eulerAngles = s.transform.eulerAngles;
			foreach (Component c in s.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in s.transform.children)
			{
				GameObject child = CloneTree(t.gameObject, map);
				child.transform.parentT = g.transform;
				g.transform.children.Add(child.transform);
			}
			return g;
		}

		// Script fields are copied as Unity serializes them (public, of a serializable type); the
		// stand-in's own component types copy all their fields.
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(All))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (engine || f.IsPublic) && Serializable(f.FieldType))
						f.SetValue(dst, CopyValue(f.GetValue(src), map, engine));
			}
			if (src is Behaviour b) ((Behaviour)dst).on = b.on;
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			// Custom serializable classes and structs outside the UnityEngine namespace fail this
			// test, so they are not copied at all and the clone keeps its constructor values.
			// Unity copies them into the clone.
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| typeof(Events.UnityEvent).IsAssignableFrom(t) || (t.IsValueType && t.Namespace == "UnityEngine");
		}

		static object CopyValue(object v, Dictionary<object, object> map, bool engine)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out object m) ? m : engine && o is Material mat ? new Material(mat) : o;
				case Events.UnityEvent e: return e.Copy(x => Remap(x, map));
				case Array a:
					Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, engine), i);
					return arr;
				case IList l:
					IList list = (IList)Activator.CreateInstance(v.GetType());
					foreach (object x in l) list.Add(CopyValue(x, map, engine));
					return list;
				default: return v;
			}
		}

		/// <summary>A listener's target: a copied object, or a lambda's closure copied with its captured
		/// objects (and delegates) re-pointed.</summary>
		static object Remap(object t, Dictionary<object, object> map)
		{
			if (t == null) return null;
			if (map.TryGetValue(t, out object m)) return m;
			if (t is Delegate d)
			{
				object nt = Remap(d.Target, map);
				return ReferenceEquals(nt, d.Target) ? d : Delegate.CreateDelegate(d.GetType(), nt, d.Method);
			}
			if (t is Object || !t.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false)) return t;
			object copy = map[t] = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(t, null);
			foreach (FieldInfo f in t.GetType().GetFields(All))
				if (!f.FieldType.IsValueType) f.SetValue(copy, Remap(f.GetValue(t), map));
			return copy;
		}
	}
}
