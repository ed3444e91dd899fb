using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// The gallery: tiles are copies of the hidden template, six to a row from screen (100, 1600), 176 pixels apart
		// (camera orthographicSize 6). A touched tile shows large with its buttons; Menu is always there.
		public static void Screenshots()
		{
			Services();
			var cam = Obj("Camera", null, "MainCamera");
			cam.transform.position = new Vector3(0, 0, -10);
			Add<Camera>(cam).orthographicSize = 6;
			var g = Add<global::Screenshots>(Obj("Gallery"));
			g.SsParent = Obj("Tiles").transform;
			g.Empty = Obj("Empty", null, null, false);
			Text("EmptyText", g.Empty.transform, "No screenshots yet");
			g.Screenshot = Box("Screenshot", null, new Vector3(-2.75f, 4, 0), Vector3.one);
			g.Screenshot.SetActive(false);
			g.FocusedScreenshot = Obj("FocusedScreenshot", null, null, false);
			Add<MeshRenderer>(g.FocusedScreenshot);
			var f = g.FocusedScreenshot.transform;
			Button("Left", f, g.OnLeft);
			Button("Right", f, g.OnRight);
			Button("Trash", f, g.OnTrash);
			Button("Share", f, g.OnShare);
			Button("Back", f, g.OnBack);
			Button("ToMenu", null, g.onMenu);
		}
	}
}
