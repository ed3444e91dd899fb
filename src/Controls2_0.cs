using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

using System;
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography;

using UnityEngine.UI;

/// <summary>
/// Holds the shop's money, stats and curio counters; other scripts reach it through the static
/// _Controls set in Awake.
/// </summary>
public class Controls2_0 : MonoBehaviour {

	public long DisplayMoney;            // This is just what is shown on the screen... it increments
	public long money ; 	// Save this
	public float ScratchRate ; 	// Save this
	public int Karma ; 		// Only affected during multiplayer
	public long Fame ;		// Save this
	public int Age ;		// Save this
	public float Luck ; 		// Save this
	public int Beads ;		// Save this
	public List<AudioClip> AudioClips;
	public Text Mode ;
	public string mode ;
	public Transform CurioIcons ;


	bool won ; 		// This should always be false at load game
	public GameObject UncleSam; 		// Drag the Uncle Sam here
	public AudioClip BuySomething; 		//Sound of cash registering, drag into here
	public List<AudioClip> CandybarsSounds; 		//Sound of eating a candybar, drag into here
	public List<AudioClip> PillSounds; 		//Sound of taking pills, drag into here

	public List<AudioClip> WinningSounds; 		//Sounds of winning, drag into here

	public AudioClip CantAfford;
	public Text MoneyText ; // set this to the Canvas->MoneyText

	public List<string> Inventory;
	public static Controls2_0 _Controls;
	// Curio data goes here, just a value that determines if it affects anything that day

	public int Calculator; 		// Upon purchase, have curio item set value to true if curio bought
	public int Glasses ; 		// Upon purchase, have curio item set value to true if curio bought
	public int BarcodeScanner ; 	// Upon purchase, have curio item set value to true if curio bought


	/// <summary>
	/// Reset to zero each time a beggar spawns.
	/// </summary>
	int beggarCounter ; 	// Increased on every payout, spawns a beggar once it passes a fame based limit

	public List<GameObject> Views;
	public List<GameObject> Tickets;

		public long TaxableIncome; 		// If 1000 spawn in the tax man
	public int TaxCounter; 		// Incremented only in IncreaseMoney;

	public int PrayerMultiplier;
	public bool isMultiplayer ;

	public GameObject CurrentTicket ; 
	public Image ScratcherExperienceImage;
	public float ScratcherExperience ;
	public int ScratcherExperienceLevel ;
	public float ScratcherExperienceToNextLevel ;
	public TextAsset LevelupData ;

	public long Networth ;

	public ParticleSystem MoneySystem;

	public AudioSource AS ;

	public Sprite ProfilePic ;
	public string StringURL ;


	public bool isAutosave = false;

	public GameObject MoneyShow ; 

	void Awake()
	{
		// Adds one on every Awake, on top of whatever value the inspector or loader set.
		Luck += 1 ;
		_Controls = this ;
		if(isMultiplayer == false)
		{
			isAutosave = true ;
		}

		else
		{
			isAutosave = false ;
		}


		if (System.IO.File.Exists (Application.persistentDataPath + "/" + "Portrait" + ".png")) {
			byte[] fileData;              
			fileData = System.IO.File.ReadAllBytes (Application.persistentDataPath + "/" + "Portrait" + ".png");
			Texture2D tex2D = new Texture2D (64, 64, TextureFormat.ARGB32, false);
			tex2D.LoadImage (fileData);

			ProfilePic = Sprite.Create (tex2D, new Rect (0.0f, 0.0f, tex2D.width, tex2D.height), new Vector2 (0.5f, 0.5f), 1000.0f) ;
		
			string[] StringDataLocation = System.IO.File.ReadAllLines (Application.persistentDataPath + "/" + "IconURLS");
			try
			{
				// The third line of IconURLS holds an index into the same file; a missing line or
				// bad number leaves StringURL empty.
				StringURL = StringDataLocation[int.Parse(StringDataLocation[2])];
			}


			catch
			{
				StringURL = "" ; 
			}
		

		}
	}

	public void OnApplicationQuit()
	{
	}
		
	void OnApplicationPause(bool isPaused)
	{
	}

	public void ToggleAutosave()
	{
		if (isMultiplayer == false) {
			isAutosave = !isAutosave;
		}
	}

	public void DisableAutosave()
	{
		isAutosave = false;
	}

	public void ShowEarningsOnScreen(int amount)
	{
		if (Calculator > 0)
		{
			GameObject go =  Instantiate(MoneyShow);
			go.transform.SetParent(this.transform);
			go.transform.SetAsFirstSibling() ; 

			go.GetComponent<Text>().text = amount.ToString("C0");
		}
	}

	// Use this for initialization
	void Start () {
		// Sync the counter first so the count-up in IncrementMoney starts from the stored balance.
		DisplayMoney = money ; 
		UpdateMoney ();
		if (mode != "Hardcore") {
			ScratchRate += 1;
			string[] lines = LevelupData.text.Split ('\n');

			// Each level-data line is comma separated: column 0 is experience needed, columns 3
			// and 4 are read here, while level-ups read columns 1 and 2. A level row plus the next
			// one must exist, or the index throws.
			string[] currentLines = lines [ScratcherExperienceLevel].Split (',');
			Luck += float.Parse(currentLines[3]);
			ScratchRate += float.Parse(currentLines[4]);

			currentLines = lines [ScratcherExperienceLevel + 1].Split (',');
			ScratcherExperienceToNextLevel = int.Parse (currentLines [0]);

			// ScratcherExperienceToNextLevel must be non-zero here, or the fill becomes infinite
			// or NaN.
			ScratcherExperienceImage.fillAmount = ScratcherExperience / ScratcherExperienceToNextLevel;

		}

		if (mode == "Normal")
		{
			Mode.color = new Color(255f/255f,127f/255f,80f/255f);
		}

		if (mode == "Hard")
		{
			Mode.color =  Color.red;
		}

		if (mode == "Hardcore")
		{
			Mode.color =  Color.white;

		}
	}

	public void OnBuyCandyBar(string s) // Candybar energy replenish
	{
		string[] sArray = s.Split (',');
		// Strictly greater, so the player can never spend down to exactly zero; tickets use >= and
		// can.
		if (money > int.Parse (sArray [0])) {

			money -= int.Parse (sArray [0]);
			DisplayMoney = money;
			UpdateMoney ();

			EnergyLevels._EnergyLevels.IncreaseEnergy (float.Parse (sArray [1]));
			AudioSource.PlayClipAtPoint (CandybarsSounds [UnityEngine.Random.Range (0, CandybarsSounds.Count)], Camera.main.transform.position);

			IncrementAchievement ("CgkI65SLjt8KEAIQFg");

		} else {
			AudioSource.PlayClipAtPoint (CantAfford, Vector3.zero);
		}


	}

	public void OnBuyPills(string s) // Pill weariness boost for energy
	{
		string[] sArray = s.Split (',');
		if (money > int.Parse (sArray [0])) {
			money -= int.Parse (sArray [0]);
			DisplayMoney = money;
			UpdateMoney ();

			EnergyLevels._EnergyLevels.IncreaseWeariness (int.Parse (sArray [1]));
			IncrementAchievement ("CgkI65SLjt8KEAIQEQ");
			AudioSource.PlayClipAtPoint (PillSounds [UnityEngine.Random.Range (0, PillSounds.Count)], Camera.main.transform.position);

		} else {
			AudioSource.PlayClipAtPoint (CantAfford, Camera.main.transform.position);

		}


	}


	public void OnBuyLuckItem(string s) // Price, luck bonus and curio icon index, separated by commas
	{
		string[] sArray = s.Split (',');
		if (money > int.Parse (sArray [0])) {

			money -= int.Parse (sArray [0]);
			DisplayMoney = money;


			Luck += int.Parse (sArray [1]);
			// The third field is a child index of CurioIcons; an index out of range throws after
			// money and Luck have already changed.
			CurioIcons.GetChild (int.Parse (sArray [2])).gameObject.SetActive (true);

			UpdateMoney ();


		} else {
			AudioSource.PlayClipAtPoint (AudioClips[7], Camera.main.transform.position);

		}

	}






	// money value gets adjust through IncrementMoney at the end..
	// DisplayMoney is to show a count up

	public void UpdateMoney(int amount = 0) {
		// The "+ amount" suffix only appears while at least one Calculator curio is owned.
		if (amount > 0) {
			if (Calculator > 0) {
				MoneyText.text = DisplayMoney.ToString ("C0") + " + " + amount.ToString ("C0");
			} else {
				MoneyText.text = DisplayMoney.ToString ("C0") ;
			}
		} else {
			MoneyText.text = DisplayMoney.ToString ("C0");
		}
	}



	public void OnClickPaul() {
		AudioSource.PlayClipAtPoint (BuySomething, Camera.main.transform.position);
	}


	public void onBuyTicket(string s) {


		string[] sArray = s.Split (',');
		// Allows spending the last dollar; with nothing won afterward, isBroke can then send the
		// player to the dumpster.
		if (money >= int.Parse (sArray [0])) {


			// The ticket prefab is created before the price is taken; a bad index throws with
			// money untouched.
			CurrentTicket =  Instantiate (Tickets [int.Parse (sArray [1])]);


			money -= int.Parse (sArray [0]);
			DisplayMoney = money;
			UpdateMoney ();
			// Disabling this component means the next enable re-runs OnEnable and its broke check.
			this.enabled = false;

			// Save game
			if (isMultiplayer == false) {
				SaveLoad.SaveGame ();
			}
		}
		else
		{
			AudioSource.PlayClipAtPoint (CantAfford, Camera.main.transform.position);

		}
	}


	// Handles all functions that are related to incrementing money
	// Showing earnings, managing experience
	// Spawns in taxman and begger 
	public IEnumerator IncrementMoney(int amount, bool DisableNotifications) {
		//Happens by the end of the scratch-off game
		Fame +=  amount / 1000;

		_Beggar (DisableNotifications);
		UpdateMoney(amount);

		// uint.Parse throws on a negative amount, ending the coroutine before money is added.
		GooglePlay.sInstance.IncrementEvent ("CgkI65SLjt8KEAIQKQ", uint.Parse (amount.ToString())   );//Increment all earnings!
		if (isMultiplayer == false && amount > 0) {
			

			if (GetComponent<ShopRoomManager> ().roomConnected) {
				GetComponent<ShopRoomManager> ().ExclaimVictory (amount);
			}
		}


		// One-second pause before the balance changes, leaving time for the ticket to disappear.
		yield return new WaitForSeconds (1);

		money += amount;


		// Hard cap on the balance; zeroing amount skips the count-up animation.
		if (money > 99999999999999999) {
			money = 99999999999999999; 
			amount = 0;
		}

		if (isMultiplayer == false) {
			SaveLoad.SaveGame ();
		}

		// Each step moves a tenth of the remainder: 1000 shows 100, then 90, 81... until under 10,
		// when the display snaps to money.
		while (amount > 0) {
				
			DisplayMoney += amount / 10;
			amount	-= amount / 10;

			if (amount < 10) {
				//The remainders of the divison
				DisplayMoney = money;
				amount = 0; 
			} 


			UpdateMoney(amount); //Show money only increments... don't show decrements just in case!
			yield return new WaitForSeconds (Time.deltaTime / 10000);
		}
			
		// Only cleared after the count-up, so isBroke sees a win as pending during the animation.
		won = false;


		//Save the game after appropriate money incrementing etc 


		if (isMultiplayer == false) {
			SaveLoad.SaveGame ();
		}
	}


	public void IncrementMoneyRemote(int amount, bool DisableNotifications = false) {
		//Wait for it to dissappear before incrementing money
		if (CurrentTicket != null) {
			Destroy (CurrentTicket);
		}
		CurrentTicket = null;

		if (amount > 0) {
			won = true;

			if (MoneySystem.isPlaying == false && GameSettings._GameSettings.FallingMoney  ) {
				ParticleSystem.EmissionModule emission = MoneySystem.emission;
				// Emission grows with the square of ln(amount): 1000 gives about 47.7.
				emission.rateOverDistance = Mathf.Pow(Mathf.Log(amount) , 2);
				MoneySystem.Play ();

			}

			if (AS.isPlaying == false) {		// Play winning sounds
			    	AS.clip = WinningSounds [UnityEngine.Random.Range (0, WinningSounds.Count)];

				AS.Play ();
			}

			if (amount > 99999) {
				// Show big one achievement
				GooglePlay.sInstance.UnlockAchievement("CgkI65SLjt8KEAIQHQ");
			} else if (amount > 9999) {
				GooglePlay.sInstance.UnlockAchievement("CgkI65SLjt8KEAIQHA");

			} else { // Show a medium small won or no achievment
				GooglePlay.sInstance.UnlockAchievement("CgkI65SLjt8KEAIQHg");

			}


		}

		// Losses (amount 0) still count toward TaxCounter, so the tax check runs after 30 turn-ins
		// either way.
		TaxableIncome += amount;
		TaxCounter += 1;
		StartCoroutine (IncrementMoney (amount, DisableNotifications));

		if (TaxCounter > 30 && isMultiplayer == false && mode != "Casual") {

			// Total income of 1000 or less over the window clears the counters; above that the tax
			// man shows, and past 40 turn-ins jail follows five seconds later.
			if (TaxableIncome > 1000) {
				
				UncleSam.SetActive (true); //spawn in Uncle sam!
				AudioSource.PlayClipAtPoint (AudioClips [2], Vector3.zero); 
				// GO TO JAIL GO TO JAIL!
				if (DisableNotifications == false) {
					Instantiate (GetComponent<Loader> ().GameObjects[6]); //Spawn in the big jail man
				}
				if (TaxCounter > 40) {
					GetComponent<ShopRoomManager> ().SufferedTerribleFate (2); //Jail
					Invoke ("JailTime", 5);

				}
			} else {
				TaxableIncome = 0;
				TaxCounter = 0; 
			}
		}

		else if (amount > Luck) { //if money greater than luck play highscore sound!
			AudioSource.PlayClipAtPoint (AudioClips [1], Camera.main.transform.position); //Highscore sound
		}

		// Lastly deal with experience... you don't have to worry about multiplayer or hardcore mode
		if (mode != "Hardcore" && mode != "Casual" && isMultiplayer == false) { //Do experience progress...
			ScratcherExperience += 1; //1 experience earned every scratchoff turned in...


			ScratcherExperienceImage.fillAmount = ScratcherExperience / ScratcherExperienceToNextLevel;


			// Leftover experience is discarded on level-up rather than carried over.
			if (ScratcherExperience >= ScratcherExperienceToNextLevel) {
				ScratcherExperienceLevel += 1;
				string[] lines = LevelupData.text.Split ('\n');

				string[] currentLines = lines [ScratcherExperienceLevel].Split (',');
				Luck += float.Parse(currentLines[1]);
				ScratchRate += float.Parse(currentLines[2]);

				currentLines = lines [ScratcherExperienceLevel + 1].Split (',');
				ScratcherExperienceToNextLevel = float.Parse (currentLines [0]);


				ScratcherExperience = 0;
				ScratcherExperienceImage.fillAmount = 0;

				//Level up bonus! Scratch rate and Luck
				if (DisableNotifications == false) {
					Instantiate (GetComponent<Loader> ().GameObjects [8]);
				}
			}

		}
	}


	// Use this when you picked a fight with Paul, caps your energy at six
	public void FightPaul() {
		if (EnergyLevels._EnergyLevels.EnergyLevel > 6) {
			EnergyLevels._EnergyLevels.EnergyLevel = 6;
		}
	}

	public void ReturnToMenu() {
		if (isMultiplayer == false) {
			SaveLoad.SaveGame ();
		}
		SceneManager.LoadScene (0);
	}

	public void OnChangePicture() {
		if (isMultiplayer == false) {
			SaveLoad.SaveGame ();
		}

		SceneManager.LoadScene("PortraitTake");

	}

	void OnEnable()
	{
		// Invoked instead of called directly, so the broke check runs after this enable finishes.
		Invoke ("Stall", 0);
					Debug.Log("GO");
	}

	void Broke()
	{
		Debug.Log("Get out noob");
		AudioSource.PlayClipAtPoint (AudioClips [3], Camera.main.transform.position);
		if (isMultiplayer == false) {
			SaveLoad.SaveGame ();
			GetComponent<ShopRoomManager>().SufferedTerribleFate(0);
		}
		Invoke ("GoToDumpster", 5);
	}

	void JailTime()
	{
		Debug.Log("Get out noob");
		if (isMultiplayer == false) {
			SaveLoad.SaveGame ();
		}
		SceneManager.LoadScene("Prison");
	}

	void GoToDumpster()
	{

		SceneManager.LoadScene("Dumpster");

	}


	void Stall()
	{
		if (isBroke ()) 
		{
			Invoke ("Broke", 0);
		}
	}

	bool isBroke() 
	{
		// Exactly zero with no win in progress counts as broke; any positive balance does not.
		if (money == 0 && won == false) {

			return true;

		} else {
			return false ;
		}
	}

	void IncrementAchievement(string ID)
	{
		if(GooglePlay.sInstance.Authenticated)
		{
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(ID, 1, (bool success) => { });
		}
	}

	void _Beggar(bool DisableNotifications)
	{
		
		beggarCounter += 1;

		// Threshold shrinks as fame grows: fame 0 needs 100003 payouts, fame 999 needs 103.
		if (beggarCounter > 100000 / (Fame + 1) + 2 && DisableNotifications == false) {
				beggarCounter = 0;
				Instantiate (GetComponent<Loader> ().GameObjects [5]);


		}
	}



	public void ManageKarma()	//Fixes Karma so that it doesn't go below 0 or above 100
	{
		if (Karma > 100) {
			Karma = 100 ; 
		}

		if (Karma < 0) {
			Karma = 0; 
		}
	}

	public void Create(string s)
	{
		Transform prefab = Resources.Load<Transform>(s);
		Transform clone = Instantiate<Transform>(Resources.Load<Transform>(s));

		clone.parent = transform;
		prefab = clone;
	}

	public void ViewLeaderboards()
	{
		if (GooglePlayGames.PlayGamesPlatform.Instance.RealTime.IsRoomConnected() == false) {
			GooglePlay.sInstance.showLBs ();
		}
		// Flips autosave on every call, so each visit toggles it back and forth; multiplayer is
		// never affected.
		ToggleAutosave();
	}

	public void ViewAchievements()
	{
		if (GooglePlayGames.PlayGamesPlatform.Instance.RealTime.IsRoomConnected() == false) {
			GooglePlay.sInstance.showAcheives ();
		} // We don't care if achievements are visited when connected... just not as important

	}

	public void ViewQuests()
	{
		ToggleAutosave();

		if (GooglePlayGames.PlayGamesPlatform.Instance.RealTime.IsRoomConnected() == false) {
			GooglePlay.sInstance.ViewQuests (null, null);
		}
	} 

}
