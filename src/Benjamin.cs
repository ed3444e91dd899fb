using UnityEngine;

/// <summary>
/// The bum of interface 0: his button gives ItemToGive to the player once.
/// </summary>
public class Benjamin : MonoBehaviour {

	public string ItemToGive;

	public void GiveItem()
	{
		if (!Inventory._Inventory.InventoryOnHand.Contains (ItemToGive)) {
			Inventory._Inventory.InventoryOnHand.Add (ItemToGive);
			SaveLoad.SaveInventory ();
		}
		Destroy (transform.parent.gameObject);
	}
}
