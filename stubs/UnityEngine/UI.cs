// Plain stand-in for the Unity engine (no renderer, no sound device): the UI components, UnityEvent
// and the EventSystems namespace the scripts name.

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }

		// Instantiate copies a listener onto the copied target (remap gives the new target).
		internal UnityEvent Copy(Func<object, object> remap)
		{
			UnityEvent e = (UnityEvent)Activator.CreateInstance(GetType(), true);
			foreach (UnityAction a in calls)
			{
				object t = remap(a.Target);
				e.calls.Add(ReferenceEquals(t, a.Target) ? a : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), t, a.Method));
			}
			return e;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.black;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
		public Color color = Color.white;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Dropdown : Behaviour
	{
		public int value;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
}
