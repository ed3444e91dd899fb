using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;

/// <summary>
/// The menu's buttons. On a first run Awake writes the files the menu and the shop read.
/// </summary>
public class MainMenu : MonoBehaviour {

	void Awake()
	{
		WriteIfMissing ("MenuItems", "0\n0\n0\n0\n0\n0");
		WriteIfMissing ("Coins", "0");
		// quality index, scratching particles, falling money, fps index
		WriteIfMissing ("QualSettings", "2\nTrue\nTrue\n2");
		// Facebook picture URL, Google picture URL, which of the two is used
		WriteIfMissing ("IconURLS", "\n\n\n");
		Directory.CreateDirectory (Path.Combine (Application.persistentDataPath, "Screenshots"));
		Directory.CreateDirectory (Path.Combine (Application.persistentDataPath, "Leaderboards"));
	}

	void WriteIfMissing(string name, string text)
	{
		string file = Path.Combine (Application.persistentDataPath, name);
		if (!File.Exists (file)) {
			File.WriteAllText (file, text);
		}
	}

	// "money,energy,weariness,scratchrate,mode"
	public void NewGame(string s)
	{
		string[] sArray = s.Split (',');
		SaveLoad.NewGame (sArray [0], sArray [1], sArray [2], sArray [3], sArray [4]);
		SceneManager.LoadScene ("Store 3.0");
	}

	public void Continue()
	{
		if (File.Exists (Path.Combine (Application.persistentDataPath, "SaveFile.dat"))) {
			SceneManager.LoadScene ("Store 3.0");
		}
	}

	public void LoadScene(string s)
	{
		SceneManager.LoadScene (s);
	}
}
