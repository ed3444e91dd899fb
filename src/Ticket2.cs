using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

// This ticket version is slightly different.
// Every lucky number tries each prize, from the largest down, until one is won.


public class Ticket2 : MonoBehaviour {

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
	bool AlternateColorActive; // if True, won lucky numbers are shown in white text
	Color Alternate;
	public string LeaderboardID; // stores the Google Play Leaderboard ID to post to once earnings are claimed
	public Vector3 PreviousTouch; // touch position of the last scratch
	public Texture2D tex; // used for ParticleSystem color setting
	public string TixStats; // string containing the ticket information for the onBuyTicket() call

	public int level; // ticket level, the claim button is enabled early when the barcode scanner level is at least this
	ParticleSystem.EmissionModule em;
	ParticleSystem.MainModule pm;

	/// <summary>
	/// Same setup as Ticket, except prizes are decided per lucky slot and there is no MaxWinnings
	/// cap. Each slot wins at most one prize, so the most a ticket pays is slot count times the
	/// biggest prize.
	/// </summary>
	protected IEnumerator Initialize(int[] Prizes, double[] Chances, int NumColliders) {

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


	
		// Winning numbers are distinct values from 1 to 50.
		while (WinningNums.Count < WinningNumbers.childCount) { // generate random winning numbers list


			int WinningNum = Random.Range (1, 51);


			if (!WinningNums.Contains (WinningNum)) {
				WinningNums.Add (WinningNum);
				
			}
		} // random winning numbers list generated
		
		for (int i = 0; i < WinningNumbers.childCount; i++) { // display all winning numbers 
			WinningNumbers.GetChild (i).GetComponentInChildren<TextMesh> ().text = WinningNums [i].ToString ();
		} // display winning numbers end

		for (int i = 0; i < LuckyNumbers.childCount; i++) { // display lucky numbers not in winning numbers

			int prize;
			// Tries the last entry of Prizes first and works toward index 0.
			for (int PrizesIndex = Prizes.Length; PrizesIndex > 0; PrizesIndex--) {
				prize = Prizes [PrizesIndex - 1];



				// calculate a probability
				double prob = RandGen.NextDouble () * 100;

				int LuckyNum;

				// Chances 2 with Luck 1.5 gives a 3% chance on each try.
				if (prob < Chances[PrizesIndex - 1] * Luck) {

					LuckyNum = WinningNums [Random.Range (0, WinningNums.Count)];
					earnings += prize;

					LuckyNumbers.GetChild(i).GetComponentInChildren<TextMesh>().text = WinningNums[Random.Range(0, WinningNums.Count)] + "\n" + prize.ToString("C0");
					if (AlternateColorActive) {
						LuckyNumbers.GetChild(i).GetComponentInChildren<TextMesh>().color = Color.white;
					}
					// Leaving here keeps the winning text; otherwise the losing text below would
					// overwrite it.
					break;

				}

				// Each failed try rewrites the slot with a fresh losing number and decoy prize.
				// Only the last write stays visible.
				do { // make sure the next random number doesn't conflict with the winning numbers 
					LuckyNum = Random.Range (1, 51);
				} while (WinningNums.Contains (LuckyNum));

				LuckyNumbers.GetChild (i).GetComponentInChildren<TextMesh> ().text = LuckyNum.ToString () + "\n" + Prizes [Random.Range (0, Prizes.Length)].ToString ("C0");

				
			}



		} // display lucky numbers and earnings end



		if (Controls2_0._Controls.BarcodeScanner >= level) { // we have more scanners than this ticket requires, provide brief claim ticket option
			ClaimEarnings.SetActive (true);
		} 


		particlesystem = GameObject.FindGameObjectWithTag ("Particle");
		em = particlesystem.GetComponent<ParticleSystem> ().emission;
		pm = particlesystem.GetComponent<ParticleSystem> ().main;

		return null;
	}

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
		} else if (Input.GetMouseButton (0)) {

			touch = Input.mousePosition;
			touch.z = 0f;
			RaycastHit hit;
            bool CursorMoved = (Input.mousePosition != PreviousTouch);
            if (Physics.Raycast (Camera.main.ScreenPointToRay (touch), out hit) && !GameOver && CursorMoved) {
				// Unlike Ticket, this ignores the ScratchingParticles setting and always emits
				// while scratching.
				em.enabled = true;
				pm.startColor = tex.GetPixel ((int)Input.mousePosition.x, (int)Input.mousePosition.y);
				if (!particlesystem.GetComponent<AudioSource>().isPlaying) {// audio playing?
					particlesystem.GetComponent<AudioSource>().Play();
				}
					float fadeValue = (hit.collider).GetComponent<Renderer>().material.color.a;
					fadeValue -= Time.deltaTime * ScratchRate;
					(hit.collider).GetComponent<Renderer>().material.color = new Color (1f, 1f, 1f, fadeValue);
					
					
					// Below 0.15 the patch snaps to transparent and its collider is removed, so
					// each one counts once.
					if (fadeValue < 0.15) {
						(hit.collider).GetComponent<Renderer>().material.color = new Color (1f, 1f, 1f, 0f);
						Destroy (hit.collider);
						DissolvedColliders++;
						em.enabled = true;
						// Exact equality, so TotalNumColliders must match the real number of
						// colliders.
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
	/// Claims and buys the next ticket, but unlike Ticket it does not call ShowEarningsOnScreen.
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
	}

	public void OnShare() {
		
		StartCoroutine (Share.shareTix (ShareObj.gameObject));
	}

	/// <summary>
	/// Discarding pays zero through the same call, so the counter overlay still shows.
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
