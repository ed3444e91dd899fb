/*
 * Builds a scratch ticket with three prize games. Start decides every outcome and sums each won
 * prize into earnings before anything is scratched, so Update only reveals results that are
 * already fixed. Dragging fades and removes cover colliders, and particles take their colour from
 * a screenshot held in tex. Tilting the device slides Body and refreshes that screenshot. The
 * claim, claim-again and trash handlers pass earnings to the shared Controls2_0 instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExtremeTicket : MonoBehaviour
{

	public int TotalColliders;

	public int[] ScratchMatchPrizes;
	public double[] ScratchMatchChances;
	public Transform WinningNumbers;
	public Transform LuckyNumbers;
	/// <summary>
	/// Start only appends to this list until its count equals the WinningNumbers child count, then
	/// shows the first entries in child order.
	/// </summary>
	public List<int> WinningNums;

	protected Vector3 touch;
	public GameObject particlesystem;
	public int earnings = 0;

	public int DissolvedColliders;
	public GameObject ClaimEarnings;
	public GameObject Counter;
	public bool GameOver;
	public GameObject ShareObj;

	public float ScratchRate;
	public float Luck;
	public System.Random RandGen;

	bool AlternateColorActive;
	Color Alternate;

	public string LeaderboardID;

	public Vector3 PreviousTouch;

	public int TotalNumColliders;

	public Sprite[] Sprites;
	public Sprite BillSprite;

	public Transform Game1Items;
	public float[] Game1Chances;
	public int[] Game1Prizes;
	public Transform Game2Games;
	public float[] Game2Chances;
	public int[] Game2Prizes;

	public Transform Body;
	public float UpperLimit, LowerLimit;
	public float z_accel;

	public Texture2D tex;

    public string TixStats;
    public int level;

	ParticleSystem.EmissionModule em;
	ParticleSystem.MainModule pm;
	bool ScratchParticles;
	bool IsCaptured;

	float TooDisplaced = 0;

	IEnumerator Start()
	{
		transform.SetParent (GameObject.FindGameObjectWithTag ("Canvas").transform);
		z_accel = Input.acceleration.z;

		GooglePlay.sInstance.IncrementAchievement ("ACHIEVEMENT_ID_PLACEHOLDER");

		RandGen = new System.Random ();

		// The Active-tagged object is hidden while the ticket is open, and each of the three exit
		// handlers shows it again.
		Counter = GameObject.FindGameObjectWithTag ("Active");
		Counter.SetActive (false);

		ScratchRate = Controls2_0._Controls.ScratchRate;
		Luck = Controls2_0._Controls.Luck;

		if (Controls2_0._Controls.Glasses > 0)
		{
			AlternateColorActive = true;
		}

		// Draws run from 1 to 50 (the int Range excludes 51) and repeats are skipped, so
		// WinningNumbers must have at most 50 children or this loop never ends.
		while(WinningNums.Count < WinningNumbers.childCount)
		{
			int Number = Random.Range (1, 51);
			if (!WinningNums.Contains(Number))
			{
				WinningNums.Add (Number);
			}
		}

		for(int i=0; i<WinningNumbers.childCount; i++)
		{
			WinningNumbers.GetChild (i).GetComponentInChildren<Text> ().text = WinningNums[i].ToString();
		}

		for (int i = 0; i < LuckyNumbers.childCount; i++) 
		{
			// Tiers are tried from the last index down. The first roll under its chance wins that
			// cell and breaks, so a cell pays at most one prize. Example: chance 2 with Luck 1.5
			// wins when the 0–100 roll is below 3.
			for(int j = ScratchMatchPrizes.Length; j>0; j--)
			{
				int Price = ScratchMatchPrizes[j-1];

				double PrizeProbability = RandGen.NextDouble() * 100;
				if(PrizeProbability < (ScratchMatchChances[j-1]*Luck))
				{
					int WinningNum = WinningNums[Random.Range(0, WinningNums.Count)];

					earnings += Price;

					LuckyNumbers.GetChild(i).GetComponentInChildren<Text>().text = WinningNums[Random.Range(0, WinningNums.Count)] + "\n$" + Price.ToString();
					if(AlternateColorActive)
					{
						LuckyNumbers.GetChild (i).GetComponentInChildren<Text> ().color = Color.white;
					}
					break;
				}
				// Each missed tier rewrites the cell with a number that is not a winner and a
				// random prize label, so a losing cell ends up showing the first tier's decoy.
				int LuckyNum = Random.Range(1, 51);
				while(WinningNums.Contains(LuckyNum))
				{
					LuckyNum = Random.Range(1, 51);
				}
				LuckyNumbers.GetChild(i).GetComponentInChildren<Text>().text = LuckyNum + "\n$" + ScratchMatchPrizes[Random.Range(0, ScratchMatchPrizes.Length)];
			}
		}

		for(int i=0; i<Game1Items.childCount; i++)
		{
			for(int j = Game1Prizes.Length; j>0; j--)
			{
				int Price = Game1Prizes[j-1];

				double PrizeProbability = RandGen.NextDouble() * 100;
				if(PrizeProbability < Game1Chances [j-1])
				{
					earnings += Price;

					Game1Items.GetChild (i).GetComponentInChildren<Image> ().sprite = BillSprite;
					Game1Items.GetChild (i).GetComponentInChildren<Text> ().text = "$" + Price.ToString ();
					if (AlternateColorActive)
					{
						Game1Items.GetChild (i).GetComponentInChildren<Text> ().color = Color.white;
					}
					break;
				}
				Game1Items.GetChild (i).GetComponentInChildren<Image> ().sprite = Sprites [Random.Range (0, Sprites.Length)];
				Game1Items.GetChild (i).GetComponentInChildren<Text> ().text = "$" + Game1Prizes [Random.Range (0, Game1Prizes.Length)].ToString ();
			}
		}

		for(int i=0; i<Game2Games.childCount; i++)
		{
			Transform Parent = Game2Games.GetChild (i).GetChild (0);
			Text Total = Game2Games.GetChild (i).GetChild (1).GetComponentInChildren<Text> ();

			for(int j = Game2Prizes.Length; j>0; j--)
			{
				int Price = Game2Prizes[j-1];

				double PrizeProbability = RandGen.NextDouble() * 100;
				if(PrizeProbability < (Game2Chances [j-1]*Luck))
				{
					earnings += Price;

					int game = Random.Range (0, Sprites.Length);
					foreach(Transform game2 in Parent)
					{
						game2.GetComponentInChildren<Image> ().sprite = Sprites [game];
					}

					Total.text = "$" + Price.ToString ();
					if (AlternateColorActive)
					{
						Total.color = Color.white;
					}
					break;
				}
				Total.text = "$" + Game2Prizes [Random.Range (0, Game2Prizes.Length)].ToString ();

				int x1_y1 = Random.Range (0, Sprites.Length);
				Parent.GetChild (0).GetComponentInChildren<Image> ().sprite = Sprites [x1_y1];
				int x3_y1 = Random.Range (0, Sprites.Length);
				Parent.GetChild (1).GetComponentInChildren<Image> ().sprite = Sprites [x3_y1];
				int x2_y1 = Random.Range (0, Sprites.Length);
				// Keeps a losing row from showing three identical symbols: if all three rolls
				// match, the cell under child 2 moves to the next sprite. Example: with 4 sprites
				// and every roll 3, it becomes 0.
				if(x1_y1 == x2_y1 && x1_y1 == x3_y1)
				{
					x2_y1 = (x2_y1 + 1) % Sprites.Length;
				}
				Parent.GetChild (2).GetComponentInChildren<Image> ().sprite = Sprites [x2_y1];
			}
		}

		if (Controls2_0._Controls.BarcodeScanner >= level)
		{
			ClaimEarnings.SetActive (true);
		}

		particlesystem = GameObject.FindGameObjectWithTag ("Particle");

		em = particlesystem.GetComponent<ParticleSystem> ().emission;
		pm = particlesystem.GetComponent<ParticleSystem> ().main;

		ScratchParticles = GameSettings._GameSettings.ScratchingParticles;



		tex = new Texture2D (Screen.width, Screen.height);

		// Start contains no yield, so it is an ordinary method and its whole body runs at once.
		return null;
	}

	void LateUpdate()
	{
		if (!IsCaptured) 
		{
			// The first snapshot is taken on the first LateUpdate, after the ticket has been laid
			// out and drawn once.
			StartCoroutine ("CaptureScreen");
			IsCaptured = true;
		}
	}

	IEnumerator CaptureScreen()
	{
		yield return new WaitForEndOfFrame ();

		tex.ReadPixels (new Rect (0f, 0f, Screen.width, Screen.height), 0, 0);

		tex.Apply ();
	}

	void OnDestroy ()
	{
		Destroy (tex);
	}

	void Update()
	{
		// Tilt beyond 0.15 either way from the baseline read in Start slides Body at 15 units per
		// second until it reaches UpperLimit or LowerLimit.
		if(Input.acceleration.z > z_accel + 0.15f)
		{
			if(Body.localPosition.y > UpperLimit)
			{
				Body.Translate (0, -15f * Time.deltaTime, 0);
				TooDisplaced++;
			}
		}
		else if(Input.acceleration.z < z_accel - 0.15f)
		{
			if(Body.localPosition.y < LowerLimit)
			{
				Body.Translate (0, 15f * Time.deltaTime, 0);
				TooDisplaced++;
			}
		}

		// Each frame of tilt movement makes the snapshot staler, so after more than 50 such frames
		// it is retaken.
		if(TooDisplaced > 50)
		{
			StartCoroutine ("CaptureScreen");
			TooDisplaced = 0;
		}

		// The press frame itself does nothing, and scratching starts on the next held frame.
		if(Input.GetMouseButtonDown(0))
		{
		}
		
		else if(Input.GetMouseButton(0))
		{
			touch = Input.mousePosition;
			touch.z = 0;

            RaycastHit hit;
			if (Physics.Raycast (Camera.main.ScreenPointToRay (touch), out hit))
			{
				if(ScratchParticles)
				{
					em.enabled = true;
					// Mouse position and texture both count pixels from the bottom-left, so this
					// reads the snapshot pixel under the finger.
					pm.startColor = tex.GetPixel ((int)Input.mousePosition.x, (int)Input.mousePosition.y);
				}

				float alpha = hit.collider.GetComponent<Renderer> ().material.color.a;

				// Example: with ScratchRate 2 at 60 fps, each frame removes about 0.033, so an
				// opaque cover drops below 0.15 in about 26 frames, then snaps clear and loses its
				// collider.
				alpha -= Time.deltaTime * ScratchRate;

				if(!particlesystem.GetComponent<AudioSource>().isPlaying)
				{
					particlesystem.GetComponent<AudioSource>().Play();
				}

				hit.collider.GetComponent<Renderer> ().material.color = new Color (1f, 1f, 1f, alpha);

				if (alpha < .15) 
				{
					hit.collider.GetComponent<Renderer> ().material.color = new Color (1f, 1f, 1f, 0f);
					Destroy (hit.collider);
					DissolvedColliders++;

					em.enabled = false;

					if(DissolvedColliders == TotalNumColliders)
					{
						ClaimEarnings.SetActive(true);
						GameOver = true;
					}
				}

				PreviousTouch = Input.mousePosition;
			}
			else
			{
				em.enabled = false;
				if(particlesystem.GetComponent<AudioSource>().isPlaying)
				particlesystem.GetComponent<AudioSource>().Pause();
			}

			touch.z = 10;
			touch = Camera.main.ScreenToWorldPoint(touch);
			touch.z = -1;
			particlesystem.transform.position = touch;
		}
		
		else if(Input.GetMouseButtonUp(0))
		{
			em.enabled = false;
			if(particlesystem.GetComponent<AudioSource>().isPlaying)
			particlesystem.GetComponent<AudioSource>().Pause();
		}
	}

	/// <summary>
	/// Ads and the leaderboard post are skipped in multiplayer.
	/// </summary>
	public void OnClaim()
	{
		if(!Controls2_0._Controls.isMultiplayer)
		{
			AdBehaviour._AdBehaviour.ShowInterstitial(1);
		}

		Counter.SetActive (true);

		Controls2_0._Controls.IncrementMoneyRemote (earnings, false);
        Controls2_0._Controls.enabled = true;

		if(!Controls2_0._Controls.isMultiplayer)
		{
			GooglePlay.sInstance.PostToLeaderboard (earnings, LeaderboardID);
		}
	}

	public void OnClaimAndPlayAgain()
	{
		if(!Controls2_0._Controls.isMultiplayer)
		{
			AdBehaviour._AdBehaviour.ShowInterstitial(1);
		}

		Counter.SetActive (true);

		Controls2_0._Controls.IncrementMoneyRemote (earnings, true);
		if(!Controls2_0._Controls.isMultiplayer)
		{
			GooglePlay.sInstance.PostToLeaderboard (earnings, LeaderboardID);
		}
        Controls2_0._Controls.onBuyTicket(TixStats);

        Controls2_0._Controls.ShowEarningsOnScreen(earnings);
    }

	public void OnShare()
	{
		StartCoroutine(Share.shareTix (ShareObj.gameObject));
	}

	public void OnTrashTicket()
	{
		if(!Controls2_0._Controls.isMultiplayer)
		{
			AdBehaviour._AdBehaviour.ShowInterstitial(1);
		}

		Counter.SetActive (true);

		// Trashing closes the ticket with a zero payout.
		Controls2_0._Controls.IncrementMoneyRemote (0, false);
	}

	public void ViewLeaderboard()
	{
		GooglePlay.sInstance.ShowLeaderboard (LeaderboardID);
	}
}
