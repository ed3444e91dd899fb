/*
 * Sets up a plain Ticket. It reparents under the Canvas-tagged object, passes its prize tables and
 * collider count to the base Initialize, and snapshots the screen into tex once, at the end of the
 * first frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JerryTicket : Ticket 
{
	public int[] Prizes;
	public double[] Chances;
	public int TotalColliders;

	bool IsCaptured;

	void Start()
	{
		transform.SetParent (GameObject.FindGameObjectWithTag ("Canvas").transform);
		Initialize (Prizes, Chances, TotalColliders);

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
