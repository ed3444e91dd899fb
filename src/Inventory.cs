using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// The player's items, read back from the files SaveLoad writes; other scripts reach it through
/// the static _Inventory set in Awake.
/// </summary>
public class Inventory : MonoBehaviour {

	public static Inventory _Inventory;

	public List<string> InventoryOnHand;
	public List<string> Swords;
	public List<string> Staves;
	public List<string> Shields;
	public List<string> Consumables;

	void Awake()
	{
		_Inventory = this;

		InventoryOnHand = ReadList ("Inventory");
		Swords = ReadList ("Swords");
		Staves = ReadList ("Staves");
		Shields = ReadList ("Shields");
		Consumables = ReadList ("Consumables");
	}

	// A missing file gives an empty list
	List<string> ReadList(string s)
	{
		string file = Path.Combine (Application.persistentDataPath, s);
		if (File.Exists (file)) {
			return new List<string> (File.ReadAllLines (file));
		}
		return new List<string> ();
	}
}
