/*
 * Provides the shared logic for match-three scratch tickets. A subclass calls Initialize once; it
 * decides the outcome up front, writes dollar amounts into MatchingNumbers and sets earnings. At
 * most one prize is drawn, and it goes into three random cells while every other cell gets a
 * distinct amount, so only a win can show three of a kind. Update fades away cover colliders as
 * the player drags. The exit handlers pass earnings to the shared Controls2_0 instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MatchThree : MonoBehaviour 
{
	public Transform MatchingNumbers;
	public GameObject ShareObj;

	protected Vector3 touch;
	public bool GameOver;
	public GameObject particlesystem;

	public int earnings = 0;
	public int TotalNumColliders;
	public int DissolvedColliders;
	public GameObject ClaimEarnings;

	protected GameObject Counter;
	float ScratchRate;
	public float Luck;

	/// <summary>
	/// This is the text colour for winning cells: white when the player has Glasses, red otherwise.
	/// </summary>
	Color AlternateColorActive;

	public string LeaderboardID;

	public Vector3 PreviousTouch;
	public Texture2D tex;

    public string TixStats;
    public int level;


    ParticleSystem.EmissionModule em;
	ParticleSystem.MainModule pm;
	bool ScratchParticles;

	bool FallingMoney;

	/// <summary>
	/// The method has no yield, so a direct call runs the body immediately and callers can ignore
	/// the null it returns. Every cell must start with empty text.
	/// </summary>
	protected IEnumerator Initialize(int[] Prizes, double[] Chances, int NumColliders, int TotalPrizes)
	{
		GooglePlay.sInstance.IncrementAchievement ("ACHIEVEMENT_ID_PLACEHOLDER");

        TotalNumColliders = NumColliders;

		Counter = GameObject.FindGameObjectWithTag ("Active");
		Counter.SetActive (false);

		int[] WinningPrizes = new int[TotalPrizes];
		int WinningInd = 0;

		List<int> Earned = new List<int> ();

		ScratchRate = Controls2_0._Controls.ScratchRate;
		Luck = Controls2_0._Controls.Luck;

		if (Controls2_0._Controls.Glasses > 0)
		{
			AlternateColorActive = Color.white;
		}
		else
		{
			AlternateColorActive = Color.red;
		}

		// Int Random.Range excludes its maximum, so every entry in Prizes can be drawn here.
		double Score = Random.Range(0.00f, 100.01f);
		int RandPos = Random.Range (0, Prizes.Length);
		// The float Range includes its maximum, so Score spans 0 to 100.01. Example: chance 5 with
		// Luck 2 wins when Score is below 10.
		if(Score < Chances[RandPos] * Luck)
		{
			WinningPrizes [WinningInd] = Prizes [RandPos];
			WinningInd++;
			earnings += Prizes [RandPos];
		}
		
		// WinningInd is 0 or 1 here, so this places one win in three distinct empty cells, which
		// needs at least three cells. It also records the amount three times in Earned.
		while(WinningInd > 0)
		{
			int RandSpot;
			for(int i=0; i < 3; i++)
			{
				do 
				{ 
					RandSpot = Random.Range (0, MatchingNumbers.childCount); 
				} while(MatchingNumbers.GetChild(RandSpot).GetComponentInChildren<TextMesh>().text != string.Empty);

				MatchingNumbers.GetChild (RandSpot).GetComponentInChildren<TextMesh> ().text = "$" + WinningPrizes[WinningInd - 1].ToString();
				MatchingNumbers.GetChild(RandSpot).GetComponentInChildren<TextMesh>().color = AlternateColorActive;
				Earned.Add (WinningPrizes [WinningInd - 1]);
			}
			WinningInd--;
		}

		for(int i=0; i<MatchingNumbers.childCount; i++)
		{
			if(MatchingNumbers.GetChild(i).GetComponentInChildren<TextMesh>().text == string.Empty)
			{
				int RandPos1;
				// Redraws until the amount is unused, so each filler is distinct and differs from
				// the win. Prizes must offer, besides any winning amount, as many distinct values
				// as there are empty cells, or this loops forever.
				do
				{
					RandPos1 = Random.Range(0, Prizes.Length);
				}
				while(Earned.Contains(Prizes[RandPos1]));
				MatchingNumbers.GetChild (i).GetComponentInChildren<TextMesh> ().text = "$" + Prizes [RandPos1].ToString();
				Earned.Add(Prizes[RandPos1]);
			}
		}

		for(int i=0; i<MatchingNumbers.childCount; i++)
		{
			string text = MatchingNumbers.GetChild (i).GetComponentInChildren<TextMesh> ().text;
			// Strips the leading $ and divides by 1000 per step. Example: 2500000 becomes 2.5 with
			// divider 2, shown as $2.5M, and 5000 becomes $5K. Amounts under 1000, and any that
			// reach divider 3, keep their text.
			float amount = int.Parse (text.Remove(0, 1));
			int divider = 0;
			while (amount >= 1000)
			{
				amount /= 1000;
				divider++;
			}
			if(divider == 2)
			{
				MatchingNumbers.GetChild (i).GetComponentInChildren<TextMesh> ().text = "$" + amount.ToString () + "M";
			}
			else if(divider == 1)
			{
				MatchingNumbers.GetChild (i).GetComponentInChildren<TextMesh> ().text = "$" + amount.ToString () + "K";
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

		return null;
	}

    void OnDestroy()
    {
        Destroy(tex);
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
        }

        else if (Input.GetMouseButton(0))
        {
            touch = Input.mousePosition;
            touch.z = 0;

			RaycastHit hit;
			// A scratch counts only while the ticket is unfinished and the pointer has moved since
			// the last scratched frame.
			bool Moving = Input.mousePosition != PreviousTouch;
			if(Physics.Raycast(Camera.main.ScreenPointToRay(touch), out hit) && !GameOver && Moving)
			{
				if(ScratchParticles)
				{
					em.enabled = true;
					pm.startColor = tex.GetPixel ((int)Input.mousePosition.x, (int)Input.mousePosition.y);
				}

				float alpha = hit.collider.GetComponent<Renderer> ().material.color.a;

				alpha -= Time.deltaTime * ScratchRate;

				if(!particlesystem.GetComponent<AudioSource>().isPlaying)
				{
					particlesystem.GetComponent<AudioSource>().Play();
				}

				hit.collider.GetComponent<Renderer> ().material.color = new Color (1f, 1f, 1f, alpha);

				// Below 0.15 the cover clears fully and its collider is destroyed, so rays pass
				// through it and it is counted only once. The last cover reveals ClaimEarnings.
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

            // Positions the particles under the pointer, 10 units from the camera, then pins them
            // at z = -1.
            touch.z = 10;
            touch = Camera.main.ScreenToWorldPoint(touch);
            touch.z = -1;
			particlesystem.transform.position = touch;

		}

        else if (Input.GetMouseButtonUp(0))
        {
			em.enabled = false;
			if(particlesystem.GetComponent<AudioSource>().isPlaying)
			particlesystem.GetComponent<AudioSource>().Pause();
		}

	}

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

	/// <summary>
	/// Pays out like OnClaim but with the flag set to true, then buys another ticket described by
	/// TixStats.
	/// </summary>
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
		StartCoroutine(Share.shareTix (ShareObj));
	}

	public void OnTrashTicket()
	{
		if(!Controls2_0._Controls.isMultiplayer)
		{
			AdBehaviour._AdBehaviour.ShowInterstitial(1);
		}

		Counter.SetActive (true);
		// Trashing unloads unused assets and closes the ticket with a zero payout.
		Resources.UnloadUnusedAssets ();
		Controls2_0._Controls.IncrementMoneyRemote (0, false);
	}

	public void ViewLeaderboard()
	{
		GooglePlay.sInstance.ShowLeaderboard (LeaderboardID);
	}
}
