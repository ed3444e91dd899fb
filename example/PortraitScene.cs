using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// The world point under a screen pixel for a camera at the origin with orthographicSize 5.
		static Vector3 AtScreen(float x, float y) => new Vector3((x - Screen.width / 2f) * 10f / Screen.height, (y - Screen.height / 2f) * 10f / Screen.height, 0);

		// "PortraitTake": the webcam plane and six touch targets along the bottom, at screen x 90, 270 ... 990, y 300.
		public static void Portrait()
		{
			Services();
			var cam = Obj("Camera", null, "MainCamera");
			cam.transform.position = new Vector3(0, 0, -10);
			Add<Camera>(cam);
			var plane = Obj("Picture");
			plane.transform.position = new Vector3(0, 1, 0);
			plane.transform.localScale = new Vector3(2, 4, 1);
			Add<MeshRenderer>(plane);
			var w = Add<Webcampic>(plane);
			w.Picture = plane;
			w.Cat2D = new Texture2D(4, 4);
			w.Cat = w.Cat2D;
			string[] names = { "Switch", "Rotate", "Snap", "Skip", "FB", "G+" };
			for (int i = 0; i < names.Length; i++)
			{
				var b = Box(names[i], null, AtScreen(90 + 180 * i, 300), new Vector3(0.8f, 0.8f, 1));
				if (names[i] == "FB") w.Facebookpicture = b;
				if (names[i] == "G+") w.GooglePlusPicture = b;
			}
		}
	}
}
