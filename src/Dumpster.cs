/*
 * Runs dumpster diving: each successful Dive spends energy and weariness, then starts one randomly
 * chosen event by name from Events. Most events roll a random number, write the outcome to Status,
 * and change energy, weariness, luck, scratch rate or money through the EnergyLevels and
 * Controls2_0 singletons. Secret is a timed sequence that offers a short window in which Jump
 * succeeds; Jump stops that sequence and branches on PortalOpen. Status returns to the text
 * captured in Awake after each dive.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class Dumpster : MonoBehaviour {

	public Text Status;
	public string _Default;

	// Store the coroutines in a list
	public List<string> Events;

	public GameObject _Bum;		// Spawns in whiskey bill

	public GameObject Main;
	public GameObject SecretObject ;
	public GameObject DiveButton;
	public GameObject SecretStoreBlue;
	bool PortalOpen;



	// Use this for initialization
	void Awake () {
		// Awake runs before OnEnable, so the scene's starting text is captured before OnEnable
		// writes it back.
		_Default = Status.text ;
	}

	/// <summary>
	/// Resets the view each time the object is shown, which undoes a Secret sequence that was
	/// stopped partway.
	/// </summary>
	void OnEnable()
	{
		Status.text = _Default;
		DiveButton.SetActive (true);
		SecretObject.SetActive (false);
	}

	public void Dive()
	{
		AdBehaviour._AdBehaviour.ShowInterstitial (0.5f);

		// A dive needs more than 25 energy and more than 2 weariness, and it costs 10 energy and
		// 0.5 weariness.
		if (EnergyLevels._EnergyLevels.EnergyLevel > 25 && EnergyLevels._EnergyLevels.Weariness > 2) {
			EnergyLevels._EnergyLevels.EnergyLevel -= 10;
			EnergyLevels._EnergyLevels.Weariness -= 0.5f;
			EnergyLevels._EnergyLevels.UpdateEnergyBar ();
	
			// Picks one name from Events at random and starts it by name, so each entry must name
			// a member of this class.
			StartCoroutine (Events [UnityEngine.Random.Range (0, Events.Count)]);
	
			GooglePlay.sInstance.UnlockAchievement ("CgkI65SLjt8KEAIQBg");	//Unlock "Garbage Picker"
			//Success
		} else {
			Status.text = "You are not healthy enough to dive";
		}
		// The reset is scheduled whether or not the dive succeeded, so either message stays on
		// screen for five seconds.
		Invoke ("SetDefaultText", 5);

	}

	void SetDefaultText()
	{
		Status.text = _Default ;
	}

	void Nothing()
	{
		Status.text = "You didn't find anything";
	}


	void Candy()
	{
		// The integer overload of Random.Range excludes its maximum, giving 0 to 100. A roll above
		// 95 (five of 101 values) finds two Jacked Stacked bars, and a roll of 0 to 5 halves
		// energy.
		float roll = UnityEngine.Random.Range (0, 101);
		if (roll > 95) {
			Status.text = "You found two Jacked Stacked Candy Bars! Rejoice!";
			EnergyLevels._EnergyLevels.IncreaseEnergy (70);

		} else if (roll > 70) {
			//Above Median: Jacked Stacked
			Status.text = "You found a Jacked Stacked Candy Bars! Nice!";
			EnergyLevels._EnergyLevels.IncreaseEnergy (35);


		} else if (roll > 50) {
			//Loaded Chocolate Bar Godly
			Status.text = "You found two Loaded Chocolate Bar Godlys! MMM!";
			EnergyLevels._EnergyLevels.IncreaseEnergy (30);


		} else if (roll > 30) {
			// 100G's
			Status.text = "You found two 100G's Candy Bars! Sweet!";
			EnergyLevels._EnergyLevels.IncreaseEnergy (10);


		} else if (roll > 5) {
			//100g's
			Status.text = "You found a 100G's Candy Bar! Awesome sorta!";
			EnergyLevels._EnergyLevels.IncreaseEnergy (5);

		} else {
			Status.text = "You ate strange candy. You feel sick.";
			EnergyLevels._EnergyLevels.EnergyLevel /= 2;
		}

		EnergyLevels._EnergyLevels.UpdateEnergyBar ();


	}

	void Bum()
	{
		//Spawn in a whiskey bill to start the game
		transform.parent.GetComponent<AttachToCanvas> ().CreateInterface(0);

		// The handle is read only after CreateInterface(0) has run, and the item is set on the
		// Benjamin component of that interface's first child.
		GameObject _Interface = transform.parent.GetComponent<AttachToCanvas>().InterfaceHandle;


		_Interface.transform.GetChild (0).GetComponent<Benjamin> ().ItemToGive = "Sewer Key";

	}


	void Pills()
	{
		float roll = UnityEngine.Random.Range (0, 101);


		if (roll > 99) {
			Status.text = "You found a Zeus! HURRAY!";
			EnergyLevels._EnergyLevels.IncreaseWeariness (33);

		} else if (roll > 95) {

			Status.text = "You found Half a Zeus! Excellent!";
			EnergyLevels._EnergyLevels.IncreaseWeariness (20);


		} else if (roll > 85) {
			Status.text = "You found a Wide Awake! Awesome!";
			EnergyLevels._EnergyLevels.IncreaseWeariness (13);


		} else if (roll > 60) {
			Status.text = "You found a Max Caff! Congratulations!";
			EnergyLevels._EnergyLevels.IncreaseWeariness (5);


		} else if (roll > 50) {
			Status.text = "You found half a Max Caff! Decent!";
			EnergyLevels._EnergyLevels.IncreaseWeariness (5);

		} 


		else if (roll > 10) { //Nothing
			Status.text = "You didn't find anything"; 
			} else {
				Status.text = "Strange gunk rubs off onto your skin and gets strangely absorbed. A sudden wave of exhaustion overcomes you" ;
			// For rolls of 0 to 10, weariness above 5 is cut to 5 and anything lower is halved.
			if(EnergyLevels._EnergyLevels.Weariness > 5) {
				EnergyLevels._EnergyLevels.Weariness = 5 ;
			} else {
				EnergyLevels._EnergyLevels.Weariness /= 2 ;
			}
				
			}
				


	}




	void Money()
	{
		float roll = UnityEngine.Random.Range (0, 100.01f);

		// Tiers are tested rarest first against thresholds that scale with Luck. With Luck 10 the
		// thresholds are 1e-7, 1e-5, 0.001, 1 and 10, so a roll of 4.2 gives Jester's Quest and
		// any roll from 10 up finds only losing tickets.
		if (roll < 0.00000001f * Controls2_0._Controls.Luck) {
			Status.text = "You found unclaimed winning Highway Robbery tickets!";
			// Winnings go through IncrementMoneyRemote, the same path a scratched ticket takes.
			Controls2_0._Controls.IncrementMoneyRemote (Mathf.CeilToInt(UnityEngine.Random.Range (5, 5 * Controls2_0._Controls.Luck / 2 )) );
		} else if (roll < 0.000001f * Controls2_0._Controls.Luck) {
			Status.text = "You found unclaimed winning The Whole Cat and Caboodle tickets!";
			Controls2_0._Controls.IncrementMoneyRemote (Mathf.CeilToInt(UnityEngine.Random.Range (5, 4 * Controls2_0._Controls.Luck / 2 ) ));
		} else if (roll < 0.0001f * Controls2_0._Controls.Luck) {
			Status.text = "You found unclaimed winning G.E.O to C.E.O tickets!";
			Controls2_0._Controls.IncrementMoneyRemote (Mathf.CeilToInt(UnityEngine.Random.Range (5,3 * Controls2_0._Controls.Luck / 2)));
		} else if (roll < 0.1f * Controls2_0._Controls.Luck) {
			Status.text = "You found unclaimed winning Jerry's Jackpot tickets!";
			Controls2_0._Controls.IncrementMoneyRemote (Mathf.CeilToInt(UnityEngine.Random.Range (5,2 * Controls2_0._Controls.Luck / 25)));
		} else if (roll < 1f * Controls2_0._Controls.Luck) {
			Status.text = "You found unclaimed winning Jester's Quest tickets!";
			Controls2_0._Controls.IncrementMoneyRemote (Mathf.CeilToInt(UnityEngine.Random.Range (5, 1 * Controls2_0._Controls.Luck / 100)));
		} else {
			Status.text = "You found discarded losing lottery tickets!";
		}

	}

	void Goo()
	{
		// The integer range gives -9 to 8, while the float ranges are inclusive, so each
		// multiplier lies between 0.95 and 1.06.
		EnergyLevels._EnergyLevels.EnergyLevel += UnityEngine.Random.Range (-9, 9);

		EnergyLevels._EnergyLevels.Weariness *= UnityEngine.Random.Range (0.95f, 1.06f);
		Controls2_0._Controls.Luck *= UnityEngine.Random.Range (.95f, 1.06f);
		Controls2_0._Controls.ScratchRate *= UnityEngine.Random.Range (.95f, 1.06f);

		Status.text = "Inescapable mysterious Goo chases you and clings to your body. You feel funny" ;

	}


	IEnumerator Secret()
	{
		PortalOpen = false;
		// Local Coroutine
		DiveButton.SetActive (false);

		Status.text = "You see a portal open up before you. You may enter only during a brief period.";

		yield return new WaitForSeconds (1);
		//Set Portal
		SecretObject.SetActive (true);

		SecretObject.GetComponentInChildren<Button> ().interactable = true;

		// Integer bounds give a wait of 3, 4 or 5 seconds before the window opens; the window
		// itself lasts 0.5 to 1.1 seconds.
		yield return new WaitForSeconds (UnityEngine.Random.Range(3, 6));
		// Open Portal
		Status.text = "The portal is open! Jump now!!" ;
		PortalOpen = true;

		yield return new WaitForSeconds (UnityEngine.Random.Range(0.5f, 1.1f));

		PortalOpen = false ;
		// Close Portal
		Status.text = "Maybe next time";

		SecretObject.GetComponentInChildren<Button> ().interactable = false;

		yield return new WaitForSeconds (2);
		Invoke ("SetDefaultText", 0);

		SecretObject.SetActive (false);
		DiveButton.SetActive (true);

	}

	// Essentially stops the Portal Code... could've also given it a time period to wait for the Jump before jumping automatically
	public void Jump() {

		// Stopping the Secret sequence first keeps it from closing the portal or resetting the
		// buttons after the jump result has started. PortalOpen is true only during the open
		// window.
		StopAllCoroutines ();

		if (PortalOpen) {
			StartCoroutine ("JumpSuccess");
		} else {
			StartCoroutine ("JumpFail");
		}



	}

	// Create Special Bum/Shopkeepr instead of spawning one of the non secret ones...
	IEnumerator JumpSuccess ()
	{
		SecretObject.SetActive(false);

		Status.text = "Entering portal...";

		yield return new WaitForSeconds (3); // Teleport into, set Secret openable to false and make new shopkeeper spawn


		DiveButton.SetActive (true);


		GooglePlay.sInstance.UnlockAchievement ("CgkI65SLjt8KEAIQDg"); // Unlock "Dump Raider"
		// Spawns entry 4 of the Loader's GameObjects after the three-second entry delay.
		Instantiate (Controls2_0._Controls.GetComponent<Loader>().GameObjects[4]);
	

	}

	IEnumerator JumpFail()
	{
		// What if you try to jump onto it early?

		SecretObject.SetActive (false);

		Status.text = "You fall into more garbage";

		// A failed jump halves energy, then restores the dive button after three seconds.
		EnergyLevels._EnergyLevels.EnergyLevel /= 2;
		EnergyLevels._EnergyLevels.UpdateEnergyBar ();

		yield return new WaitForSeconds (3); 
		Invoke ("SetDefaultText", 0);

		SecretObject.SetActive (false);
		DiveButton.SetActive (true);
		//closed entrace
	}


}
