/*
 * Drives the store scene end to end through text commands on a Session and checks what it shows,
 * prints, plays and writes to disk. Most tests go through Continue, which writes a comma-separated
 * save as SaveFile.dat lines and clicks Continue on the menu. A test then clicks store buttons,
 * waits game time, and reads labels, printed sound lines, scene names and files. Several tests
 * also read or set the live Controls2_0._Controls and GameSettings._GameSettings objects directly,
 * so a value a test sets stays in force for any later load in that test.
 */
using Example;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The store's own jobs (S1, S17 to S35) through the menu's Continue and the store's buttons.
public class StoreTests : IDisposable
{
	/// <summary>
	/// Each test instance gets its own fresh folder under the temp path, so saves, shrine,
	/// inventory and settings files never carry over between tests.
	/// </summary>
	string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

	// The engine catches a script's exception and prints it: none may happen
	public void Dispose() => Assert.DoesNotContain(Host.Printed, p => p.StartsWith("[exception]"));

	string F(string name) => Path.Combine(dir, name);

	// SaveFile.dat in its line order: money, energy, weariness, karma, fame, mode, beads,
	// taxable income, tax counter, age, level, experience
	Session Continue(string save = "100,100,30,50,0,Normal,0,0,0,18,1,0")
	{
		// A new Session on the same folder starts over from the menu; the file is written after
		// that, so the save Continue reads is the one given here. The 0.1 s wait lets the store
		// finish loading before the test reads anything.
		var s = new Session(dir, 1);
		File.WriteAllLines(F("SaveFile.dat"), save.Split(','));
		s.Run("click Continue");
		s.Run("wait 0.1");
		return s;
	}

	/// <summary>
	/// Reads whether a store button can be pressed; owned items are expected to come back with this
	/// false after a reload.
	/// </summary>
	static bool On(string button) => Host.Find(button).GetComponent<Button>().interactable;

	/// <summary>
	/// Counts exact matches, so a sound that plays twice, or on a later reload, changes the result.
	/// </summary>
	static int Count(string line) => Host.Printed.Count(p => p == line);

	[Fact]
	public void LoadAddsShrineAndFacebookBonusesOnce()
	{
		// The folder must exist before the bonus files are written, because Continue creates its
		// Session only afterwards.
		Directory.CreateDirectory(dir);
		File.WriteAllText(F("Shrines"), "2\n0.5\n3");
		File.WriteAllText(F("FBStats"), "4\n10\n0.25\n5");
		var s = Continue("250,80,30,50,0,Normal,0,0,0,18,1,0");
		s.Run("click OpenProfile");
		Assert.Equal("$250", s.Text("MoneyText"));
		Assert.Equal("7", s.Text("ProfileLuck"));			// 1 + shrine 2 + FB 4
		Assert.StartsWith("3.50", s.Text("ProfileScratchRate"));	// 1 + Normal 1.75 + 0.5 + 0.25
		Assert.Equal("93 Energy\nLoss Rate:\n38 seconds", s.Text("ProfileEnergy"));
		// After the load the FBStats file keeps its first and third lines and has its second and
		// fourth set to 0; that is what keeps those two bonuses from being granted again on the
		// next load.
		Assert.Equal(new[] { "4", "0", "0.25", "0" }, File.ReadAllLines(F("FBStats")));
		// Hardcore skips the FB bonus
		File.WriteAllText(F("FBStats"), "4\n10\n0.25\n5");
		s = Continue("250,80,30,50,0,Hardcore,0,0,0,18,1,0");
		Assert.Equal(4, File.ReadAllLines(F("FBStats")).Length);
		Assert.Equal("10", File.ReadAllLines(F("FBStats"))[1]);
		// an unreadable beads line: no beads, and the mode's scratch rate still added once
		float rate = Controls2_0._Controls.ScratchRate;
		s = Continue("250,80,30,50,0,Hardcore,x,0,0,18,1,0");
		Assert.Equal((0, rate), (Controls2_0._Controls.Beads, Controls2_0._Controls.ScratchRate));
	}

	[Theory]
	[InlineData("0,100,30,50,0,Normal,0,0,0,18,1,0", "Dumpster")]
	[InlineData("100,0,30,50,0,Normal,0,0,0,18,1,0", "Ambulance")]
	[InlineData("100,100,30,50,0,Normal,0,5000,41,18,1,0", "Prison")]
	[InlineData("100,100,30,50,0,Casual,0,5000,41,18,1,0", "Store 3.0")]
	public void LoadRedirects(string save, string scene)
	{
		// Each case changes one field: money 0, energy 0, or income 5000 with tax counter 41. The
		// last case shows that Casual ignores the tax counter and stays in the store.
		Continue(save);
		Assert.Equal(scene, Host.SceneName);
	}

	[Fact]
	public void UncleSamWaitsPastThirtyTurnIns()
	{
		// Counter 35 already shows the warning and 30 does not, so the line appears only once the
		// counter is above 30.
		var s = Continue("100,100,30,50,0,Normal,0,5000,35,18,1,0");
		Assert.Equal("Uncle Sam wants his taxes!", s.Text("UncleSamSays"));
		s = Continue("100,100,30,50,0,Normal,0,5000,30,18,1,0");
		Assert.Null(s.Text("UncleSamSays"));
	}

	[Fact]
	public void CandyPillsAndLuckItemsCheckPriceAndCaps()
	{
		// Starting at $100 the four buys cost 2 + 10 + 25 + 20 = 57, which leaves $43. Energy goes
		// 50 → 60 → 120, capped at 100. Weariness goes 170 → 230, capped at 200, and the profile
		// then shows that 200 as the loss-rate seconds.
		var s = Continue("100,50,170,50,0,Normal,0,0,0,18,1,0");
		s.Run("click CandyBar");		// $2, +10 energy
		s.Run("click EnergyDrink");		// $10, +60 capped at 100
		s.Run("click Vitamins");		// $25, +60 weariness capped at 200 (age 18)
		s.Run("click RabbitFoot");		// $20, +5 luck, icon 0
		Assert.Equal("$43", s.Text("MoneyText"));
		Assert.Equal("RabbitFoot icon", s.Text("RabbitFootIcon"));
		Assert.Null(s.Text("HorseshoeIcon"));
		// The Horseshoe refusal has its own sound, CantAffordLuck, separate from the CantAfford
		// sound of the non-luck wares.
		s.Run("click Horseshoe");		// $100: too little money
		Assert.Equal(1, Count("[sound] CantAffordLuck"));
		Assert.Equal("$43", s.Text("MoneyText"));
		s.Run("click OpenProfile");
		Assert.Equal("100 Energy\nLoss Rate:\n200 seconds", s.Text("ProfileEnergy"));
		Assert.Equal("6", s.Text("ProfileLuck"));
		// With $25 the $25 Vitamins are refused, so a buy needs more money than the price. Aspirin
		// then goes through: 25 − 20 = 5 shows its cost.
		s = Continue("25,50,30,50,0,Normal,0,0,0,18,1,0");
		s.Run("click Vitamins");		// exactly the price is not enough
		s.Run("click Aspirin");
		Assert.Equal("$20", s.Text("MoneyText"));
		Assert.Equal(1, Count("[sound] CantAfford"));
	}

	[Fact]
	public void CurioIsBoughtOnceAndKept()
	{
		// $600 minus Calculator and Clover leaves $50, so the two together cost $550. The $150
		// Glasses are then refused, and only that one CantAfford sound is heard.
		var s = Continue("600,100,30,50,0,Normal,0,0,0,18,1,0");
		s.Run("click Calculator");
		s.Run("click Clover");
		s.Run("click Glasses");			// $150 with $50 left
		Assert.Equal("$50", s.Text("MoneyText"));
		Assert.Equal(1, Count("[sound] CantAfford"));
		// Curios are written both to the Inventory file, one name per line in buy order, and to
		// PlayerPrefs. PlayerPrefs is not tied to the test folder, so later tests can still see
		// the Calculator as owned.
		Assert.Equal(new[] { "Calculator", "Clover" }, File.ReadAllLines(F("Inventory")));
		Assert.Equal(1, PlayerPrefs.GetInt("Calculator"));
		s.Run("click OpenProfile");
		Assert.Equal(new[] { "Calculator: Calculator icon", "Clover: Clover icon" }, s.Run("show CurInventory"));
		Assert.Equal("11", s.Text("ProfileLuck"));
		Assert.Equal("$550", s.Text("ProfileNetworth"));
		// The save is turned back into Continue's comma form so a real reload can show that owned
		// curios stay disabled while unbought ones stay on.
		Continue(File.ReadAllText(F("SaveFile.dat")).Trim().Replace("\n", ","));
		Assert.False(On("Calculator"));
		Assert.True(On("Glasses"));
	}

	[Fact]
	public void CurioWithoutSaveInAMultiplayerStore()
	{
		new Session(dir, 1);
		// Builds the store in its multiplayer form with money set directly, with no save loaded.
		// The 0.1 s run lets the scene start before the button is found.
		Host.RegisterScene("StoreRound", () => Scenes.StoreCore(true).Controls2.money = 600);
		Host.Start("StoreRound");
		Host.Run(0.1f);
		// The click goes straight to the Button's onClick because this test has no Session bound
		// to a variable.
		Host.Find("Calculator").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(550, Controls2_0._Controls.money);
		Assert.Equal(1, Controls2_0._Controls.Calculator);
		Assert.False(On("Calculator"));
		// A buy in this form must change only the live object: $50 is taken and the Calculator
		// flag is set, but neither the Inventory nor the save file is ever created.
		Assert.False(File.Exists(F("Inventory")));
		Assert.False(File.Exists(F("SaveFile.dat")));
	}

	[Fact]
	public void PrayerBeadsCostTenfoldEach()
	{
		var s = Continue("12,100,30,50,0,Normal,0,0,0,18,1,0");
		s.Run("click PrayerBeads");		// $1
		s.Run("click PrayerBeads");		// $10
		s.Run("click PrayerBeads");		// $100: too little
		Assert.Equal("$1", s.Text("MoneyText"));
		Assert.Equal("2", File.ReadAllLines(F("SaveFile.dat"))[6]);
		Assert.Equal(1, Count("[sound] CantAfford"));
	}

	[Fact]
	public void EquipmentIsSavedAndOwnedButtonsStayOff()
	{
		var s = Continue("250,100,30,50,0,Normal,0,0,0,18,1,0");
		s.Run("click WoodenSword");
		s.Run("click PotLid");
		// $250 minus sword and lid leaves $70. Each kind is saved to its own file, Swords, Shields
		// or Staves, and that file is made only when something of that kind is bought.
		s.Run("click OakStaff");		// $120 with $70 left: nothing happens
		Assert.Equal("$70", s.Text("MoneyText"));
		Assert.Equal("WoodenSword", File.ReadAllText(F("Swords")).Trim());
		Assert.Equal("PotLid", File.ReadAllText(F("Shields")).Trim());
		Assert.False(File.Exists(F("Staves")));
		Continue(File.ReadAllText(F("SaveFile.dat")).Trim().Replace("\n", ","));
		Assert.False(On("WoodenSword"));
		Assert.False(On("PotLid"));
		Assert.True(On("OakStaff"));
	}

	[Fact]
	public void EnergyDrainsThenAmbulance()
	{
		// At age 18 with weariness 3, a tick every 3 s takes 1 energy: after 3.5 s energy is 1.
		// The next tick brings it to 0, and the tick after that saves and starts the siren.
		var s = Continue("100,2,3,50,0,Normal,0,0,0,18,1,0");
		s.Run("click OpenProfile");
		s.Run("wait 3.5");
		Assert.Equal("1 Energy\nLoss Rate:\n3 seconds", s.Text("ProfileEnergy"));
		s.Run("wait 6");			// 0, then the next tick: save and siren
		Assert.Equal(1, Count("[sound] Ambulance"));
		Assert.Equal("0", File.ReadAllLines(F("SaveFile.dat"))[1]);
		// The ambulance scene follows only after a further delay; it is reached within the next 3
		// s.
		Assert.Equal("Store 3.0", Host.SceneName);
		s.Run("wait 3");
		Assert.Equal("Ambulance", Host.SceneName);
		// older players tire faster: at 21 a tick costs 1.3 and the wait shrinks by 1.25 s
		s = Continue("100,10,10,50,0,Normal,0,0,0,21,1,0");
		s.Run("click OpenProfile");
		s.Run("wait 10.5");
		Assert.Equal("8 Energy\nLoss Rate:\n8 seconds", s.Text("ProfileEnergy"));
	}

	[Fact]
	public void CasualHidesWaresAndNeverTires()
	{
		var s = Continue("100,50,3,50,0,Casual,0,0,0,18,1,0");
		// Ten seconds at weariness 3 would cost Normal energy three times, yet Casual still shows
		// 50.
		s.Run("wait 10");
		Assert.Null(Host.Find("Candy"));
		Assert.StartsWith("error: no active button", s.Run("click CandyBar")[0]);
		s.Run("click OpenProfile");
		Assert.StartsWith("50 Energy", s.Text("ProfileEnergy"));
		s.Run("click CasualMenu");
		Assert.Equal("Menu", Host.SceneName);
		// A default Normal game, where the same CasualMenu click leaves the scene unchanged.
		Continue();
		s.Run("click CasualMenu");		// only casual games leave this way
		Assert.Equal("Store 3.0", Host.SceneName);
	}

	[Fact]
	public void SettingsChangeTheLiveGameSettingsAndAreLoadedAgain()
	{
		var s = Continue();
		s.Run("click OpenSettings");
		s.Run("wait 0.1");
		var qs = Host.Find("SettingsPanel").GetComponent<qualitySets>();
		// The panel starts with dropdown index 2 for both quality and frame rate and both toggles
		// on, read after a 0.1 s wait for the panel to fill in.
		Assert.Equal((2, 2, true, true), (qs.QualDropdown.value, qs.FPSDropdown.value, qs.ScratchParticles.isOn, qs.FallingMoney.isOn));
		s.Run("click QualityLow");
		s.Run("click Fps45");
		Assert.Equal(45, Application.targetFrameRate);
		s.Run("click ToggleParticles");
		Assert.False(GameSettings._GameSettings.ScratchingParticles);
		// The falling-money toggle is clicked twice, so it ends on and the saved file can show one
		// changed toggle next to one unchanged.
		s.Run("click ToggleFallingMoney");
		Assert.False(GameSettings._GameSettings.FallingMoney);
		s.Run("click ToggleFallingMoney");
		s.Run("click SaveSettings");
		// The saved lines match, in order, quality index 0, particles False, falling money True
		// and frame-rate index 1.
		Assert.Equal(new[] { "0", "False", "True", "1" }, File.ReadAllLines(F("QualSettings")));
		// the store started again loads the saved choice, in GameSettings and in the panel
		s.Run("click ReturnToMenu");
		// Going through the menu and back, instead of using Continue, reloads the store on the
		// save it just wrote, so the settings must come from QualSettings.
		s.Run("click Continue");
		s.Run("click OpenSettings");
		s.Run("wait 0.1");
		Assert.Equal((false, true), (GameSettings._GameSettings.ScratchingParticles, GameSettings._GameSettings.FallingMoney));
		qs = Host.Find("SettingsPanel").GetComponent<qualitySets>();
		Assert.Equal((0, 1, false, true), (qs.QualDropdown.value, qs.FPSDropdown.value, qs.ScratchParticles.isOn, qs.FallingMoney.isOn));
	}

	[Fact]
	public void MuteTogglesTheMusic()
	{
		var s = Continue();
		var music = Camera.main.GetComponent<AudioSource>();
		s.Run("click Mute");
		// Mute stops the camera's music source, and a second click starts it again.
		Assert.False(music.isPlaying);
		s.Run("click Mute");
		Assert.True(music.isPlaying);
		Assert.Equal(2, Count("[sound] StoreMusic"));
		// After the mute and unmute clicks the button's picture is the same sprite object as entry
		// 1 of mutes.
		Assert.Same(GameSettings._GameSettings.mutes[1], Host.Find("Mute").GetComponent<Image>().sprite);
	}

	[Fact]
	public void MenuPictureAndAutosave()
	{
		var s = Continue();
		s.Run("click CandyBar");
		s.Run("click ReturnToMenu");
		Assert.Equal("Menu", Host.SceneName);
		// Returning to the menu writes the save: $100 minus the $2 candy bar gives 98 on the money
		// line.
		Assert.Equal("98", File.ReadAllLines(F("SaveFile.dat"))[0]);
		s = Continue(File.ReadAllText(F("SaveFile.dat")).Trim().Replace("\n", ","));
		// Autosave reads as on after a plain reload, and one click turns it off.
		Assert.True(Controls2_0._Controls.isAutosave);
		s.Run("click Autosave");
		Assert.False(Controls2_0._Controls.isAutosave);
		s.Run("click ChangePicture");
		Assert.Equal("PortraitTake", Host.SceneName);
	}

	[Fact]
	public void PaulCapsEnergyAtSix()
	{
		// With 5 energy FightPaul changes nothing; with 50, FightPaul then Paul leaves 6 energy
		// and plays the register sound once.
		var s = Continue("100,5,30,50,0,Normal,0,0,0,18,1,0");
		s.Run("click FightPaul");
		s.Run("click OpenProfile");
		Assert.StartsWith("5 Energy", s.Text("ProfileEnergy"));
		s = Continue("100,50,30,50,0,Normal,0,0,0,18,1,0");
		s.Run("click FightPaul");
		s.Run("click Paul");
		s.Run("click OpenProfile");
		Assert.StartsWith("6 Energy", s.Text("ProfileEnergy"));
		Assert.Equal(1, Count("[sound] CashRegister"));
	}

	/// <summary>
	/// Has no behavior; it only exists so CreateQuickGame has a listener to accept.
	/// </summary>
	class Listener : RealTimeMultiplayerListener
	{
		public void OnRoomSetupProgress(float percent) { }
		public void OnRoomConnected(bool success) { }
		public void OnLeftRoom() { }
		public void OnParticipantLeft(Participant participant) { }
		public void OnPeersConnected(string[] participantIds) { }
		public void OnPeersDisconnected(string[] participantIds) { }
		public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data) { }
	}

	[Fact]
	public void GooglePlayViewsNeedSignInAndNoRoom()
	{
		var s = Continue();
		s.Run("click Achievements");
		// Before sign-in, the Achievements click prints no achievements line at all.
		Assert.DoesNotContain(Host.Printed, p => p.StartsWith("[achievements]"));
		s.Run("click OpenProfile");
		// The first NetworthBoard click only signs in; the second one opens the board.
		s.Run("click NetworthBoard");		// signs in
		s.Run("click NetworthBoard");
		s.Run("click Leaderboards");
		s.Run("click Achievements");
		s.Run("click Quests");
		Assert.Contains("[leaderboard NETWORTH_LEADERBOARD_ID] none", Host.Printed);
		Assert.Contains("[leaderboards] none", Host.Printed);
		Assert.Contains("[achievements] none", Host.Printed);
		Assert.Contains("[events] none", Host.Printed);
		// Creating a room and having a peer join puts the game into a match; after that the three
		// view buttons must print nothing, which the unchanged Printed count shows.
		PlayGamesPlatform.Instance.RealTime.CreateQuickGame(1, 1, 0, new Listener());
		s.Run("peer join");
		int n = Host.Printed.Count;
		s.Run("click Leaderboards");
		s.Run("click Achievements");
		s.Run("click Quests");
		Assert.Equal(n, Host.Printed.Count);
	}

	[Fact]
	public void ProfileClampsKarmaAndShowsStats()
	{
		// Karma 150 is shown as 100, and the later save with -20 is shown as 0, so the profile
		// clamps karma to 0..100.
		var s = Continue("100,100,30,150,0,Hard,3,0,0,18,4,0");
		s.Run("click OpenProfile");
		Assert.Equal("100", s.Text("ProfileKarma"));
		Assert.Equal("3", s.Text("ProfileBeads"));
		Assert.Equal("Scratcher Level:\n4", s.Text("ProfileLevel"));
		s.Run("click LuckInfo");
		Assert.Contains(Host.Printed, p => p.Contains("Toast") && p.Contains("Luck"));
		// BackButton closes the profile, so no object named Profile can be found afterwards.
		s.Run("click BackButton");
		Assert.Null(Host.Find("Profile"));
		s = Continue("100,100,30,-20,0,Normal,0,0,0,18,1,0");
		s.Run("click OpenProfile");
		Assert.Equal("0", s.Text("ProfileKarma"));
		s.Run("click ProfilePicture");
		Assert.Equal("PortraitTake", Host.SceneName);
	}

	[Fact]
	public void StorekeeperGiftAndModeLabel()
	{
		var s = Continue();
		// The speech goes back to the greeting after 5 s. The Mode label shows the mode name and
		// then, after more time, the level.
		s.Run("click Ask2");
		Assert.Equal("Win big often and the tax man comes.", s.Text("StoreKeepSpeech"));
		s.Run("wait 5");
		Assert.Equal("Welcome! Feeling lucky today?", s.Text("StoreKeepSpeech"));
		s.Run("wait 5");
		Assert.Equal("Normal", s.Text("Mode"));
		s.Run("wait 10");
		Assert.Equal("level: 1", s.Text("Mode"));
		s.Run("click Gift");
		Assert.Equal("A gift box appears on the counter.", s.Text("GiftSays"));
		// The gift is created as a child of the Controls object, and the (Clone) suffix marks it
		// as an instance of a prefab.
		Assert.Equal("Controls", Host.Find("Gift(Clone)").transform.parent.name);
	}

	// Shrine luck -1 leaves Luck at 0 (no Jerry prize can win); 1000 makes every draw win.
	Session WithLuck(string luck, string save)
	{
		// Only the first Shrines line, luck, changes; the scratch-rate and third lines are set to
		// 0 so they add nothing.
		Directory.CreateDirectory(dir);
		File.WriteAllText(F("Shrines"), luck + "\n0\n0");
		var s = Continue(save);
		s.Run("click BuyJerry");
		s.Run("scratch");
		return s;
	}

	[Fact]
	public void ALossAtZeroGoesToTheDumpster()
	{
		// A losing $1 ticket takes $5 down to $4, and with money left no dumpster follows even
		// after 6 s.
		var s = WithLuck("-1", "5,100,30,50,0,Normal,0,0,0,18,1,0");
		s.Run("click Claim");
		s.Run("wait 6");
		Assert.Equal("$4", s.Text("MoneyText"));			// money left: no dumpster
		// From $1 the same loss leaves 0: the Broke sound plays, money 0 is saved, and the
		// dumpster scene comes 5 s later.
		s = WithLuck("-1", "1,100,30,50,0,Normal,0,0,0,18,1,0");
		s.Run("click Claim");
		s.Run("wait 0.1");
		Assert.Equal(1, Count("[sound] Broke"));
		Assert.Equal("0", File.ReadAllLines(F("SaveFile.dat"))[0]);
		s.Run("wait 5");
		Assert.Equal("Dumpster", Host.SceneName);
	}

	[Fact]
	public void WinCountsUpWithTheCalculatorShowingEarnings()
	{
		// Clears PlayerPrefs so a Calculator owned by an earlier test cannot leave its button off.
		PlayerPrefs.DeleteAll();
		var s = WithLuck("1000", "200,100,30,50,0,Normal,0,0,0,18,1,0");
		s.Run("click Trash");
		// 200 − 1 for the first ticket − 50 for the Calculator leaves $149.
		s.Run("click Calculator");				// $149 left
		s.Run("click BuyJerry");
		s.Run("scratch");
		// ClaimAgain takes $1 for the next ticket at once, giving $147, while the prize is added
		// in steps over the next frames.
		s.Run("click ClaimAgain");				// pays, buys the next ticket and shows the earnings
		int won = int.Parse(s.Text("MoneyShow(Clone)").Trim('$', ','));
		Assert.True(won > 0);
		Assert.Equal("$147", s.Text("MoneyText"));
		var shown = new List<string>();
		// 120 frames are enough for the count-up to end. Taking distinct values keeps the order in
		// which labels first appeared, so the last one is the final total.
		for (int i = 0; i < 120; i++) { Host.Frame(); shown.Add(s.Text("MoneyText")); }
		shown = shown.Distinct().ToList();
		Assert.Equal((147 + won).ToString("C0"), shown.Last());
		Assert.Contains(shown, t => t.Contains(" + "));	// a tenth of the rest each frame
		// The save holds the full total while the label is still counting up.
		Assert.Equal((147 + won).ToString(), File.ReadAllLines(F("SaveFile.dat"))[0]);
	}

	[Fact]
	public void TaxManAfterThirtyTurnInsOverAThousand()
	{
		// A ticket with tax counter 30 shows the warning, so each trashed ticket with income over
		// $1000 raises the counter. From 40 the same step goes to prison 5 s later.
		var s = Continue("100,100,30,50,0,Normal,0,5000,30,18,1,0");
		s.Run("click BuyJerry");
		s.Run("click Trash");
		Assert.Equal("Uncle Sam wants his taxes!", s.Text("UncleSamSays"));
		Assert.Equal("The jail man is coming for your taxes!", s.Text("Says"));
		Assert.Equal(1, Count("[sound] UncleSam"));
		s = Continue("100,100,30,50,0,Normal,0,5000,40,18,1,0");
		s.Run("click BuyJerry");
		s.Run("click Trash");
		s.Run("wait 5");
		Assert.Equal("Prison", Host.SceneName);
		// income of $1000 or less clears both counters
		s = Continue("100,100,30,50,0,Normal,0,1000,30,18,1,0");
		s.Run("click BuyJerry");
		s.Run("click Trash");
		s.Run("wait 1.5");
		Assert.Null(s.Text("UncleSamSays"));
		Assert.Equal(new[] { "0", "0" }, File.ReadAllLines(F("SaveFile.dat")).Skip(7).Take(2));
	}

	[Fact]
	public void LevelUpFromLevelupData()
	{
		// Experience 3 plus one per ticket gives 4, then 5, which reaches the level-up.
		var s = Continue("100,100,30,50,0,Normal,0,0,0,18,1,3");
		s.Run("click BuyJerry");
		s.Run("click Trash");				// 4 of 5
		Assert.Null(s.Text("Says"));
		s.Run("click BuyJerry");
		s.Run("click Trash");				// 5: level 2, +0.5 luck, +0.1 scratch rate
		Assert.Equal("Level up! More luck and a faster scratch.", s.Text("Says"));
		s.Run("click OpenProfile");
		Assert.Equal("Scratcher Level:\n2", s.Text("ProfileLevel"));
		// The Normal rate 1 + 1.75 = 2.75 plus the level's 0.1 gives 2.85.
		Assert.StartsWith("2.85", s.Text("ProfileScratchRate"));
		s.Run("wait 10");
		Assert.Null(s.Text("Says"));
		// The last two save lines, level and experience, become 2 and 0, so experience starts over
		// after a level-up.
		Assert.Equal(new[] { "2", "0" }, File.ReadAllLines(F("SaveFile.dat")).Skip(10));
	}
}
