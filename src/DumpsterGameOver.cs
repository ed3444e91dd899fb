/*
 * Runs the game-over screen: Start loads money and energy from the first two lines of
 * SaveFile.dat, reveals the UI after 3 seconds and fades the light. SearchDumpster trades energy
 * for a chance at a dollar or food and writes the updated lines back, and ReturnToStore only
 * leaves once money is above zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.IO;

public class DumpsterGameOver : MonoBehaviour
{
	public	long money;
	public float Energy;
	public Text text;
	public string[] stats;
	public	 GameObject main;
	public Text status;
	public Light light = new Light ();
	IEnumerator Start ()
	{
        GooglePlay.sInstance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_GAME_OVER");
        stats = File.ReadAllLines(Path.Combine(Application.persistentDataPath, "SaveFile.dat"));
		money = long.Parse (stats [0]);
		Energy = float.Parse (stats [1]);
        yield return new WaitForSeconds(3);
        main.SetActive (true);
		text.text = "Welcome to youe new home. You may not return to the store unless you have at least a dollar";
		status.text = "Energy: " + Energy.ToString () + "\nMoney: $" + money.ToString ();
		Invoke ("DimLight", 0);
	}
	void DimLight ()
	{
		// Steps intensity down 0.1 every 0.05 seconds and stops once it has passed below zero.
		if (light.intensity >= 0) {
			light.intensity -= 0.1f;
			Invoke ("DimLight", 0.05f);
		}
	}
	public void SearchDumpster ()
	{
		// Each search costs 5 energy, so energy of exactly 5 cannot search; a roll of 51-100 gives
		// a dollar, 31-50 food worth 10 energy, and 0-30 nothing.
		if (Energy > 5) {
			Energy -= 5;
			int findtool = UnityEngine.Random.Range (0, 101);
			if (findtool > 50) {
				money++;
				text.text = "You found a dollar!!!\nYou may choose to return to the store.";
			} else if (findtool > 30) {
				text.text = "You found a some food!";
				Energy += 10;
			} else {
				text.text = "A wave of panic and desperation overtakes you as you find nothing.";
			}
			status.text = "Energy: " + Energy.ToString () + "\nMoney: $" + money.ToString ();
			// Only the first two lines are replaced, so any other save lines are written back
			// unchanged.
			stats [0] = money.ToString ();
			stats [1] = Energy.ToString ();
			File.WriteAllLines (Path.Combine (Application.persistentDataPath, "SaveFile.dat"), stats);
		} else
			text.text = "You are not strong enough to search";
	}
	public void ReturnToStore ()
	{
		if (money > 0) {
            SceneManager.LoadScene("Store 3.0");
		} else
			text.text = "You are still broke";
	}
    public void ToMenu()
    {
        SceneManager.LoadScene(0);
    }
}
