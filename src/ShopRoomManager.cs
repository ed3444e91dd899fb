using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Tells the other players of a connected room what happened in this shop.
/// </summary>
public class ShopRoomManager : MonoBehaviour {

	public bool roomConnected {
		get { return PlayGamesPlatform.Instance.RealTime.IsRoomConnected (); }
	}

	public void ExclaimVictory(string item)
	{
		Tell ("Player bought " + item);
	}

	public void ExclaimVictory(int amount)
	{
		Tell ("Player won " + amount.ToString ("C0"));
	}

	// 0 broke, 1 hospital, 2 jail
	public void SufferedTerribleFate(int fate)
	{
		string[] fates = { "went broke", "was hospitalized", "went to jail" };
		Tell ("Player " + fates [fate]);
	}

	public void LeaveRoom()
	{
		if (roomConnected) {
			PlayGamesPlatform.Instance.RealTime.LeaveRoom ();
		}
	}

	void Tell(string s)
	{
		if (roomConnected) {
			PlayGamesPlatform.Instance.RealTime.SendMessageToAll (true, System.Text.Encoding.ASCII.GetBytes (s));
		}
	}
}
