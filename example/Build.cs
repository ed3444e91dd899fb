using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	// Helpers every scene builder uses: objects, UI, placeholders for missing art, prefabs, data.
	public static partial class Scenes
	{
		public static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent);
			if (tag != null) go.tag = tag;
			if (!active) go.SetActive(false);
			return go;
		}

		public static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

		public static Text Text(string name, Transform parent, string text = "")
		{
			var t = Add<Text>(Obj(name, parent));
			t.text = text;
			return t;
		}

		public static TextMesh TextMesh(string name, Transform parent, string text = "")
		{
			var t = Add<TextMesh>(Obj(name, parent));
			t.text = text;
			return t;
		}

		// A UI button whose onClick calls the handler, as a persistent listener set in the editor does.
		public static Button Button(string name, Transform parent, Action onClick)
		{
			var go = Obj(name, parent);
			Add<Image>(go).sprite = Blank();
			var b = Add<Button>(go);
			if (onClick != null) b.onClick.AddListener(() => onClick());
			return b;
		}

		public static Image Image(string name, Transform parent, Sprite sprite = null)
		{
			var i = Add<Image>(Obj(name, parent));
			i.sprite = sprite ?? Blank();
			return i;
		}

		public static AudioClip Clip(string name) => new AudioClip { name = name };

		public static Sprite Blank() => Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));

		// A touchable world object (ticket covers, cards...): box collider of that size and a renderer.
		public static GameObject Box(string name, Transform parent, Vector3 pos, Vector3 size)
		{
			var go = Obj(name, parent);
			go.transform.position = pos;
			Add<BoxCollider>(go).size = size;
			Add<MeshRenderer>(go);
			return go;
		}

		public static GameObject Prefab(string name) => Host.Prefab(name);

		public static TextAsset Data(string resource) => Resources.Load<TextAsset>(resource);

		// The kept services every scene uses; the menu normally creates them once.
		public static void Services()
		{
			if (GooglePlay.sInstance == null) Add<GooglePlay>(Obj("GooglePlay"));
			if (AdBehaviour._AdBehaviour == null) Add<AdBehaviour>(Obj("Ads"));
		}
	}
}
