/*
 * Holds a settings component that other code reaches through a static field. On Awake it builds a
 * table of integers by mode name and reads two quality flags from a file in persistent storage.
 * Start hides three objects in casual mode. Other methods return casual players to the menu and
 * pause or resume the main camera's music with a matching icon.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameSettings : MonoBehaviour {
//Create an instance of the script
	public static GameSettings _GameSettings;
	
	public Dictionary<String, int> ModeMultipliers;

	public GameObject Wares;
	public GameObject Pills;
	public GameObject Candy;
	public Sprite[] mutes;
	public Image MuteImage;
	public bool FallingMoney;
	public bool ScratchingParticles;

	void Awake()
	{
		//Singleton pattern
		_GameSettings = this;
		
		ModeMultipliers = new Dictionary<String, int>();
		ModeMultipliers.Add("Casual", 0);
		ModeMultipliers.Add("Easy", 10);
		ModeMultipliers.Add("Normal", 5);
		ModeMultipliers.Add("Hard", 2);
		ModeMultipliers.Add("Hardcore", 1);

		Debug.Log("Done");

		var QualData = System.IO.File.ReadAllLines(System.IO.Path.Combine(Application.persistentDataPath, "QualSettings"));
		ScratchingParticles = bool.Parse(QualData[1]);
		FallingMoney = bool.Parse(QualData[2]);
	}

	// Use this for initialization
	void Start () {
		//This script just turns off stuff when in casual mode
		if (Controls2_0._Controls.mode == "Casual")
		{
			Wares.SetActive(false);
			Pills.SetActive(false);
			Candy.SetActive(false);
		}
	}

	public void CasualModeMenu()
	{
		if (Controls2_0._Controls.mode == "Casual")
		{
			PlayerPrefs.DeleteKey("SkipMenu");
			SceneManager.LoadScene("Menu");
		}
	}
	public void ToggleMute()
	{
		if(Camera.main.GetComponent<AudioSource>().isPlaying)
		{
			Camera.main.GetComponent<AudioSource>().Pause();
			// The mutes array needs at least two sprites: index 0 shows while paused, index 1
			// while playing.
			MuteImage.sprite = mutes[0];
		}
		else{
			Camera.main.GetComponent<AudioSource>().Play();
			MuteImage.sprite = mutes[1];
		}
	}
}
