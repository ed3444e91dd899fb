// Plain stand-in for the Unity engine (no renderer, no sound device): Android's Java bridge.
// There is no Android here: calls are recorded, and startActivity prints the intent it was given.

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		/// <summary>Every call, as "class.method(args)".</summary>
		public static readonly List<string> Calls = new List<string>();
		readonly string cls;
		readonly object[] args;
		string action, type;
		readonly List<string> extras = new List<string>();

		public AndroidJavaObject(string className, params object[] args) { cls = className; this.args = args; }

		public void Call(string methodName, params object[] args) => Do(methodName, args);
		public T Call<T>(string methodName, params object[] args) => Result<T>(methodName, args, Do(methodName, args));
		public T CallStatic<T>(string methodName, params object[] args) => Result<T>(methodName, args, Do(methodName, args));

		/// <summary>A string field answers "class.field".</summary>
		public T GetStatic<T>(string fieldName) => Result<T>(fieldName, new object[0], null);

		// Intent setters give back the intent itself; anything else a new object named after the call.
		T Result<T>(string name, object[] a, AndroidJavaObject self)
		{
			if (typeof(T) == typeof(string)) return (T)(object)(cls + "." + name);
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)(self ?? new AndroidJavaObject(cls + "." + name, a));
			return default;
		}

		AndroidJavaObject Do(string m, object[] a)
		{
			Calls.Add(cls + "." + m + "(" + string.Join(", ", a) + ")");
			switch (m)
			{
				case "setAction": action = a[0]?.ToString(); return this;
				case "setType": type = a[0]?.ToString(); return this;
				case "putExtra": extras.Add(a[0] + "=" + a[1]); return this;
				case "startActivity":
					AndroidJavaObject i = (AndroidJavaObject)a[0];
					Host.Print("[android] startActivity action=" + i.action + " type=" + i.type + " extras: " + string.Join(", ", i.extras));
					break;
				case "show": Host.Print("[android] " + cls + ": " + string.Join(", ", args.Where(x => x is string || x is AndroidJavaObject j && j.cls == "java.lang.String"))); break;
			}
			return null;
		}

		/// <summary>An object made from arguments shows them (a parsed Uri shows its address).</summary>
		public override string ToString() => args.Length > 0 ? string.Join(",", args) : cls;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
