/*
 * Drives the scenes from text commands. The constructor fixes the culture, registers the scenes,
 * resets the host and runs one frame of the menu. Run then parses one command line, applies it
 * through Host as a click, pointer input, wait or peer message, and steps frames. After each
 * command, Changes reports only what differs from its previous report; the seen, scene and printed
 * fields carry that state between calls.
 */
using System.Globalization;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	// Runs the example's commands (DESIGN.md section 5) on the engine and tells what each changed.
	public class Session
	{
		/// <summary>
		/// Last reported text per active object, replaced wholesale on each Changes call.
		/// </summary>
		Dictionary<GameObject, string> seen = new Dictionary<GameObject, string>();
		string scene;
		/// <summary>
		/// How many lines of Host.Printed have already been returned.
		/// </summary>
		int printed;
		/// <summary>
		/// Last pointer position and whether it was down; release, move and scratch reuse them.
		/// </summary>
		Vector3 pointer;
		bool down;

		public Session(string dataFolder, int? seed = null)
		{
			var en = (CultureInfo)CultureInfo.GetCultureInfo("en-US").Clone();
			en.NumberFormat.NumberDecimalDigits = 2; // this machine's culture data says 3; the phone shows 2
			CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = en;
			Scenes.RegisterAll();
			Host.Reset(dataFolder);
			PlayGamesPlatform.Reset();
			// Seeding before Host.Start makes any random draws from the menu's start onward follow
			// the seed.
			if (seed != null) UnityEngine.Random.InitState(seed.Value);
			Host.Start("Menu");
			Host.Frame();
		}

		// What changed since the last call: the scene, new or changed texts, printed lines.
		public List<string> Changes()
		{
			var lines = new List<string>();
			if (Host.SceneName != scene) lines.Add("scene: " + (scene = Host.SceneName));
			var now = Texts(Host.SceneObjects);
			// Objects that vanished are not reported. Because seen is replaced by this snapshot,
			// an object that is hidden and shown again is reported again, even with the same text.
			foreach (var p in now)
				if (!seen.TryGetValue(p.Key, out string old) || old != p.Value) lines.Add(Line(p.Key, p.Value));
			seen = now;
			lines.AddRange(Host.Printed.Skip(printed));
			printed = Host.Printed.Count;
			return lines;
		}

		public List<string> Run(string line)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) return new List<string>();
			// The command is the text before the first space: "touch 120 300" gives cmd touch, arg
			// "120 300" and a = ["120", "300"].
			int sp = line.IndexOf(' ');
			string cmd = sp < 0 ? line : line.Substring(0, sp), arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			string[] a = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			var errors = new List<string>();
			try
			{
				switch (cmd)
				{
					// show returns its listing directly, so it steps no frame and leaves the
					// change tracking untouched.
					case "show": return Show(arg);
					case "click": errors.AddRange(Click(arg)); break;
					// A missing coordinate throws IndexOutOfRangeException and a non-number throws
					// FormatException; both become "bad arguments for" the command below.
					case "touch": Point(F(a[0]), F(a[1]), true); Host.Frame(); break;
					// Without a duration the move still takes one frame.
					case "move": Move(F(a[0]), F(a[1]), a.Length > 2 ? F(a[2]) : 0); break;
					case "release": Point(pointer.x, pointer.y, false); Host.Frame(); break;
					case "scratch": errors.AddRange(Scratch()); break;
					case "tilt": var acc = Host.Acceleration; acc.z = F(a[0]); Host.Acceleration = acc; Host.Frame(); break;
					case "wait": Host.Run(F(a[0])); break;
					case "gui": Host.ClickGui(arg); Host.Frame(); break;
					case "pause": case "resume": Host.Pause(cmd == "pause"); Host.Frame(); break;
					case "quit": Host.Quit(); Host.Frame(); break;
					case "seed": UnityEngine.Random.InitState(int.Parse(a[0])); Host.Frame(); break;
					// A literal backslash-n typed in the command becomes a real newline.
					case "peer": Peer(arg.Replace("\\n", "\n")); Host.Frame(); break;
					default: return new List<string> { "error: unknown command " + cmd };
				}
			}
			catch (Exception e)
			{
				errors.Add("error: " + (e is IndexOutOfRangeException || e is FormatException ? "bad arguments for " + cmd : e.GetType().Name + ": " + e.Message));
			}
			if (Host.SceneName != scene) Host.Frame(); // a new scene's Start runs before its first Update, as Unity shows it
			errors.AddRange(Changes());
			return errors;
		}

		// The current text of the first active object with that name (null when it has none).
		public string Text(string objectName)
		{
			var go = Host.Find(objectName);
			if (go == null) return null;
			// A Text component takes precedence over a TextMesh on the same object.
			return go.GetComponent<Text>()?.text ?? go.GetComponent<TextMesh>()?.text;
		}

		/// <summary>
		/// Parsing with the invariant culture reads "1.5" the same whatever culture is current.
		/// </summary>
		static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		/// <summary>
		/// Line breaks are folded so one object stays on one line: "a\r\nb" becomes "name: a | b".
		/// </summary>
		static string Line(GameObject go, string text) => go.name + ": " + text.Replace("\r", "").Replace("\n", " | ");

		static Dictionary<GameObject, string> Texts(IEnumerable<GameObject> objects)
		{
			var d = new Dictionary<GameObject, string>();
			foreach (var go in objects)
			{
				// Destroyed and inactive objects are skipped, and a null text is recorded as
				// empty.
				if (go == null || !go.activeInHierarchy) continue;
				var t = go.GetComponent<Text>();
				var m = go.GetComponent<TextMesh>();
				if (t != null) d[go] = t.text ?? "";
				else if (m != null) d[go] = m.text ?? "";
			}
			return d;
		}

		List<string> Show(string name)
		{
			var objects = Host.SceneObjects;
			GameObject root = null;
			if (name != "")
			{
				root = Host.Find(name);
				if (root == null) return new List<string> { "error: no active object " + name };
				var under = new List<GameObject>();
				// A depth-first walk collects the root and all its descendants, active or not.
				// Texts then drops the inactive ones, while Setting still reads them.
				void Walk(Transform t) { under.Add(t.gameObject); for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i)); }
				Walk(root.transform);
				objects = under;
			}
			var lines = Texts(objects).Select(p => Line(p.Key, p.Value)).ToList();
			// Only a named root gets its look; settings are listed for every object under it.
			if (root != null) lines.AddRange(Look(root).Concat(objects.SelectMany(Setting)));
			return lines;
		}

		// A dropdown's chosen option (0 first) and a toggle's tick, as the settings panel shows them.
		static IEnumerable<string> Setting(GameObject go)
		{
			var d = go.GetComponent<Dropdown>();
			if (d != null) yield return go.name + ": option " + d.value;
			var t = go.GetComponent<Toggle>();
			if (t != null) yield return go.name + ": " + (t.isOn ? "on" : "off");
		}

		// What a player sees of an object that shows no text: its picture, its flare, its camera's shape.
		static IEnumerable<string> Look(GameObject go)
		{
			var r = go.GetComponent<Renderer>();
			var tex = r?.material.mainTexture;
			// A 4x4 texture named DefaultPortrait reads "picture DefaultPortrait 4x4"; an unnamed
			// one reads "picture 4x4".
			if (r != null) yield return go.name + ": picture " + (tex == null ? "none" : (string.IsNullOrEmpty(tex.name) ? "" : tex.name + " ") + tex.width + "x" + tex.height);
			var flare = go.GetComponent<LensFlare>();
			if (flare != null) yield return go.name + ": flare colour " + flare.color.r + "," + flare.color.g + "," + flare.color.b;
			var cam = go.GetComponent<Camera>();
			// An aspect of 1.7777778 is printed as 1.7778.
			if (cam != null) yield return go.name + ": aspect " + cam.aspect.ToString("0.####");
		}

		static IEnumerable<string> Click(string name)
		{
			var buttons = Host.SceneObjects.Where(g => g != null && g.name == name && g.activeInHierarchy)
				.Select(g => g.GetComponent<Button>()).Where(b => b != null).ToList();
			// Among several active buttons with the name, the first interactable one is clicked.
			// The error tells a missing button apart from a disabled one.
			var button = buttons.FirstOrDefault(b => b.interactable);
			if (button == null)
				return new[] { "error: " + (buttons.Count == 0 ? "no active button " : "button is not interactable: ") + name };
			button.onClick.Invoke();
			Host.Frame();
			return new string[0];
		}

		void Point(float x, float y, bool isDown)
		{
			pointer = new Vector3(x, y, 0);
			down = isDown;
			Host.Pointer(pointer, isDown);
		}

		void Move(float x, float y, float seconds)
		{
			var from = pointer;
			// The move takes at least one frame, and the pointer moves in equal steps, reaching
			// the target on the last. For example, 0.1 s at a 0.02 s step is 5 frames at 1/5 up to
			// 5/5 of the way. The down state is kept throughout.
			int frames = Math.Max(1, (int)Math.Round(seconds / Host.FrameStep));
			for (int i = 1; i <= frames; i++)
			{
				var p = Vector3.Lerp(from, new Vector3(x, y, 0), (float)i / frames);
				Point(p.x, p.y, down);
				Host.Frame();
			}
		}

		// Drags the finger over each scratchable cover on screen until none is left (capped).
		IEnumerable<string> Scratch()
		{
			var cam = Camera.main;
			if (cam == null) return new[] { "error: no main camera" };
			// Each cover is tried once, so one whose collider stays enabled after its 1200 frames
			// does not stall the loop.
			var skipped = new HashSet<GameObject>();
			int frames = 0;
			// The 20000 cap is checked only between covers, so the total can pass it by one
			// cover's frames.
			while (frames < 20000)
			{
				var cover = Host.SceneObjects.FirstOrDefault(g => g != null && !skipped.Contains(g) && g.activeInHierarchy && g.name.StartsWith("Cover")
					&& g.GetComponent<Collider>() != null && g.GetComponent<Collider>().enabled && OnScreen(cam.WorldToScreenPoint(g.transform.position)));
				if (cover == null) break;
				var at = cam.WorldToScreenPoint(cover.transform.position);
				if (!down) { Point(at.x, at.y, true); Host.Frame(); frames++; }
				// Rubs back and forth 2 pixels each frame until the cover is destroyed, loses or
				// disables its collider, or 1200 frames pass.
				for (int i = 0; i < 1200 && cover != null && cover.GetComponent<Collider>() != null && cover.GetComponent<Collider>().enabled; i++, frames++)
				{
					Point(at.x + (i % 2 == 0 ? 2 : -2), at.y, true);
					Host.Frame();
				}
				skipped.Add(cover);
			}
			// The finger is lifted at the end, so a scratch leaves the pointer up.
			if (down) { Point(pointer.x, pointer.y, false); Host.Frame(); }
			return new string[0];
		}

		static bool OnScreen(Vector3 p) => p.x >= 0 && p.y >= 0 && p.x <= Host.ScreenWidth && p.y <= Host.ScreenHeight;

		static void Peer(string text)
		{
			// join is ignored while the opponent has already joined.
			if (text == "join") { if (!StandInOpponent.Joined) StandInOpponent.Join(); }
			else if (text == "leave") StandInOpponent.Leave();
			else StandInOpponent.Send(text);
		}
	}
}
