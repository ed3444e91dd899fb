/*
 * Sells one-time shop items and beads by charging the shared Controls2_0 singleton and adding the
 * item's modifiers to its stats. In single player, Start disables the button when the item's Name
 * is already in the on-hand inventory. CurioPurchase charges, applies AddEffects, records
 * ownership, saves, and reports to achievements and any connected shop room.
 * CurioPurchaseWithoutSave only charges and applies effects. buyBeads prices each bead by how many
 * are already owned.
 */
using UnityEngine;
using UnityEngine.UI ; 
using System;


public class Curio : MonoBehaviour {

	public float LuckModifier;
	public float ScratchrateModifier;
	public int Cost;
	public string Name;
	public int index;

	public Button _Button ; 

	public int CalculatorMod;
	public int GlassesMod;
	public int BarcodeScannerMod;

	public int PrayerMultiplierMod;




	// Use this for initialization
	void Start () {

		if (Controls2_0._Controls.isMultiplayer == false) {	
			if(this.GetComponent<Button>() != null)
			{
				_Button = GetComponent<Button>();
				if (Inventory._Inventory.InventoryOnHand.Contains (Name)) {
					_Button.interactable = false;
				}
			}
		}



	}

	// If the money is more than the cost, then subtract cost and save game



	// Because we also need to add the curio to inventory...
	public void CurioPurchase() {
		// Money must be strictly above Cost: with 100 in hand and a Cost of 100, the purchase is
		// refused and the can't-afford sound plays.
		if (Controls2_0._Controls.money > Cost) {
			
			Controls2_0._Controls.money -= Cost;
			Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
			Controls2_0._Controls.UpdateMoney ();

			PlayerPrefs.SetInt (Name, 1); //Save this to a playerpref to show that it is purchased...

			AddEffects ();

			Inventory._Inventory.InventoryOnHand.Add(this.name);

			// Both saves come after the item is added to the inventory, so the saved inventory
			// includes it.
			SaveLoad.SaveGame();
			SaveLoad.SaveInventory();

			_Button.interactable = false;



			if (GooglePlay.sInstance.Authenticated) {

				// Only one achievement is granted per purchase: a luck bonus takes precedence over
				// calculator or glasses, which take precedence over scratch rate.
				if(LuckModifier > 0)
				{
					//Luck
					GooglePlay.sInstance.UnlockAchievement("CgkI65SLjt8KEAIQAg");

				} else if (CalculatorMod > 0|| GlassesMod > 0 )
				{

					//Cuioso
					GooglePlay.sInstance.UnlockAchievement("CgkI65SLjt8KEAIQEg");

				} else if (ScratchrateModifier > 0)
				{
					// Enhanced
					GooglePlay.sInstance.UnlockAchievement("CgkI65SLjt8KEAIQFQ");
				}

			}

			if (Controls2_0._Controls.GetComponent<ShopRoomManager> ().roomConnected) {
				Controls2_0._Controls.GetComponent<ShopRoomManager>().ExclaimVictory (this.name) ;
			}

		} else {
				AudioSource.PlayClipAtPoint (Controls2_0._Controls.CantAfford, Camera.main.transform.position);
		}



	}


	public void CurioPurchaseWithoutSave() {
		if (Controls2_0._Controls.money > Cost) {

			Controls2_0._Controls.money -= Cost;
			Controls2_0._Controls.UpdateMoney ();

			AddEffects ();

			_Button.interactable = false;

		} else {
			AudioSource.PlayClipAtPoint (Controls2_0._Controls.CantAfford, Vector3.zero);
		}



	}

	/// <summary>
	/// Adds each modifier to the matching running total on Controls2_0 and adds Cost to Networth,
	/// so every call stacks onto the previous totals.
	/// </summary>
	public void AddEffects()
	{
		Controls2_0._Controls.ScratchRate += ScratchrateModifier ;
		Controls2_0._Controls.Luck += LuckModifier ; // Usually a good deal of luck comes from this, alongside special achievements
		Controls2_0._Controls.Calculator += CalculatorMod ;
		Controls2_0._Controls.Glasses += GlassesMod ;
		Controls2_0._Controls.BarcodeScanner += BarcodeScannerMod ;
		Controls2_0._Controls.PrayerMultiplier += PrayerMultiplierMod ;
		// Purchasing items net worth...
		Controls2_0._Controls.Networth += Cost;
	}

	public void buyBeads() {
		long beadPrice;
		// The price is ten to the power of beads owned: zero beads costs 1 and three beads cost
		// 1000, and money must exceed that price.
		beadPrice = (long) (System.Math.Pow (10, Controls2_0._Controls.Beads));
		if (Controls2_0._Controls.money > beadPrice) {
			Controls2_0._Controls.money -= beadPrice;
			Controls2_0._Controls.DisplayMoney = Controls2_0._Controls.money;
			Controls2_0._Controls.UpdateMoney ();

			Controls2_0._Controls.Beads += 1;

			SaveLoad.SaveGame ();

		} else {
			AudioSource.PlayClipAtPoint (Controls2_0._Controls.CantAfford, Vector3.zero);
		}

	}

}
