/*
 * Drives the store's side panels through a scripted Session against a fresh Normal game in its own
 * temp folder. Each test clicks, waits and touches, then checks texts, the live Controls2_0 (C)
 * and EnergyLevels (E) singletons, and the files the game writes to that folder. Tests often set
 * singleton fields directly before acting, so a result depends on the values set, not on the saved
 * game. Fight and Scratch set up and play combat, and Catch steers the bin catcher. Dispose runs
 * after each test and fails it on any printed "[exception]" line.
 */
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The store's panels (S36 to S43): shrines, hirelings, the dumpsters, the bum, the sewers, combat, notices.
public class PanelTests : IDisposable
{
	/// <summary>
	/// A new GUID folder per test instance keeps one test's save files from reaching another, since
	/// xUnit builds one instance per test.
	/// </summary>
	string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
	Session s;

	public PanelTests()
	{
		// Starts a new Normal game and lets one second of game time pass before the test's first
		// step.
		s = new Session(dir, 1);
		s.Run("click NewNormal");
		s.Run("wait 1");
	}

	public void Dispose() => Assert.DoesNotContain(Host.Printed, p => p.StartsWith("[exception]"));

	static Controls2_0 C => Controls2_0._Controls;
	static EnergyLevels E => EnergyLevels._EnergyLevels;
	/// <summary>
	/// F reads a whole save file from this test's folder at call time, and T reads a UI text
	/// through the session.
	/// </summary>
	string F(string name) => File.ReadAllText(Path.Combine(dir, name));
	string T(string name) => s.Text(name);
	/// <summary>
	/// Host.Find gives null for a missing object, so Get then throws instead of returning a
	/// default.
	/// </summary>
	static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
	/// <summary>
	/// The lines run in order and their returned output is dropped, so an "error: ..." line goes
	/// unseen; tests that need it call s.Run directly.
	/// </summary>
	void Run(params string[] lines) { foreach (var l in lines) s.Run(l); }

	// Holds a finger on a combat card at world x (y -3.5): the camera maps 1 unit to 192 pixels around the centre
	void Scratch(float x) => Run($"touch {540 + x * 192} 288", "wait 0.7", "release");

	// Into the sewers with the key and a fight with that encounter file
	void Fight(int encounter = 0)
	{
		// Narrows the prefab's monster range to encounter and encounter + 1 before the clone is
		// made, so every fight uses that encounter; PotionsAndCooldowns passes 2 for its
		// three-monster fight.
		var cm = Resources.Load<Transform>("Combat").GetComponent<CombatManager>();
		cm.MonsterIndexMin = encounter;
		cm.MonsterIndexMax = encounter + 1;
		// Putting the key straight into the inventory on hand opens the sewer door at once; the 4
		// s wait lets the door sequence finish before Fight is pressed.
		Inventory._Inventory.InventoryOnHand.Add("Sewer Key");
		Run("click OpenSewers", "click SewerDoor", "wait 4", "click Fight");
	}

	[Fact]
	public void ShrineWishesSpendATenthAndDoNotSave()
	{
		C.Beads = 48; // a sure acceptance: 10 + 2 * 48 is over the 0-101 roll
		Run("click OpenShrines");
		Assert.Equal("Luck Bonus: 0/0", T("LuckBonus"));
		Run("click OfferLuck"); // 1% of $100
		Assert.Equal("Offering must be at least $5", T("ShrineStatus"));
		// A wish offers a tenth of money, so the $100 start gives a $10 offering and leaves $90,
		// which MoneyText shows below.
		Run("click WishLuck");
		Assert.Equal("Offering accepted! Luck has been increased by 22", T("ShrineStatus")); // sqrt(10 * 49)
		Assert.Equal("$90", T("MoneyText"));
		Run("click WishScratch");
		Assert.Equal("Offering accepted! Scratchrate increased by 0", T("ShrineStatus"));
		float energy = E.EnergyLevel;
		// Two wishes have left $81, whose tenth is taken as 8, so cbrt(392) ≈ 7.3 shows as 7.
		Run("click WishEnergy");
		Assert.Equal("Offering accepted! Energy loss rate increased by 7", T("ShrineStatus")); // cbrt(8 * 49)
		Assert.Equal(energy + 1, E.EnergyLevel, 1); // + sqrt(8), less the tick the update makes
		// Wishes change the stats but save no bonus, so the Shrines file stays at three zeros.
		Assert.Equal(new[] { "0", "0", "0" }, File.ReadAllLines(Path.Combine(dir, "Shrines")));
		Run("wait 5");
		Assert.Equal("The shrines hum quietly. Make an offering?", T("ShrineStatus"));
	}

	[Fact]
	public void OfferingsFollowTheirFormulasCapsAndCurses()
	{
		C.money = 10000;
		C.Beads = 48;
		C.PrayerMultiplier = 1; // caps: luck 1000, scratch 1.25, energy 18.125
		float luck = C.Luck, rate = C.ScratchRate;
		// Offerings give 1% of money: $100 of $10,000.
		Run("click OpenShrines", "click OfferLuck");
		Assert.Equal("Offering accepted! Luck has been increased by 70", T("ShrineStatus")); // sqrt(100 * 49)
		Assert.Equal(luck + 70, C.Luck);
		Assert.Equal("Luck Bonus: 70/1000", T("LuckBonus"));
		// Money is now $9,900, so this offering is 99 and cbrt(4851) ≈ 16.9 shows as 16 of the
		// 18.125 cap.
		Run("click OfferEnergy");
		Assert.Equal("Energy Bonus: 16/18.125", T("EnergyBonus")); // cbrt(99 * 49)
		Run("click OfferEnergy");
		Assert.EndsWith("Energy Bonus Capped", T("ShrineStatus"));
		Run("click OfferScratch", "click OfferScratch");
		Assert.EndsWith("ScratchRate bonus capped", T("ShrineStatus"));
		Assert.Equal(rate + 1.25f, C.ScratchRate, 3);
		// With $100,000,000 the offering is $1,000,000, and sqrt(49,000,000) = 7000 is far past
		// the luck cap of 1000.
		C.money = 100000000;
		Run("click OfferLuck");
		Assert.EndsWith("Luck bonus capped", T("ShrineStatus"));
		Assert.Equal(luck + 1000, C.Luck);
		// The Shrines file holds the three capped bonuses one per line, in luck, scratch, energy
		// order.
		Assert.Equal("1000\n1.25\n18.125", F("Shrines").Replace("\r", "").Trim());
		// No beads: most offerings are denied, and a few of those curse the luck bonus by 5%
		C.Beads = 0;
		Run("click CloseShrines", "click OpenShrines");
		// A curse is random, so the loop offers up to 300 times until one appears; 5% off 1000
		// leaves 950.
		for (int i = 0; i < 300 && !T("ShrineStatus").Contains("Cursed"); i++) Run("click OfferLuck");
		Assert.Equal("Offering Denied! Go away\nYou have been Cursed", T("ShrineStatus"));
		Assert.StartsWith("950\n", F("Shrines"));
		Assert.Equal(luck + 950, C.Luck, 2);
	}

	[Fact]
	public void HirelingsEarnAndCollect()
	{
		Run("click OpenHirelings");
		// Collect is not interactable before anything has been earned.
		Assert.Equal("error: button is not interactable: Collect", s.Run("click Collect")[0]);
		Run("click HireAndre1"); // $1000: too dear
		Assert.Equal("$100", T("MoneyText"));
		// Andre0 costs $50 and earns 0.1 a second: 30 s gives $3, so collecting leaves 100 − 50 +
		// 3 = $53.
		Run("click HireAndre0", "wait 30");
		Assert.Equal("Earnings:\n$3", T("Earnings"));
		Assert.False(Get<Button>("HireAndre0").interactable);
		Run("click Collect", "wait 2");
		Assert.Equal("$53", T("MoneyText"));
		// Collecting resets the third Hirelings line, the seconds counted so far, to 0.
		Assert.Equal("0", F("Hirelings").Split('\n')[2].Trim());
	}

	[Fact]
	public void TimeAwayCountsOnlyInsideTheEightHourWindow()
	{
		Run("click OpenHirelings", "click HireAndre0");
		foreach (var (away, elapsed, earned) in new[] { (1, "0", "$360"), (3, "21600", "$720") })
		{
			Run("click Collect", "pause");
			var lines = File.ReadAllLines(Path.Combine(dir, "Hirelings"));
			lines[0] = DateTime.Now.AddHours(-away).ToBinary().ToString();
			lines[2] = elapsed;
			File.WriteAllLines(Path.Combine(dir, "Hirelings"), lines);
			Run("resume");
			Assert.Equal("Earnings:\n" + earned, T("Earnings")); // 0.1 a second: 1 h away, or the 2 h left of 8
		}
		// 21600 plus the 7200 s just counted fills the 28800 s (eight hour) window.
		Assert.Equal("28800", F("Hirelings").Split('\n')[2].Trim());
		Run("wait 10");
		Assert.Equal("Earnings:\n$720", T("Earnings")); // the window is used up
	}

	[Fact]
	public void AlleyDiveAndPortal()
	{
		Run("click OpenAlley");
		var d = Get<Dumpster>("DumpsterDive");
		// Replacing Events fixes the dive's outcome; "andy" matches the text whatever the case of
		// its first letter.
		d.Events = new List<string> { "Candy" };
		Run("click Dive");
		Assert.Contains("andy", T("DiveStatus"));
		d.Events = new List<string> { "Secret" };
		// The 5 s wait clears the dive before a new one, and the Jump 1.1 s after this dive comes
		// too early, before the portal opens.
		Run("wait 5", "click Dive", "wait 1.1", "click Jump");
		Assert.Equal("You fall into more garbage", T("DiveStatus"));
		float energy = E.EnergyLevel;
		Run("wait 3.1", "click Dive");
		// Polls in steps of about one frame, up to 400 times, so the jump lands as soon as the
		// portal opens.
		for (int i = 0; i < 400 && T("DiveStatus") != "The portal is open! Jump now!!"; i++) Run("wait 0.0166");
		Run("click Jump");
		Assert.Equal("Entering portal...", T("DiveStatus"));
		Run("wait 3.1");
		Assert.Equal("Psst... the secret shopkeeper is in.", T("Says"));
		Assert.Equal(energy - 10, E.EnergyLevel, 1); // only the early jump halves energy
	}

	[Fact]
	public void DiveThresholds()
	{
		Run("click OpenAlley");
		Get<Dumpster>("DumpsterDive").Events = new List<string> { "Nothing" };
		// Energy 25 fails even with weariness 30; at energy 26 weariness 2 fails and 2.5 passes.
		foreach (var (energy, weariness, status) in new[] { (25f, 30f, "You are not healthy enough to dive"),
			(26f, 2f, "You are not healthy enough to dive"), (26f, 2.5f, "You didn't find anything") })
		{
			E.EnergyLevel = energy;
			E.Weariness = weariness;
			Run("click Dive");
			Assert.Equal(status, T("DiveStatus"));
		}
		// The one successful dive cost 10 energy and 0.5 weariness: 26 → 16 and 2.5 → 2.
		Assert.Equal(16, E.EnergyLevel);
		Assert.Equal(2, E.Weariness);
		// The bin: each caught bag costs 10 energy; below 25 it throws the player out
		Run("click CloseAlley", "click LookBehind", "click BackDoor");
		Get<Dumpster2>("Bin").Events = new List<string> { "Nothing" };
		Run("click DiveIn");
		Assert.Equal("You are not healthy enough to dive", T("BinStatus"));
		// At 36 the first caught bag leaves 26, still in; the second leaves 16, below 25.
		E.EnergyLevel = 36;
		E.Weariness = 30;
		Run("click DiveIn");
		Catch();
		Assert.NotNull(Host.Find("Inside"));
		Catch();
		Assert.Equal("You are not healthy enough to stay in the dumpster", T("BinStatus"));
		Assert.NotNull(Host.Find("Outside"));
	}

	// Drags the catcher under the newest bag and waits for it
	void Catch()
	{
		// The newest object with a Rigidbody is taken to be the falling bag.
		var bag = Host.SceneObjects.Last(g => g.GetComponent<Rigidbody>() != null);
		// The world-x gap to the catcher, divided by Host.FrameStep * 3, becomes the pixel offset
		// of a drag from screen x 540, and the 1 s wait lets the bag land.
		float dx = (bag.transform.position.x - Host.Find("Catcher").transform.position.x) / (Host.FrameStep * 3);
		Run("touch 540 1700", $"move {540 + dx} 1700", "release", "wait 1");
	}

	[Fact]
	public void BinBagsRunTheirEventsAndTheSecretStoreOpens()
	{
		Run("click LookBehind", "click BackDoor");
		var d2 = Get<Dumpster2>("Bin");
		d2.Events = new List<string> { "Pills" };
		Run("click DiveIn");
		Assert.Equal("You dive! Wee!!", T("BinStatus"));
		Catch();
		// Pills picks one outcome at random, so any of the known texts is accepted.
		Assert.Matches("Max Caff|Zeus|Wide Awake|didn't find|gunk", T("BinStatus"));
		d2.Events = new List<string> { "SecretStore" };
		Run("wait 1");
		Catch();
		Assert.Equal("The secret store: rare goods, no questions asked.", T("SecretStoreSays"));
		Assert.NotNull(Host.Find("Outside")); // climbed out first
		// Counts the bags left after the secret store opened, so the check after closing shows
		// that no new ones appear.
		int bags = Host.SceneObjects.Count(g => g.GetComponent<Rigidbody>() != null);
		Run("click CloseSecretStore", "wait 2");
		Assert.Null(Host.Find("SecretStoreSays"));
		Assert.True(Host.SceneObjects.Count(g => g.GetComponent<Rigidbody>() != null) <= bags); // no more spawn
	}

	[Fact]
	public void TheBumGivesTheSewerKeyOnce()
	{
		Run("click OpenAlley");
		Get<Dumpster>("DumpsterDive").Events = new List<string> { "Bum" };
		// Both rounds meet the bum, yet the Inventory file ends with one key.
		for (int i = 0; i < 2; i++)
		{
			Run("click Dive");
			Assert.StartsWith("A bum waves you over", T("BumSays"));
			Run("click GiveItem");
			Assert.Null(Host.Find("BumSays"));
		}
		Assert.Equal("Sewer Key\n", F("Inventory").Replace("\r", ""));
	}

	[Fact]
	public void SewersOpenWithTheKeyAndSellForYellowMoney()
	{
		// a gain waiting from combat joins the saved balance on the first visit
		File.WriteAllText(Path.Combine(dir, "Sewers"), "1");
		// The saved 1 plus a pending gain of 1 shows as $2.
		PlayerPrefs.SetInt("CurrencyGain", 1);
		Run("click OpenSewers", "click SewerDoor");
		Assert.Equal("$2", T("YellowMoney"));
		Assert.Equal("It's locked", T("EntranceText"));
		Assert.Null(Host.Find("MoneyText"));
		Inventory._Inventory.InventoryOnHand.Add("Sewer Key");
		Run("click SewerDoor", "wait 3.9");
		Assert.Null(Host.Find("Lobby"));
		Run("wait 0.2", "click BuyPotion6");
		Assert.Equal("Sorry dude, no can do", T("ConsumableQuantity"));
		PlayerPrefs.SetInt("CurrencyGain", 7);
		// Leaving and reopening twice still shows 2 + 7 = $9, so a pending gain is added only
		// once.
		for (int i = 0; i < 2; i++) Run("click LeaveSewers", "click OpenSewers");
		Assert.Equal("$9", T("YellowMoney"));
		// Potion 3 costs $2, and its count is the fourth line of Consumables.
		Run("click BuyPotion3");
		Assert.Equal("$7", T("YellowMoney"));
		Assert.Equal("You own 1", T("ConsumableQuantity"));
		Assert.Equal("7", F("Sewers"));
		Assert.Equal("1", File.ReadAllLines(Path.Combine(dir, "Consumables"))[3]);
	}

	[Fact]
	public void CombatAgainstARatEndsWithItsCurrency()
	{
		Fight();
		Assert.Equal("Left Sewer Rat has appeared!", T("Enemy0Says"));
		Assert.Null(Host.Find("Enemy1"));
		Run("click Bag", "click Potion1");
		Assert.Equal("You have none of these potions", T("PlayerStatus"));
		// Without a sword and before a win, neither clicking the enemy nor LeaveCombat changes the
		// status.
		Run("click Bag", "click Enemy0", "click LeaveCombat");
		Assert.Equal("You have none of these potions", T("PlayerStatus")); // no sword yet, not won yet
		// Card x −1.5 maps to screen x 540 − 288 = 252, which the test treats as the sword card.
		Scratch(-1.5f);
		Assert.Equal("Attack who?", T("PlayerStatus"));
		Run("click Enemy0");
		Assert.Equal("You dealt 10 damage to Sewer Rat", T("PlayerStatus"));
		Run("wait 5");
		Scratch(-1.5f);
		Run("click Enemy0");
		Assert.StartsWith("Congratulation!", T("PlayerStatus"));
		// The drop is read from the enemy's "dropped N" text and must reach the yellow money on
		// the next sewer visit.
		int drop = int.Parse(T("Enemy0Says").Split(" dropped ")[1].Split(' ')[0]);
		Run("click LeaveCombat");
		Assert.Null(Host.Find("Combat(Clone)"));
		Run("click OpenSewers");
		Assert.Equal("$" + drop, T("YellowMoney"));
	}

	[Fact]
	public void EnemyDamageFallsWithDefense()
	{
		Fight();
		float energy = E.EnergyLevel;
		Run("wait 3.1");
		Assert.Equal("Left Sewer Rat dealt 4 damage to you!", T("Enemy0Says"));
		Scratch(1.5f); // shield: defense 5 blocks 0.3 / 1.3
		Assert.Equal("Increased defense by 5", T("PlayerStatus"));
		Run("wait 2.5");
		Assert.Equal("Left Sewer Rat dealt 3.08 damage to you!", T("Enemy0Says"));
		// The energy lost is both hits together: 4 + 3.08.
		Assert.Equal(energy - 7.08f, E.EnergyLevel, 1);
	}

	[Fact]
	public void PotionsAndCooldowns()
	{
		for (int i = 1; i < 7; i++) Inventory._Inventory.Consumables[i] = "1";
		Fight(2); // an alligator, a mole man and a rat
		var cm = Get<CombatManager>("Combat(Clone)");
		// Energy 20 keeps both potions under the top: 20 + 25 + 50 = 95.
		E.EnergyLevel = 20;
		Run("click Bag", "click Potion1", "click Potion3");
		Assert.Equal(95, E.EnergyLevel, 0); // +25, +50 (less a tick's damage at most)
		Run("click Potion2");
		Assert.Equal((50 + 25 + 15) / 100f, cm.ManaBar.fillAmount);
		Run("click Potion5", "click Potion6", "click Potion4");
		Assert.Equal("0", T("Potion4Count"));
		Assert.Equal(25, cm.TotalDefense);
		Run("click Potion4");
		Assert.Equal("You have none of these potions", T("PlayerStatus"));
		Run("click Bag");
		Scratch(-1.5f);
		Run("click Enemy2");
		Assert.Equal("You dealt 35 damage to Sewer Rat", T("PlayerStatus")); // 10 + 25
		Run("wait 2.2");
		Assert.InRange(float.Parse(T("SwordValue")), 0.1f, 0.4f); // the halved cooldown: 2.5 s
		Run("wait 0.3");
		Assert.Equal("10", T("SwordValue"));
		Scratch(-1.5f);
		Run("click Enemy0");
		Assert.Equal("You dealt 22.5 damage to Alligator", T("PlayerStatus")); // the bonus halves
		// a cooldown potion at the countdown's last tenth: it steps past zero and still deals a new sword
		var counter = typeof(CombatManager).GetField("SwordCooldownCounter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		while ((float)counter.GetValue(cm) > 0.15f) Run("wait 0.02");
		Inventory._Inventory.Consumables[6] = "1";
		Run("click Bag", "click Potion6", "click Bag", "wait 0.3");
		Assert.Equal("10", T("SwordValue"));
	}

	[Fact]
	public void NoticesRevealExpireAndCloseThemselves()
	{
		// A new game shows the tip, which is gone after 9.5 s, and the back door stays hidden
		// until LookBehind.
		Assert.NotNull(Host.Find("Tip"));
		Assert.Null(Host.Find("BackDoor"));
		Run("wait 9.5");
		Assert.Null(Host.Find("Tip"));
		Run("click LookBehind");
		Assert.Null(Host.Find("Notice"));
		Assert.NotNull(Host.Find("BackDoor"));
		// A new session on the same folder continues the game, and there the back door is hidden
		// again.
		s = new Session(dir, 1);
		Run("click Continue", "wait 1", "click Dismiss");
		Assert.Null(Host.Find("Notice"));
		Assert.Null(Host.Find("BackDoor"));
	}
}
