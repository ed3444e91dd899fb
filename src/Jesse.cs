/*
 * Sets up a MatchThree ticket. It passes its prize tables and counts to Initialize, reparents
 * under the Canvas-tagged object, and captures one end-of-frame screenshot into tex, which Update
 * samples for particle colours.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Jesse : MatchThree 
{
	public int[] Prizes;
	public double[] Chances;
	public int NumColliders;
	public int TotalPrizes;

	bool IsCaptured;

	void Start()
	{
		Initialize (Prizes, Chances, NumColliders, TotalPrizes);
		transform.SetParent (GameObject.FindGameObjectWithTag ("Canvas").transform);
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
