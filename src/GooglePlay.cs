/*
 * Wraps Google Play Games sign-in, achievements, events, leaderboards and an Android toast in one
 * object that survives scene loads. Awake keeps the first instance in sInstance and destroys any
 * later copy. Authenticate stores the sign-in result in Authenticated, and all the Play Games
 * calls below check it, so they do nothing until sign-in succeeds. PostToLeaderboard still updates
 * its local best-score file, and showToastOnUiThread ignores the flag.
 */
using UnityEngine;
using System.IO;
using GooglePlayGames;

/// <summary>
/// Play Games sign-in, achievements, events and leaderboards, kept across scenes; reached through
/// the static sInstance. Each board's best score is also kept in Leaderboards/ID for DisplayScores.
/// </summary>
public class GooglePlay : MonoBehaviour {

	public static GooglePlay sInstance;

	public bool Authenticated;

	void Awake()
	{
		if (sInstance != null && sInstance != this) {
			Destroy (gameObject);
			return;
		}
		sInstance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void Authenticate()
	{
		// The callback can fire later; until it reports success, Authenticated stays false and the
		// calls below are skipped.
		PlayGamesPlatform.Instance.Authenticate ((bool success) => {
			Authenticated = success;
			if (success) {
				// Webcampic's G+ choice copies this picture as the portrait
				File.WriteAllBytes (Path.Combine (Application.persistentDataPath, "GoogleIcon.png"), PlayGamesPlatform.Instance.LocalUserImage.EncodeToPNG ());
			}
		});
	}

	public void UnlockAchievement(string ID)
	{
		if (Authenticated) {
			// The result callback is empty, so a failed unlock goes unnoticed.
			PlayGamesPlatform.Instance.UnlockAchievement (ID, (bool success) => { });
		}
	}

	public void IncrementAchievement(string ID)
	{
		if (Authenticated) {
			// Each call adds one step.
			PlayGamesPlatform.Instance.IncrementAchievement (ID, 1, (bool success) => { });
		}
	}

	public void IncrementEvent(string ID, uint steps)
	{
		if (Authenticated) {
			PlayGamesPlatform.Instance.IncrementEvent (ID, steps);
		}
	}

	public void PostToLeaderboard(int score, string ID)
	{
		// MainMenu made the folder on the first run
		string file = Path.Combine (Application.persistentDataPath, "Leaderboards", ID);
		// Exists is checked first, so a missing file is never parsed and is simply written. With a
		// stored "120", a score of 150 rewrites it and 100 leaves it.
		if (!File.Exists (file) || int.Parse (File.ReadAllText (file)) < score) {
			File.WriteAllText (file, score.ToString ());
		}
		if (Authenticated) {
			PlayGamesPlatform.Instance.ReportScore (score, ID, (bool success) => { });
		}
	}

	public void ShowLeaderboard(string ID)
	{
		if (Authenticated) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI (ID);
		}
	}

	public void showLBs()
	{
		if (Authenticated) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ();
		}
	}

	public void showAcheives()
	{
		if (Authenticated) {
			PlayGamesPlatform.Instance.ShowAchievementsUI ();
		}
	}

	/// <summary>
	/// Takes the EventHandler signature so it can be attached to an event; sender and e are unused.
	/// </summary>
	public void ViewQuests(object sender, System.EventArgs e)
	{
		if (Authenticated) {
			PlayGamesPlatform.Instance.ShowQuestsUI ();
		}
	}

	public void showToastOnUiThread(string text)
	{
		// Reaches Android's Java classes through Unity's bridge to show a short toast on the
		// current activity.
		AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaClass toast = new AndroidJavaClass ("android.widget.Toast");
		AndroidJavaObject message = toast.CallStatic<AndroidJavaObject> ("makeText", activity, text, toast.GetStatic<int> ("LENGTH_SHORT"));
		message.Call ("show");
	}
}
