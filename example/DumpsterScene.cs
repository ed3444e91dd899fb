using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// Broke: the dumpster. The panel with the story, the status and the buttons shows after 3 s.
		public static void Dumpster()
		{
			Services();
			var d = Add<DumpsterGameOver>(Obj("DumpsterGameOver"));
			d.light = Add<Light>(Obj("Light"));
			d.main = Obj("Main", null, null, false);
			d.text = Text("StoryText", d.main.transform);
			d.status = Text("StatusText", d.main.transform);
			Button("Search", d.main.transform, d.SearchDumpster);
			Button("ReturnToStore", d.main.transform, d.ReturnToStore);
			Button("ToMenu", d.main.transform, d.ToMenu);
		}
	}
}
