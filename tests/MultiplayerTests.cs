using Example;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// MP1: the "Multiplayer" scene (ScratchOffManager) against the Play Games stand-in's opponent.
public class MultiplayerTests
{
	static Session Open()
	{
		var s = new Session(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), 1);
		s.Run("click Multiplayer");
		return s;
	}

	// Signed in and connected; the round has just started.
	static Session Round()
	{
		var s = Open();
		foreach (string l in new[] { "click StartOnline", "click StartOnline", "peer join", "wait 3.05" }) s.Run(l);
		return s;
	}

	static string Sent => StandInOpponent.Received.LastOrDefault();
	static long Money => Controls2_0._Controls.money;
	static float Energy => EnergyLevels._EnergyLevels.EnergyLevel;
	static Animator Cam => Camera.main.GetComponent<Animator>();
	static void NoExceptions() => Assert.DoesNotContain(Host.Printed, l => l.StartsWith("[exception]"));

	[Fact]
	public void RoundAgainstTheOpponent()
	{
		var s = Open();
		Assert.Equal("Multiplayer", Host.SceneName);
		// signed out: the press only signs in
		s.Run("click StartOnline");
		Assert.True(GooglePlay.sInstance.Authenticated);
		Assert.NotNull(Host.Find("Lobby"));
		s.Run("click StartOnline");
		Assert.Null(Host.Find("Lobby"));
		Assert.Equal("Searching for a player...", s.Text("SearchText"));
		s.Run("peer join");
		Assert.Contains("Player Found.", s.Text("SearchText"));
		s.Run("wait 2.9");
		Assert.Null(s.Text("Timer"));
		s.Run("wait 0.15");
		Assert.Equal("3:00", s.Text("Timer"));
		Assert.Null(s.Text("SearchText"));
		s.Run("wait 3");
		Assert.Equal("2:57", s.Text("Timer"));
		Assert.Equal("s\n50000\n100", Sent);
		// the timer pads seconds under ten
		s.Run("wait 52");
		Assert.Equal("2:05", s.Text("Timer"));
		s.Run("wait 65");
		Assert.Equal("1:00", s.Text("Timer"));
		s.Run("wait 60");
		Assert.Equal("e\n0", Sent);
		Assert.Null(s.Text("Timer"));
		// a tie counts as a loss: only the regards button
		s.Run("peer e\\n0");
		Assert.Contains("You are the loser this round!", s.Text("ResultsText"));
		Assert.Null(Host.Find("Glory"));
		s.Run("click Regards");
		Assert.Equal("R", Sent);
		s.Run("click Menu2");
		Assert.Equal("Menu", Host.SceneName);
		Assert.Contains("[opponent] player left", Host.Printed);
		NoExceptions();
	}

	[Fact]
	public void MessagesFromTheOpponent()
	{
		var s = Round();
		var m = Host.Find("ScratchOffManager").GetComponent<ScratchOffManager>();
		s.Run("peer s\\n12000\\n75");
		Assert.Equal("$12000", s.Text("EnemyMoney"));
		Assert.Equal(0.75f, m.EnemyEnergy.fillAmount);
		// short or unreadable stats, an empty message, an unknown kind, a bomb without a wire: ignored
		foreach (string l in new[] { "peer s\\n5", "peer s\\n5\\nlots", "peer", "peer x", "peer B", "peer e\\nlots" }) s.Run(l);
		Assert.Equal("$12000", s.Text("EnemyMoney"));
		Assert.Null(Host.Find("IncomingBomb"));
		Assert.Equal("Results", m.ResultsText.text);

		// a torch with no ticket: we answer "t"; their "t" gives us half the torch back
		s.Run("peer T");
		Assert.Equal("t", Sent);
		s.Run("peer t");
		Assert.Equal("Player wasn't scratching a ticket", s.Text("GiftText"));
		s.Run("wait 2");
		Assert.Equal(52500, Money);
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "SaveFile.dat")));	// the round is not saved
		Assert.Equal(2500, Controls2_0._Controls.TaxableIncome);

		// a torch burns the ticket in 0.5 s steps, two flame retardants make them 0.7 s
		s.Run("click BuyJerry");
		var ticket = Controls2_0._Controls.CurrentTicket;
		s.Run("peer T");
		s.Run("wait 1.2");
		Assert.True(ticket.GetComponent<SpriteRenderer>().color.b < 0.8f);
		s.Run("wait 4.5");
		Assert.Null(Controls2_0._Controls.CurrentTicket);
		Assert.NotNull(Host.Find("Counter"));
		s.Run("click FlameRetardant");
		s.Run("click FlameRetardant");
		s.Run("click BuyJerry");
		s.Run("peer T");
		s.Run("wait 6");
		Assert.NotNull(Controls2_0._Controls.CurrentTicket);
		s.Run("wait 2.5");
		Assert.Null(Controls2_0._Controls.CurrentTicket);

		// a bomb hides the ticket in play; a wrong wire costs 25 energy, the right one brings it back and says "b"
		s.Run("click BuyJerry");
		ticket = Controls2_0._Controls.CurrentTicket;
		s.Run("peer Bg");
		Assert.False(ticket.activeSelf);
		s.Run("click CutRed");
		Assert.Equal(75, Energy);
		s.Run("click CutGreen");
		Assert.True(ticket.activeSelf);
		Assert.Null(Host.Find("IncomingBomb"));
		Assert.Equal("b", Sent);
		// with the kit the first wrong cut of each bomb is free; no ticket: the shop's counter is hidden
		s.Run("click BombKit");
		s.Run("click Trash");
		s.Run("wait 1.5");
		s.Run("peer Br");
		Assert.Null(Host.Find("Counter"));
		s.Run("click CutGreen");
		s.Run("click CutYellow");
		Assert.Equal(50, Energy);
		s.Run("click CutRed");
		Assert.NotNull(Host.Find("Counter"));
		s.Run("peer By");
		s.Run("click CutGreen");
		Assert.Equal(50, Energy);
		s.Run("click CutYellow");

		// a punch for a second; with the shield the animation runs three times faster
		s.Run("peer F");
		Assert.True(Cam.GetBool("Punched"));
		Assert.Equal(1, Cam.speed);
		s.Run("wait 1.1");
		Assert.False(Cam.GetBool("Punched"));
		s.Run("click Shield");
		s.Run("peer F");
		Assert.Equal(3, Cam.speed);

		// end stats: more than theirs wins; glory and regards are told
		s.Run("peer e\\n2499");
		Assert.Contains("You are the champion this round!", m.ResultsText.text);
		Assert.True(m.GloryButton.activeSelf);
		s.Run("peer G");
		s.Run("peer R");
		Assert.EndsWith("The enemy basks in his/her glory!\n\nThe enemy sends their regards\n on a job well done! Good Job!", m.ResultsText.text);
		NoExceptions();
	}

	[Fact]
	public void PurchasesWithEnoughAndTooLittleMoney()
	{
		var s = Round();
		Controls2_0._Controls.money = 12000;
		s.Run("click Shield");
		Assert.Equal("You can't afford that", s.Text("SpecialText"));
		Assert.Equal(12000, Money);
		Controls2_0._Controls.money = 50000;
		s.Run("click SendFist");
		Assert.Equal("F", Sent);
		Assert.Equal("You knocked their lights out!", s.Text("GiftText"));
		s.Run("click SendFist");
		s.Run("click Bomb");
		s.Run("click SendBombRed");
		Assert.Equal("Br", Sent);
		Assert.Equal("error: button is not interactable: Bomb", s.Run("click Bomb")[0]);
		s.Run("click SendTorch");
		Assert.Equal("T", Sent);
		Assert.Equal(5000, Money);
		Assert.Equal("$5,000", s.Text("MoneyText"));
		// exactly the price is not enough
		foreach (string b in new[] { "SendTorch", "SendFist", "BombKit", "Shield" }) s.Run("click " + b);
		Assert.Equal("You can't afford this", s.Text("GiftText"));
		Assert.Equal("You can't afford that", s.Text("SpecialText"));
		// their "b" frees the bomb button again
		s.Run("peer b");
		s.Run("click Bomb");
		s.Run("click SendBombGreen");
		Assert.Equal("You can't afford this", s.Text("GiftText"));
		for (int i = 1; i <= 4; i++) s.Run("click FlameRetardant");
		Assert.Equal("+4 flame resistance", s.Text("SpecialText"));
		s.Run("click FlameRetardant");
		Assert.Equal("You can't afford this", s.Text("SpecialText"));
		Assert.Equal(1000, Money);
		Assert.Equal("T", Sent);
		s.Run("click Leave");
		Assert.Contains("[opponent] player left", Host.Printed);
		Assert.False(PlayGamesPlatform.Instance.RealTime.IsRoomConnected());
		NoExceptions();
	}

	[Fact]
	public void LeavingAndPlayingAgain()
	{
		// the opponent leaves mid-round: the round ends and the ticket goes
		var s = Round();
		s.Run("click BuyJerry");
		s.Run("peer leave");
		Assert.Contains("The Player left the game", s.Text("ResultsText"));
		Assert.Null(s.Text("Timer"));
		Assert.True(Controls2_0._Controls.CurrentTicket == null);	// destroyed
		s.Run("click PlayAgain");
		Assert.Equal("Multiplayer", Host.SceneName);
		Assert.Contains("[ad] interstitial shown", Host.Printed);
		// against the computer the round's panel opens without a room
		s.Run("click PlayComputer");
		Assert.Equal("", s.Text("Timer"));
		Assert.NotNull(Host.Find("Lobby"));
		// signed in, one press searches; after the round the menu button leaves the room and shows an ad
		s.Run("click StartOnline");
		s.Run("peer join");
		s.Run("wait 183.1");
		Host.Printed.Clear();
		s.Run("click MenuWithAds");
		Assert.Equal("Menu", Host.SceneName);
		Assert.Equal(new[] { "[opponent] player left", "[ad] interstitial shown" }, Host.Printed.Take(2));
		NoExceptions();
	}
	// ShopRoomManager tells a connected room what befell the player, and nobody once the room is left
	[Fact]
	public void TheShopTellsTheRoomOnlyWhileConnected()
	{
		var s = Round();
		var room = Controls2_0._Controls.GetComponent<ShopRoomManager>();
		room.SufferedTerribleFate(2);
		Assert.Equal("Player went to jail", Sent);
		room.ExclaimVictory(1500);
		Assert.Equal("Player won $1,500", Sent);
		s.Run("click OpenProfile");
		s.Run("click ProfilePicture");
		Assert.Contains("[opponent] player left", Host.Printed);
		s.Run("wait 0.1");
		Assert.Equal("PortraitTake", Host.SceneName);
		int heard = StandInOpponent.Received.Count;
		room.ExclaimVictory("Calculator");
		Assert.Equal(heard, StandInOpponent.Received.Count);
		NoExceptions();
	}
}
