/*
 * Fills a profile panel's text fields from the shared Controls2_0 and EnergyLevels instances and
 * refreshes them every second while enabled. Enabling also posts net worth to a leaderboard and
 * hides icons for items the player lacks. The buttons leave any multiplayer room before loading
 * the portrait scene, show toasts, and open the net worth board.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateProfile : MonoBehaviour {

	public Text ProfileText;
	public Text MoneyText;
	public Text EnergyText;
	public Text LuckText;
	public Text ScratchText;
	public Text AgeText;
	public Text KarmaText;
	public Text NetworthText;
	public Text PrayerPowerText;
	public Text PrayerBeadsText;
	public Text LevelText;

	public Transform CurInventory;

	void OnEnable() {
		// The method is found by name, so renaming UpdateProfileText breaks the refresh with no
		// compile error; the first call runs at once, then once a second.
		InvokeRepeating ("UpdateProfileText", 0.0f, 1f);

		GooglePlay.sInstance.PostToLeaderboard ((int)Controls2_0._Controls.Networth, "NETWORTH_LEADERBOARD_ID");

		IconDisplay ();
	}
	void UpdateProfileText () {

		LuckText.text = Controls2_0._Controls.Luck.ToString ("#,##0.##");
		MoneyText.text = Controls2_0._Controls.money.ToString ("C0");
		ScratchText.text = Controls2_0._Controls.ScratchRate.ToString ("N");
		// Both figures add WearinessTempMod before flooring, e.g. EnergyLevel 42.7 with a mod of 3
		// shows 45 Energy.
		EnergyText.text = Mathf.Floor(EnergyLevels._EnergyLevels.EnergyLevel + EnergyLevels._EnergyLevels.WearinessTempMod).ToString () + " Energy\nLoss Rate:\n" + Mathf.Floor(EnergyLevels._EnergyLevels.Weariness + EnergyLevels._EnergyLevels.WearinessTempMod).ToString () + " seconds";
		PrayerPowerText.text = Controls2_0._Controls.PrayerMultiplier.ToString ();
		PrayerBeadsText.text = Controls2_0._Controls.Beads.ToString ();
		AgeText.text = "Age:\n" + Controls2_0._Controls.Age.ToString ();
		LevelText.text = "Scratcher Level:\n" + Controls2_0._Controls.ScratcherExperienceLevel.ToString ();
		KarmaText.text = Controls2_0._Controls.Karma.ToString ();
		NetworthText.text = Controls2_0._Controls.Networth.ToString ("C0");
		
	}

	public void ChangePicture() {

		if (Controls2_0._Controls.GetComponent<ShopRoomManager> () != null) {
			Controls2_0._Controls.GetComponent<ShopRoomManager> ().LeaveRoom (); // leave multiplayer room if we're in one
		}

		// camera capture
		UnityEngine.SceneManagement.SceneManager.LoadScene("PortraitTake");


	}


	void IconDisplay() {
		// Stopping two short of childCount leaves the last two children visible; with 10 children,
		// indices 0 to 7 are checked.
		for (int i = 0; i < CurInventory.childCount - 2; i++) { // last two elements in icon list are "BackButton" and "WalletPanel"
			if (!Inventory._Inventory.InventoryOnHand.Contains (CurInventory.GetChild (i).name)) { // name isn't in inventory, dont display
				CurInventory.GetChild (i).gameObject.SetActive (false);
			}
		}
	}

	public void displayAttributeName(string s) {
		GooglePlay.sInstance.showToastOnUiThread (s);
	}

	public void View_NW_LB () {
		// When signed out, this only starts authentication, and the user must tap again to see the
		// board.
		if (GooglePlay.sInstance.Authenticated) {
			GooglePlay.sInstance.ShowLeaderboard ("NETWORTH_LEADERBOARD_ID");
		} else {
			GooglePlay.sInstance.Authenticate ();
		}
	}

}
