// Stand-in for the Google Play Games plugin (sign-in and game-server stand-in): a local player who
// signs in when asked, achievements, scores and events kept in memory ("show" calls print them), and
// an in-process real-time room shared with a stand-in opponent the host drives (StandInOpponent).
using System.Text;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public const string PlayerId = "player1";
		public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

		// Forgets sign-in, the room and everything kept (a fresh process).
		public static void Reset()
		{
			Instance = new PlayGamesPlatform();
			StandInOpponent.Received.Clear();
		}

		bool signedIn;
		readonly List<string> unlocked = new List<string>();
		readonly Dictionary<string, int> steps = new Dictionary<string, int>();
		readonly Dictionary<string, long> best = new Dictionary<string, long>();
		readonly Dictionary<string, ulong> events = new Dictionary<string, ulong>();

		public RealTimeClient RealTime { get; } = new RealTimeClient();

		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			callback?.Invoke(true);
		}

		public bool IsAuthenticated() => signedIn;
		public string LocalUserName => signedIn ? "Player" : "";
		public string LocalUserId => signedIn ? PlayerId : "";
		public Texture2D LocalUserImage => signedIn ? new Texture2D(64, 64) : null;

		// Writes need a signed-in player; the callback tells whether it was kept.
		public void UnlockAchievement(string id, Action<bool> callback)
		{
			if (signedIn && !unlocked.Contains(id)) unlocked.Add(id);
			callback?.Invoke(signedIn);
		}

		public void IncrementAchievement(string id, int steps, Action<bool> callback)
		{
			if (signedIn) this.steps[id] = this.steps.GetValueOrDefault(id) + steps;
			callback?.Invoke(signedIn);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn && (!best.TryGetValue(board, out long b) || score > b)) best[board] = score;
			callback?.Invoke(signedIn);
		}

		public void IncrementEvent(string id, uint steps)
		{
			if (signedIn) events[id] = events.GetValueOrDefault(id) + steps;
		}

		public void ShowLeaderboardUI() => Show("leaderboards", best.Select(p => p.Key + " " + p.Value));
		public void ShowLeaderboardUI(string id) => Show("leaderboard " + id, best.Where(p => p.Key == id).Select(p => p.Value.ToString()));
		public void ShowAchievementsUI() => Show("achievements", unlocked.Select(a => a + " unlocked").Concat(steps.Select(p => p.Key + " " + p.Value + " steps")));
		public void ShowQuestsUI() => Show("events", events.Select(p => p.Key + " " + p.Value));

		static void Show(string what, IEnumerable<string> items)
		{
			var list = items.ToList();
			Host.Print("[" + what + "] " + (list.Count == 0 ? "none" : string.Join(", ", list)));
		}
	}

	// The in-process room service: players who ask for a quick game wait together until the
	// biggest minimum among them is met, then they form a room.
	public class RealTimeClient
	{
		class Seat { public string Id; public RealTimeMultiplayerListener Listener; public uint Min; public List<Seat> Room; }
		readonly List<Seat> seats = new List<Seat>();

		public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener)
			=> Ask(PlayGamesPlatform.PlayerId, minOpponents, listener);
		public void SendMessageToAll(bool reliable, byte[] data) => Send(PlayGamesPlatform.PlayerId, reliable, data);
		public void LeaveRoom() => Leave(PlayGamesPlatform.PlayerId);
		public bool IsRoomConnected() => InRoom(PlayGamesPlatform.PlayerId);

		internal bool Has(string id) => seats.Exists(s => s.Id == id);
		internal bool InRoom(string id) => seats.Exists(s => s.Id == id && s.Room != null);

		internal void Ask(string id, uint min, RealTimeMultiplayerListener listener)
		{
			Leave(id);
			seats.Add(new Seat { Id = id, Listener = listener, Min = min });
			var waiting = seats.FindAll(s => s.Room == null);
			if (waiting.Count < waiting.Max(s => s.Min) + 1) return;
			foreach (var s in waiting) s.Room = waiting;
			foreach (var s in waiting) s.Listener.OnRoomSetupProgress(100f);
			foreach (var s in waiting) s.Listener.OnRoomConnected(true);
		}

		internal bool Send(string id, bool reliable, byte[] data)
		{
			var me = seats.Find(s => s.Id == id);
			if (me?.Room == null) return false;
			foreach (var s in me.Room.ToArray())
				if (s != me) s.Listener.OnRealTimeMessageReceived(reliable, id, data);
			return true;
		}

		internal void Leave(string id)
		{
			var me = seats.Find(s => s.Id == id);
			if (me == null) return;
			seats.Remove(me);
			me.Room?.Remove(me);
			me.Listener.OnLeftRoom();
			foreach (var s in me.Room?.ToArray() ?? new Seat[0]) s.Listener.OnPeersDisconnected(new[] { id });
		}
	}

	// Host hook: the other player. Join asks for a quick game (one opponent), Send hands ASCII text
	// to the room, Leave leaves it; what it receives is printed and kept in Received.
	public static class StandInOpponent
	{
		public const string Id = "opponent1";
		public static readonly List<string> Received = new List<string>();
		static readonly Ear ear = new Ear();

		static RealTimeClient Room => PlayGamesPlatform.Instance.RealTime;
		public static bool Joined => Room.Has(Id);
		public static void Join() => Room.Ask(Id, 1, ear);
		public static void Leave() => Room.Leave(Id);

		public static void Send(string text)
		{
			if (!Room.Send(Id, true, Encoding.ASCII.GetBytes(text))) Host.Print("[opponent] not in a room");
		}

		class Ear : RealTimeMultiplayerListener
		{
			public void OnRoomSetupProgress(float percent) { }
			public void OnRoomConnected(bool success) => Host.Print("[opponent] room connected");
			public void OnLeftRoom() { }
			public void OnParticipantLeft(Participant participant) { }
			public void OnPeersConnected(string[] participantIds) { }
			public void OnPeersDisconnected(string[] participantIds) => Host.Print("[opponent] player left");
			public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
			{
				string text = Encoding.ASCII.GetString(data);
				Received.Add(text);
				Host.Print("[opponent got] " + text.Replace("\n", " | "));
			}
		}
	}
}
