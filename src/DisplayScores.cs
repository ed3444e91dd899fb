/*
 * Appends a stored score to this object's child Text and formats it as whole currency. The score
 * is read from a file named by ID in a Leaderboards folder under the persistent data path, and
 * "$0" is appended when no such file exists.
 */
using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;

public class DisplayScores : MonoBehaviour {

	public string ID ; 

	void Start()
	{
		string NewFolderInformation = Path.Combine (Application.persistentDataPath, "Leaderboards");
		if (File.Exists (Path.Combine (NewFolderInformation, ID))) {
			//Object is the leaderboardsprefab we want to display
			GetComponentInChildren<Text>().text += int.Parse (File.ReadAllText (Path.Combine (NewFolderInformation, ID))).ToString("C0");
		} else {
			GetComponentInChildren<Text>().text += "$0";
		}
	}
	public void ReturnToMenu() {
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
	}
}
