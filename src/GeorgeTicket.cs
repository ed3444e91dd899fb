/*
 * Sets up a Ticket with a multiplier. After the base Initialize runs, Bonus is set to the smallest
 * of three draws from 0 to 20, shown as "NX", and multiplied into earnings. A single end-of-frame
 * screenshot fills tex.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GeorgeTicket : Ticket 
{
	public TextMesh BonusText;

	int Bonus;

	public int[] Prizes;
	public double[] Chances;
	public int TotalColliders;
	public float luck;

	bool IsCaptured;

	void Start()
	{
		transform.SetParent (GameObject.FindGameObjectWithTag ("Canvas").transform);
		Initialize (Prizes, Chances, TotalColliders);

		Luck = Controls2_0._Controls.Luck;

		Bonus = Random.Range(0, 21);

		// Keeping the minimum skews the multiplier low. Example: draws 12, 5 and 9 give 5X, and a
		// 0 wipes out the earnings.
		for(int i=0; i<2; i++)
		{
			int newBonus = Random.Range(0, 21);
			if(newBonus < Bonus)
			{
				Bonus = newBonus;
			}
		}

		BonusText.text = Bonus.ToString () + "X";

		earnings *= Bonus;

		particlesystem = GameObject.FindGameObjectWithTag ("Particle");
		tex = new Texture2D (Screen.width, Screen.height);
	}

	void LateUpdate()
	{
		if (!IsCaptured) 
		{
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

}
