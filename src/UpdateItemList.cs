using UnityEngine;
using UnityEngine.UI;

public class UpdateItemList : MonoBehaviour {

	public int InvIndex;
	// Use this for initialization
	void Start () {
		// Only list 0 is checked. Buttons whose child name is already in InventoryOnHand are
		// disabled, so owned items cannot be picked again.
		if (InvIndex == 0) { // disable the buttons of items that are already in the inventory
			for (int j = 0; j < this.transform.childCount; j++) {
				if (Inventory._Inventory.InventoryOnHand.Contains (transform.GetChild (j).name)) {
					transform.GetChild (j).GetComponent<Button> ().interactable = false;
				}
			}
		}
	}
}
