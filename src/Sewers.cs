/*
 * Runs the sewer area, which is gated by an inventory key and has its own balance, YellowMoney,
 * stored as the first line of a "Sewers" file. Awake loads that balance and hides the main money
 * text. OnEnable then adds any pending "CurrencyGain" from PlayerPrefs. PurchaseConsumable spends
 * the balance on consumables and saves both the balance and the inventory.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class Sewers : MonoBehaviour {
	public Text EntranceText;
	public GameObject Entrance;
	public GameObject Lobby;
	public string Key;
	bool HasKey;
	public Text YellowMoneyText;
	public long YellowMoney;

	//Game
	public int CurrentMaze;
	public Text ConsumableQuantity;

	void Awake () {
		HasKey = Inventory._Inventory.InventoryOnHand.Contains (Key);
		Controls2_0._Controls.MoneyText.gameObject.SetActive (false);
		if (File.Exists (System.IO.Path.Combine (Application.persistentDataPath, "Sewers"))) {
			string[] SewersStrings = File.ReadAllLines (System.IO.Path.Combine (Application.persistentDataPath, "Sewers"));
			YellowMoney = long.Parse (SewersStrings [0]);
		} else {
			YellowMoney = 0;
		}
		UpdateYellowMoneyText ();
	}

	public void OnEnter () {
		HasKey = Inventory._Inventory.InventoryOnHand.Contains (Key);
		if (HasKey) {
			EntranceText.text = "You enter the key and turn.\n*CLICK*\n SUCCESS! YOU'RE IN!";
			// Enter runs four seconds later, so the success message stays on screen before the
			// Entrance is swapped for the Lobby.
			Invoke ("Enter", 4);
		} else {
			EntranceText.text = "It's locked";
		}
	}

	void Enter () {
		Entrance.SetActive (false);
		Lobby.SetActive (true);
	}

	public void OnExit (){
		Controls2_0._Controls.MoneyText.gameObject.SetActive (true);
	}

	void OnEnable () {
		if (PlayerPrefs.HasKey ("CurrencyGain")) {
			// The key is deleted right after being added so the same gain is never counted twice,
			// and the new total is written straight to the file.
			YellowMoney += long.Parse (PlayerPrefs.GetInt ("CurrencyGain").ToString ());
			PlayerPrefs.DeleteKey ("CurrencyGain");
			File.WriteAllText (System.IO.Path.Combine (Application.persistentDataPath, "Sewers"), YellowMoney.ToString ());
			UpdateYellowMoneyText ();
		}
	}
	void UpdateYellowMoneyText () {
		YellowMoneyText.text = "$" + YellowMoney.ToString ();
	}
	/// <summary>
	/// Takes "index,cost", e.g. "2,500": with 800 YellowMoney it pays 500, leaving 300, and adds
	/// one to the count stored as a string in Consumables[2].
	/// </summary>
	public void PurchaseConsumable (string s) {
		string[] Split = s.Split (',');
		long CharmCost = long.Parse (Split [1]);
		if (YellowMoney >= CharmCost) {
			YellowMoney -= CharmCost;
			UpdateYellowMoneyText ();
			int ConsumableIndex = int.Parse (Split [0]);
			int Consumable = int.Parse (Inventory._Inventory.Consumables [ConsumableIndex]);
			Consumable++;
			Inventory._Inventory.Consumables[ConsumableIndex] = Consumable.ToString ();
			ConsumableQuantity.text = "You own " + Consumable.ToString ();
			File.WriteAllText (System.IO.Path.Combine (Application.persistentDataPath, "Sewers"), YellowMoney.ToString ());
			SaveInventory ();
		} else {
			ConsumableQuantity.text = "Sorry dude, no can do";
		}
	}

	public void SaveInventory () {
		SaveLoad.SaveConsumables ();
	}
}
