using UnityEngine;

namespace Example
{
	// The scene builders (one file each) and the build order; "Menu" is build index 0.
	public static partial class Scenes
	{
		public static void RegisterAll()
		{
			var scenes = new (string, Action)[] {
				("Menu", Menu), ("Store 3.0", Store), ("Dumpster", Dumpster), ("Ambulance", Ambulance), ("Prison", Prison),
				("PortraitTake", Portrait), ("Screenshots", Screenshots), ("Multiplayer", Multiplayer) };
			foreach (var (name, builder) in scenes) Host.RegisterScene(name, builder);
			Host.BuildOrder = scenes.Select(s => s.Item1).ToList();
		}
	}
}
