using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	// What the store's parts share: the tickets and the panels are added to these.
	public class StoreParts
	{
		public GameObject Controls;
		public Controls2_0 Controls2;
		public Transform Canvas;
	}

	public static partial class Scenes
	{
		public static void Store()
		{
			var s = StoreCore(false);
			StoreTickets(s);
			StorePanels(s);
		}

		public static StoreParts StoreCore(bool multiplayer)
		{
			Services();
			var s = new StoreParts();
			return s;
		}
	}
}
