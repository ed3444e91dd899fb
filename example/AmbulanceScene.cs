using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// Out of energy: the ambulance drives off with its wheels turning; Menu and Quit are OnGUI buttons.
		public static void Ambulance()
		{
			Services();
			var a = Obj("Ambulance");
			Add<Rigidbody>(a);
			Add<GameOver>(a);
			foreach (var name in new[] { "FrontWheel", "BackWheel" })
			{
				var w = Obj(name);
				Add<Rigidbody>(w);
				Add<WheelRotate>(w);
			}
		}
	}
}
