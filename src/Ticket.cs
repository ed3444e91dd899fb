using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Scratch ticket: draws winning numbers, lays out lucky numbers with prizes, then fades the cover
/// colliders as the pointer drags over them. The claim, share and trash buttons call the public
/// handlers.
/// </summary>
public class Ticket : MonoBehaviour {

	public Transform WinningNumbers; // stores the transforms for the children game objects that show the winning lottery numbers
	public Transform LuckyNumbers; // stores the transforms for the children game objects that show the lottery numbers with earnings attached
	public List<int> WinningNums; // list of the winning lottery numbers in this game session
	protected Vector3 touch;
	public GameObject particlesystem;
	public int earnings; // earnings to be collected after this game session
	public int TotalNumColliders; // number of scratchable colliders on the ticket surface
	public int DissolvedColliders; // this stores how many colliders on the ticket surface have completely dissolved
	public GameObject ClaimEarnings; // claim button, set to active once the ticket is fully scratched or the scanner level allows it
	public GameObject Counter; // this is the overlay on the scene to show earnings being added. Initialized to inactive at Initialize() and active at button callbacks
	public bool GameOver; // if True, then move checking scratching is disabled
	public GameObject ShareObj; // object to take a screenshot of when user wants to share
	public float ScratchRate;
	public float Luck;
	public System.Random RandGen;
	public bool AlternateColorActive; // if True, won lucky numbers are shown in white text
	Color Alternate;
	public string LeaderboardID; // stores the Google Play Leaderboard ID to post to once earnings are claimed
	public Vector3 PreviousTouch; // touch position of the last scratch
	public Texture2D tex; // used for ParticleSystem color setting
	public string TixStats; // string containing the ticket information for the onBuyTicket() call

	public int level; // ticket level, the claim button is enabled early when the barcode scanner level is at least this
	public int numprizes; // maximum number of prize draws for this ticket
	public long MaxWinnings; // upper limit on the earnings of this ticket

	ParticleSystem.EmissionModule em;
	ParticleSystem.MainModule pm;

	private bool ScratchParticles;

	// Use this for initialization
	protected IEnumerator Initialize(int[] Prizes, double[] Chances, int NumColliders) {

		// Runs once per ticket. It reads player stats, fills both number boards and assigns
		// prizes, then caches the particle modules that Update relies on.
		GooglePlay.sInstance.IncrementAchievement ("TICKET_ACHIEVEMENT_ID");

		RandGen = new System.Random ();
		TotalNumColliders = NumColliders;

		Counter = GameObject.FindGameObjectWithTag ("Active");
		Counter.SetActive(false);

		ScratchRate = Controls2_0._Controls.ScratchRate;
		Luck = Controls2_0._Controls.Luck;
		if (Controls2_0._Controls.Glasses > 0) {
			AlternateColorActive = true;
		}


		// Integer Random.Range excludes the upper bound, so numbers run from 1 to 50. Duplicates
		// are skipped, so WinningNumbers can have at most 50 children.
		while (WinningNums.Count < WinningNumbers.childCount) { // generate random winning numbers list
			 

			int WinningNum = Random.Range (1, 51);


			if (!WinningNums.Contains (WinningNum)) {
				WinningNums.Add (WinningNum);

			}
		} // random winning numbers list generated
		
		for (int i = 0; i < WinningNumbers.childCount; i++) { // display all winning numbers 
			WinningNumbers.GetChild (i).GetComponentInChildren<TextMesh> ().text = WinningNums [i].ToString ();
		} // display winning numbers end


		// Every lucky slot first gets a non-winning number with a random decoy prize. The prize
		// loop below overwrites some slots with winners. WinningNums must leave at least one of 1
		// to 50 free for this loop to finish.
		for (int i = 0; i < LuckyNumbers.childCount; i++) { // display lucky numbers not in winning numbers

			 
			int LuckyNum;
			do { // make sure the next random number doesn't conflict with the winning numbers 
				LuckyNum = Random.Range(1, 51);
			} while (WinningNums.Contains(LuckyNum));
			// "C0" formats as currency with no decimals in the current culture.
			LuckyNumbers.GetChild (i).GetComponentInChildren<TextMesh>().text = LuckyNum.ToString() + "\n" + Prizes [Random.Range (0, Prizes.Length)].ToString("C0");
		} // display lucky numbers and earnings end

		//assign earnings
		int count = 0;
		List<int> used_indexes = new List<int> ();
		// Draws stop when earnings reach MaxWinnings or after numprizes attempts. Skipped and lost
		// draws also count, so numprizes caps attempts, not wins.
		while (earnings < MaxWinnings) {

			if (count == numprizes) {
				break;
			}
			// pick a prize 
			int i = UnityEngine.Random.Range (0, Prizes.Length);
			int prize = Prizes [i];


			// With MaxWinnings 100 and earnings 80, a prize of 50 is skipped but still uses up one
			// attempt.
			if (earnings + prize > MaxWinnings) { // if this prize would put us over limit (removes bias towards lower values). Ex. number of chances for the biggest prizes typically would never get seen due to first come first serve basis of assigning prizes
				count++;
				continue;
			}
			// calculate a probability
			double PrizeProbability = RandGen.NextDouble() * 100;
	

			// Chances[i] is a percentage scaled by Luck. With Chances 5 and Luck 2, a roll below
			// 10 out of 100 wins, a 10% chance. Chances must be at least as long as Prizes.
			if (PrizeProbability < Chances[i] * Luck) {

                // Pick a random lucky number, but don't overwrite previously chosen lucky numbers
                int RandomLuckyNum;
                do {
                    RandomLuckyNum = Random.Range(0, LuckyNumbers.childCount);
                } while (used_indexes.Contains(RandomLuckyNum));
                // Recording the slot stops one lucky slot from being paid twice.
                used_indexes.Add(RandomLuckyNum);


                int RandomWinningNum = WinningNums[Random.Range(0, WinningNums.Count)];
                earnings += prize;
                // Showing a number from WinningNums is what makes the slot read as a match.
                LuckyNumbers.GetChild(RandomLuckyNum).GetComponentInChildren<TextMesh>().text = WinningNums[Random.Range(0, WinningNums.Count)] + "\n" + prize.ToString("C0");
				if (AlternateColorActive) {
					LuckyNumbers.GetChild(RandomLuckyNum).GetComponentInChildren<TextMesh>().color = Color.white;
				}

			}
			count++;
		}


		// Players whose BarcodeScanner is at or above the ticket level can claim before scratching
		// anything.
		if (Controls2_0._Controls.BarcodeScanner >= level) { // we have more scanners than this ticket requires, provide brief claim ticket option
			ClaimEarnings.SetActive (true);
		} 


		// The particle object is looked up by tag. em and pm are module handles, so setting
		// enabled or startColor on them changes the live system.
		particlesystem = GameObject.FindGameObjectWithTag ("Particle");
		em = particlesystem.GetComponent<ParticleSystem> ().emission;
		pm = particlesystem.GetComponent<ParticleSystem> ().main;
		ScratchParticles = GameSettings._GameSettings.ScratchingParticles;

		// There is no yield, so the whole body runs when Initialize is called.
		return null;
	}
	void OnDestroy () {
		Destroy (tex);
	}
	// Update is called once per frame
	void Update () {
		// The press frame itself does nothing; scratching happens only on later frames while the
		// button is held.
		if (Input.GetMouseButtonDown (0)) {
		} else if (Input.GetMouseButton (0)) {

			touch = Input.mousePosition;
			touch.z = 0f;
			RaycastHit hit;
            // True when the pointer has moved since the last scratch, so holding still does not
            // keep wearing the same spot.
            bool CursorMoved = (Input.mousePosition != PreviousTouch);
            // GameOver stops scratching once every cover collider is gone.
            if (Physics.Raycast (Camera.main.ScreenPointToRay (touch), out hit) && !GameOver && CursorMoved) {

                if (ScratchParticles) {
                    em.enabled = true;
                    // Particles take the colour of tex at the pointer's screen pixel, so tex is
                    // sampled in screen coordinates.
                    pm.startColor = tex.GetPixel((int)Input.mousePosition.x, (int)Input.mousePosition.y);
                }
               
                if (!particlesystem.GetComponent<AudioSource>().isPlaying) {// audio playing?
                    particlesystem.GetComponent<AudioSource>().Play();
                }
                // The fade scales with frame time. With ScratchRate 2, a cover drops from alpha 1
                // to below 0.15 after about 0.43 s of moving scratch.
                float fadeValue = (hit.collider).GetComponent<Renderer>().material.color.a;
                fadeValue -= Time.deltaTime * ScratchRate;
                (hit.collider).GetComponent<Renderer>().material.color = new Color (1f, 1f, 1f, fadeValue);
					

					// Below 0.15 the patch snaps to transparent and its collider is destroyed, so
					// later rays pass through and each collider counts only once.
					if (fadeValue < 0.15) {
						(hit.collider).GetComponent<Renderer>().material.color = new Color (1f, 1f, 1f, 0f);
						Destroy (hit.collider);
						DissolvedColliders++;
						em.enabled = false;
						// This is an exact equality test, so TotalNumColliders must equal the real
						// collider count for claiming to open this way.
						if (DissolvedColliders == TotalNumColliders) {
							ClaimEarnings.SetActive (true);
							GameOver = true;
						}
					}
					PreviousTouch = Input.mousePosition;
                
			} else { // not scratching
				em.enabled = false;
				if (particlesystem.GetComponent<AudioSource>().isPlaying) {
					particlesystem.GetComponent<AudioSource>().Pause ();
				}
			}


			// ScreenToWorldPoint treats z as the distance from the camera. The particle system is
			// then pinned to world z -1.
			touch.z = 10f;
			touch = Camera.main.ScreenToWorldPoint (touch);
			touch.z = -1;
			particlesystem.transform.position = touch;
		} else if (Input.GetMouseButtonUp (0)) {
			em.enabled = false;
			if (particlesystem.GetComponent<AudioSource>().isPlaying) {
				particlesystem.GetComponent<AudioSource>().Pause ();
			}
		} 


	}

	/// <summary>
	/// Pays out earnings without buying another ticket. The ad and the leaderboard post happen only
	/// in single player.
	/// </summary>
	public void OnClaim() {
		if (!Controls2_0._Controls.isMultiplayer) {
			AdBehaviour._AdBehaviour.ShowInterstitial(1f);
		}
		Counter.SetActive (true);
		Controls2_0._Controls.IncrementMoneyRemote(earnings, false);
		Controls2_0._Controls.enabled = true; //  update the display panel of values


		if (!Controls2_0._Controls.isMultiplayer) { // player is in single player mode
			GooglePlay.sInstance.PostToLeaderboard(earnings, LeaderboardID);
		}
	}

	/// <summary>
	/// Same payout as OnClaim but passes true to IncrementMoneyRemote. It then buys the next ticket
	/// from TixStats and shows the earnings on screen.
	/// </summary>
	public void OnClaimAndPlayAgain() {

		if (!Controls2_0._Controls.isMultiplayer) {
			AdBehaviour._AdBehaviour.ShowInterstitial(1f);
		}


		Counter.SetActive (true);
		Controls2_0._Controls.IncrementMoneyRemote(earnings, true);

		if (!Controls2_0._Controls.isMultiplayer) { // player is in single player mode
			GooglePlay.sInstance.PostToLeaderboard(earnings, LeaderboardID);
		}


		Controls2_0._Controls.onBuyTicket(TixStats);


		Controls2_0._Controls.ShowEarningsOnScreen (earnings);
	}

	public void OnShare() {

		StartCoroutine (Share.shareTix (ShareObj.gameObject));
	}

	/// <summary>
	/// Discarding still goes through the payout call, with zero, so the counter overlay appears
	/// just as it does on a claim.
	/// </summary>
	public void OnTrashTicket() {

		if (!Controls2_0._Controls.isMultiplayer) { // player is in single player mode
			AdBehaviour._AdBehaviour.ShowInterstitial(1.0f); // ad does not show in online multiplayer
		}
		Counter.SetActive (true);
		Controls2_0._Controls.IncrementMoneyRemote(0, false);
	}

	public void ViewLeaderboard() {
		GooglePlay.sInstance.ShowLeaderboard(LeaderboardID);
	}
}
