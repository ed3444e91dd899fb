using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits first on the Controls object: holds the prefabs the shop spawns and loads the saved game
/// after every Awake and before the other Starts.
/// </summary>
public class Loader : MonoBehaviour {

	public List<GameObject> GameObjects;	// 4 secret shopkeeper, 5 beggar, 6 jail man, 8 level-up notice

	void Start()
	{
		// Multiplayer rounds never save, so they start from the scene's values
		if (Controls2_0._Controls.isMultiplayer == false) {
			SaveLoad.LoadGame ();
		}
	}
}
