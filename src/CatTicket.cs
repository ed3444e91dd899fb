/*
 * Sets up a ticket, then upgrades some of its lucky-number slots with random multipliers and
 * captures the screen once. Start picks numMults distinct slots from LuckyNumbers and rolls a
 * multiplier for each. When a slot's number is in WinningNums, Start swaps that slot's base prize
 * in earnings for the multiplied one. On the first LateUpdate, an end-of-frame capture of the
 * whole screen into tex is started.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CatTicket : Ticket {

	public int[] Prizes;
	public double[] Chances;

	public int TotalColliders;
	public int[] Multipliers;
	public float[] RandMultipchances;
	public float luck;
	public int numMults;

	bool IsCaptured = false;

	void Start () {
		transform.SetParent (GameObject.FindGameObjectWithTag ("Canvas").transform);
		Initialize (Prizes, Chances, TotalColliders);
		particlesystem = GameObject.FindGameObjectWithTag ("Particle");
		Luck = Controls2_0._Controls.Luck;
		int Mult = 1;
		tex = new Texture2D (Screen.width, Screen.height);
		List<int> LuckyUsed = new List<int> ();

		// numMults must not exceed LuckyNumbers.childCount, because the do-while keeps redrawing
		// until it finds an unused slot.
		for (int LuckyNums = 0; LuckyNums < numMults; LuckyNums++) {
			int LuckyRand;
			do {
				LuckyRand = Random.Range (0, LuckyNumbers.childCount);
			} while (LuckyUsed.Contains (LuckyRand));
			LuckyUsed.Add (LuckyRand);
			string[] SplitNumbers = LuckyNumbers.GetChild (LuckyRand).GetComponentInChildren<TextMesh> ().text.Split ('\n');
			bool condition = false;

			// Rolls from the last multiplier down, each with its own chance of
			// RandMultipchances[i-1] * Luck percent; the first success wins, so higher entries get
			// the first try.
			for (int i = Multipliers.Length; i > 0; i--) {
				float randnum = Random.Range (0f, 100f);
				if (randnum < (RandMultipchances [i - 1] * Luck)) {
					Mult = Multipliers [i - 1];
					condition = true;
					break;
				}
			}
			if (condition) {
				Debug.Log ("Bingo");
				Debug.Log (SplitNumbers[0] + " " + SplitNumbers[1]);
				// Drops the first character of the value line and strips its commas, e.g. "$1,250"
				// becomes 1250.
				int LuckNum = int.Parse (SplitNumbers [1].Remove (0, 1).Replace (",", string.Empty));
				if (earnings + (LuckNum * Mult) < MaxWinnings) {
					if (WinningNums.Contains (int.Parse (SplitNumbers [0]))) {
						// Removes the base prize so that the next step nets only the extra: with
						// LuckNum 50 and Mult 3, earnings go from 50 to 0 to 150.
						earnings -= LuckNum;
					}
					if (WinningNums.Contains (int.Parse (SplitNumbers [0]))) {
						LuckyNumbers.GetChild (LuckyRand).GetComponentInChildren<TextMesh> ().text = (Mult.ToString () + "X\n" + LuckNum.ToString ("C0"));
						earnings += LuckNum * Mult;
						if (AlternateColorActive == true)
						{
						LuckyNumbers.GetChild(LuckyRand).GetComponentInChildren<TextMesh>().color = Color.white;
						}
					}
				}
			}
		}
	}

	void LateUpdate () {
		if (IsCaptured == false) {
			StartCoroutine ("CaptureScreen");
			IsCaptured = true;
		}
	}

	IEnumerator CaptureScreen() {
		yield return new WaitForEndOfFrame ();

		tex.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		tex.Apply ();
	}

}
