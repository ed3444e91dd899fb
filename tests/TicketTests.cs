/*
 * Buys each ticket kind in a new normal game and checks that the money paid out matches what the
 * ticket shows. Val turns prize labels into amounts, and Lines and Numbers read a slot's number
 * and prize. Winners sums the lucky slots whose number is also a winning number, and Pay
 * scratches, presses Claim or another button, and returns how much the money grew once the
 * count-up ends. Several tests change a ticket prefab's public fields or the live Luck through C
 * before buying, so the next ticket built from that prefab follows those values.
 */
using System.Globalization;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The ticket kinds (S2 to S16) through the store's buy buttons, the scratch command and the tickets' buttons.
// Prize draws use an unseeded System.Random, so each test reads what the ticket shows and checks the pay against it.
public class TicketTests : IDisposable
{
	/// <summary>
	/// Each test runs on its own temp folder and its own Session. The constructor clicks NewNormal
	/// and waits 1 s, so every test starts with a new game holding $100.
	/// </summary>
	string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
	Session s;

	public TicketTests()
	{
		s = new Session(dir, 3);
		s.Run("click NewNormal");
		s.Run("wait 1");
	}

	public void Dispose() => Assert.DoesNotContain(Host.Printed, p => p.StartsWith("[exception]"));

	static Controls2_0 C => Controls2_0._Controls;

	/// <summary>
	/// Only the first space-separated word of the label is read, so a label still counting up still
	/// parses; en-US currency style accepts "$" and thousands commas.
	/// </summary>
	long Cash => long.Parse(s.Text("MoneyText").Split(' ')[0], NumberStyles.Currency, CultureInfo.GetCultureInfo("en-US"));

	// A label's amount: "$1,000", "$25K", "$2.5K", "$2M"
	static long Val(string label)
	{
		// Example: "$2.5K" becomes 2.5 × 1e3 = 2500, and "$2M" becomes 2000000. Rounding turns the
		// double back into an exact whole amount.
		label = label.Replace("$", "").Replace(",", "");
		double m = label.EndsWith("K") ? 1e3 : label.EndsWith("M") ? 1e6 : 1;
		return (long)Math.Round(double.Parse(label.TrimEnd('K', 'M'), CultureInfo.InvariantCulture) * m);
	}

	static T Prefab<T>(int i) => C.Tickets[i].GetComponent<T>();

	static string[] Lines(string name) => (Host.Find(name).GetComponent<TextMesh>()?.text ?? Host.Find(name).GetComponent<Text>().text).Split('\n');

	static HashSet<string> Numbers(string prefix, int n) => Enumerable.Range(1, n).Select(i => Lines(prefix + i)[0]).ToHashSet();

	// The lucky slots whose number is a winning number (the others may never show one), and their sum
	static long Winners(string win, int nWin, string lucky, int nLucky)
	{
		var w = Numbers(win, nWin);
		// A lucky slot counts only when its number is in the set of winning numbers; non-matching
		// slots add nothing.
		return Enumerable.Range(1, nLucky).Select(i => Lines(lucky + i)).Where(l => w.Contains(l[0])).Sum(l => Val(l[1]));
	}

	// Scratches, presses the button and returns what the money grew by once the count-up is over
	long Pay(string button = "Claim")
	{
		s.Run("scratch");
		// Money is read after scratching, so only the Claim or Trash press and the 3 s count-up
		// that follows fall between the two readings.
		long before = Cash;
		s.Run("click " + button);
		s.Run("wait 3");
		return Cash - before;
	}

	[Fact]
	public void BuyTakesThePriceAndSavesAndTooLittleMoneyBuysNothing()
	{
		s.Run("click BuyJerry");
		Assert.Equal("$99", s.Text("MoneyText"));
		// Unity's overloaded == is true once the texture is destroyed, which is how the test sees
		// that Trash removes the ticket's screen copy.
		var picture = Host.Find("JerryTicket(Clone)").GetComponent<JerryTicket>().tex;
		s.Run("click Trash");
		Assert.True(picture == null);	// the ticket's screen copy goes with it
		s.Run("click BuyQuick600");
		// The $20 Quick600 takes $99 to $79, and the save is written right away. Two $30 Extremes
		// then bring it to $19, so a third is refused.
		Assert.Equal("$79", s.Text("MoneyText"));
		Assert.NotNull(Host.Find("Quick600Ticket(Clone)"));
		Assert.Equal("79", File.ReadAllLines(Path.Combine(dir, "SaveFile.dat"))[0]);
		s.Run("click Trash");
		s.Run("wait 2");
		for (int i = 0; i < 2; i++)
		{
			s.Run("click BuyExtreme");
			picture = Host.Find("ExtremeTicket(Clone)").GetComponent<ExtremeTicket>().tex;
			s.Run("click Trash");
			s.Run("wait 2");
			Assert.True(picture == null);
		}
		s.Run("click BuyExtreme");
		Assert.Equal("$19", s.Text("MoneyText"));
		Assert.Null(Host.Find("ExtremeTicket(Clone)"));
		Assert.Contains("[sound] CantAfford", Host.Printed);
	}

	[Fact]
	public void TheLastPrizeAndTheLastLuckySlotCanBeDrawn()
	{
		var j = Prefab<JerryTicket>(0);
		// With chance 0 for the $1 prize and 100 for the $7 prize, only the last prize is ever
		// drawn, so any win is a multiple of 7.
		j.Prizes = new[] { 1, 7 };
		j.Chances = new double[] { 0, 100 };
		s.Run("click BuyJerry");
		long won = Winners("Win", 3, "Lucky", 8);
		Assert.True(won > 0 && won % 7 == 0);
		Assert.Equal(won, Pay());
		// as many sure wins as lucky slots fill every slot
		j.Prizes = new[] { 7 };
		j.Chances = new double[] { 100 };
		// Eight sure wins of $7 fill all eight lucky slots: 8 × 7 = 56.
		j.numprizes = 8;
		s.Run("click BuyJerry");
		Assert.Equal(56, Winners("Win", 3, "Lucky", 8));
	}

	[Fact]
	public void ScratchFadesCoversAndShowsClaimWhenAllAreGoneOrAtOnceWithAScanner()
	{
		s.Run("click BuyJerry");
		var cover = Host.Find("Cover1");
		// The touch starts over the first cover in screen space and drags 20 px in 0.1 s: enough
		// to fade it partway, but not to clear it or show Claim.
		var at = Camera.main.WorldToScreenPoint(cover.transform.position);
		s.Run($"touch {at.x} {at.y}");
		s.Run($"move {at.x + 20} {at.y} 0.1");
		float a = cover.GetComponent<Renderer>().material.color.a;
		Assert.InRange(a, 0.15f, 0.99f);
		Assert.Null(Host.Find("Claim"));
		s.Run("release");
		s.Run("scratch");
		// A full scratch sets alpha to 0 and removes the collider, so a cleared cover can no
		// longer be hit.
		Assert.Equal(0f, cover.GetComponent<Renderer>().material.color.a);
		Assert.Null(cover.GetComponent<Collider>());
		Assert.NotNull(Host.Find("Claim"));
		s.Run("click Trash");
		// With the scanner owned, a George ticket shows Claim at once, while a Cat ticket still
		// has to be scratched.
		C.BarcodeScanner = 1;
		s.Run("click BuyGeorge");
		Assert.NotNull(Host.Find("Claim"));
		s.Run("click Trash");
		s.Run("click BuyCat");
		Assert.Null(Host.Find("Claim"));
	}

	[Fact]
	public void ClaimPaysTheMatchedPrizesSavesAndPostsTheBoard()
	{
		// The player is signed in first so a claim can post to the ticket's leaderboard and unlock
		// achievements.
		GooglePlay.sInstance.Authenticate();
		C.Luck = 20;
		long best = 0;
		for (int i = 0; i < 3; i++)
		{
			s.Run("click BuyJerry");
			long won = Winners("Win", 3, "Lucky", 8);
			Assert.Equal(won, Pay());
			best = Math.Max(best, won);
		}
		// Three claims in a row leave only the highest single payout in the LB_Jerry file, not the
		// last or the sum.
		Assert.Equal(best.ToString(), File.ReadAllText(Path.Combine(dir, "Leaderboards", "LB_Jerry")));
		Assert.Equal(Cash.ToString(), File.ReadAllLines(Path.Combine(dir, "SaveFile.dat"))[0]);
		Assert.Null(Host.Find("JerryTicket(Clone)"));
		s.Run("click Achievements");
		Assert.Contains(Host.Printed, p => p.StartsWith("[achievements]") && p.Contains("CgkI65SLjt8KEAIQHg unlocked"));
		s.Run("click BuyJerry");
		s.Run("click TicketBoard");
		Assert.Contains("[leaderboard LB_Jerry] " + best, Host.Printed);
	}

	[Fact]
	public void ClaimAgainBuysTheSameKindAndTheCalculatorShowsTheEarnings()
	{
		C.Calculator = 1;
		C.Luck = 20;
		s.Run("click BuyGeorge");
		var first = Host.Find("GeorgeTicket(Clone)");
		// A George payout is the matched prizes times the Bonus label, read as a number without
		// its X.
		long won = Winners("Win", 4, "Lucky", 8) * int.Parse(s.Text("Bonus").TrimEnd('X'));
		s.Run("scratch");
		long before = Cash;
		s.Run("click ClaimAgain");
		// Pressing ClaimAgain takes the $2 for a new George at once. The old ticket is destroyed
		// and the won amount is shown in MoneyShow before it is added.
		Assert.Equal(before - 2, Cash);
		Assert.True(first == null);
		Assert.NotNull(Host.Find("GeorgeTicket(Clone)"));
		Assert.Equal(won.ToString("C0", CultureInfo.GetCultureInfo("en-US")), s.Text("MoneyShow(Clone)"));
		s.Run("wait 3");
		Assert.Equal(before - 2 + won, Cash);
	}

	[Fact]
	public void TrashPaysNothingAndShareSavesAPictureAndSendsIt()
	{
		C.Luck = 1e4f; // a winning ticket: three equal cells
		s.Run("click BuyJesse");
		// Each Share, with a 1 s wait, saves the next numbered screenshot and prints an image/png
		// activity naming that file.
		s.Run("click Share");
		s.Run("wait 1");
		s.Run("click Share");
		s.Run("wait 1");
		foreach (var n in new[] { "Screenshot0.png", "Screenshot1.png" })
		{
			Assert.True(File.Exists(Path.Combine(dir, "Screenshots", n)));
			Assert.Contains(Host.Printed, p => p.Contains("startActivity") && p.Contains("image/png") && p.Contains(n));
		}
		// Trash pays 0 even on this winning ticket and writes no leaderboard file.
		Assert.Equal(0, Pay("Trash"));
		Assert.Null(Host.Find("JesseTicket(Clone)"));
		Assert.False(File.Exists(Path.Combine(dir, "Leaderboards", "LB_Jesse")));
	}

	[Fact]
	public void JerryStopsAtNumprizesAndMaxWinnings()
	{
		C.Luck = 1000;
		s.Run("click BuyJerry");
		var w = Numbers("Win", 3);
		Assert.Equal(3, w.Count);
		// At Luck 1000, exactly four of the eight slots match the three distinct winning numbers,
		// so the draw stops at the ticket's prize count.
		Assert.Equal(4, Enumerable.Range(1, 8).Count(i => w.Contains(Lines("Lucky" + i)[0])));
		s.Run("click Trash");
		// With MaxWinnings set to 20, the total drawn stays within $1..$20.
		Prefab<JerryTicket>(0).MaxWinnings = 20;
		s.Run("click BuyJerry");
		long won = Winners("Win", 3, "Lucky", 8);
		Assert.InRange(won, 1, 20);
		Assert.Equal(won, Pay());
	}

	[Fact]
	public void GeorgeMultipliesByTheLowestOfThreeDraws()
	{
		C.Luck = 1000;
		var bonuses = new List<int>();
		for (int i = 0; i < 4; i++)
		{
			s.Run("click BuyGeorge");
			// The bonus is read before Pay, because the ticket is gone after the claim.
			bonuses.Add(int.Parse(s.Text("Bonus").TrimEnd('X')));
			long won = Winners("Win", 4, "Lucky", 8);
			Assert.True(won > 0);
			Assert.Equal(won * bonuses[i], Pay());
		}
		Assert.All(bonuses, b => Assert.InRange(b, 0, 20));
	}

	[Fact]
	public void CatMultipliesSomeWinningNumbers()
	{
		C.Luck = 1000;
		// Ten multipliers are allowed, but one to five slots show "10X", so not every slot becomes
		// one.
		Prefab<CatTicket>(2).numMults = 10;
		s.Run("click BuyCat");
		// a multiplied winner shows "10X" in place of its number and pays ten times
		var mults = Enumerable.Range(1, 10).Select(i => Lines("Lucky" + i)).Where(l => l[0].EndsWith("X")).ToList();
		Assert.InRange(mults.Count, 1, 5);
		// Slots showing "10X" have no number, so Winners skips them. They are added here at ten
		// times their prize, whether they would have matched or not.
		long won = Winners("Win", 4, "Lucky", 10) + mults.Sum(l => int.Parse(l[0].TrimEnd('X')) * Val(l[1]));
		Assert.Equal(won, Pay());
	}

	[Fact]
	public void RobertShowsKAndMAndTheLuckPlacesAStackOrABag()
	{
		var r = Prefab<RobertTicket>(3);
		r.Prizes = new[] { 10, 1000, 25000, 2500000 };
		// The last prize has chance 0, yet $2.5M is shown as "$2M", since the label keeps only
		// whole millions.
		r.Chances = new double[] { 5, 1, 0.1, 0 };
		C.Luck = 1000;
		s.Run("click BuyRobert");
		var labels = Enumerable.Range(1, 12).Select(i => Lines("Lucky" + i)).Where(l => l.Length > 1).Select(l => l[1]).ToList();
		// Eleven of the twelve lucky slots have a prize line; the remaining slot is empty and
		// holds the stack or the bag.
		Assert.Equal(11, labels.Count);
		Assert.All(labels, l => Assert.Contains(l, new[] { "$10", "$1K", "$25K", "$2M" }));
		var stack = Host.Find("MoneyStack(Clone)") ?? Host.Find("MoneyBag(Clone)");
		Assert.Equal("", Lines(stack.transform.parent.name)[0]);
		// The stack adds $50 and the bag adds $100 on top of the matched prizes.
		long won = Winners("Win", 5, "Lucky", 12) + (stack.name == "MoneyStack(Clone)" ? 50 : 100);
		Assert.Equal(won, Pay());
	}

	[Fact]
	public void Quick600AddsItsBonusesAndSkipsTheTwentyFrom580()
	{
		C.Luck = 1000;
		s.Run("click BuyQuick600");
		// every number gets 3X and pays three times, winning or not
		var slots = Enumerable.Range(1, 10).Select(i => Lines("Lucky" + i)).ToList();
		// At Luck 1000 every slot shows 3X and the fixed bonuses come to $100 + $50 + $0. So Pay
		// is three times every slot's prize, plus 150.
		Assert.All(slots, l => Assert.Equal("3X", l[0]));
		Assert.Equal(new[] { "$100", "$50", "$0" }, new[] { s.Text("Quick100"), s.Text("Quick50"), s.Text("Quick20") });
		Assert.Equal(slots.Sum(l => 3 * Val(l[1])) + 150, Pay());
		var q = Prefab<Quick600>(4);
		// With only $20 prizes and no multiplier chance, four of the slots match: 80. The Quick20
		// bonus now shows $20, so the fixed bonuses add 170.
		q.Prizes = new[] { 20, 20 };
		q.RandMultipchances = new[] { 0f, 0f };
		s.Run("click BuyQuick600");
		Assert.Equal("$20", s.Text("Quick20"));
		long won = Winners("Win", 5, "Lucky", 10);
		Assert.Equal(80, won);
		Assert.Equal(won + 170, Pay());
	}

	[Fact]
	public void ExtremePaysItsThreeGamesAndTiltsItsBody()
	{
		C.Luck = 5;
		s.Run("click BuyExtreme");
		var body = Host.Find("Body").transform;
		// A tilt of 1 moves the Body down to between −1.3 and −1 within 0.5 s, and −1 moves it up
		// to the mirrored range.
		s.Run("tilt 1");
		s.Run("wait 0.5");
		Assert.InRange(body.localPosition.y, -1.3f, -1f);
		s.Run("tilt -1");
		s.Run("wait 0.5");
		Assert.InRange(body.localPosition.y, 1f, 1.3f);
		long won = Winners("XWin", 3, "XLucky", 6);
		// The three games add up: matched XLucky slots, each item whose picture is Bill paying its
		// prize, and each row of three equal symbols paying its total.
		for (int i = 1; i <= 6; i++)
			if (Host.Find("Item" + i).GetComponent<Image>().sprite.name == "Bill") won += Val(s.Text("Item" + i + "Prize"));
		for (int i = 1; i <= 3; i++)
			if (Enumerable.Range(1, 3).Select(j => Host.Find("Row" + i + "Symbol" + j).GetComponent<Image>().sprite).Distinct().Count() == 1)
				won += Val(s.Text("Row" + i + "Total"));
		Assert.Equal(won, Pay());
	}

	[Fact]
	public void JesseWinsThreeOfAKindAndShowsKAndM()
	{
		var shown = new[] { "$1", "$3", "$5", "$10", "$30", "$100", "$300", "$2.5K", "$10K", "$1M" };
		// Luck 1e4 always gives exactly one value three times among nine cells, and seven distinct
		// values overall. Luck 0 gives nine distinct values and pays nothing.
		foreach (float luck in new[] { 1e4f, 0 })
		{
			C.Luck = luck;
			s.Run("click BuyJesse");
			var cells = Enumerable.Range(1, 9).Select(i => s.Text("Cell" + i)).ToList();
			Assert.All(cells, c => Assert.Contains(c, shown));
			var triple = cells.GroupBy(c => c).Where(g => g.Count() == 3).Select(g => Val(g.Key)).ToList();
			Assert.Equal(luck > 0 ? 1 : 0, triple.Count);
			Assert.Equal(cells.Distinct().Count(), luck > 0 ? 7 : 9);
			Assert.Equal(triple.Sum(), Pay());
		}
	}

	/// <summary>
	/// Reads the hand's public TotalHandValue by reflection, since Hand is a non-public type nested
	/// in Poker.
	/// </summary>
	static int Score(object hand) => (int)hand.GetType().GetField("TotalHandValue").GetValue(hand);

	[Fact]
	public void PokerPaysTheHandsAboveTheChampionAndTiesGoToTheChampion()
	{
		C.Luck = 1000;
		const BindingFlags at = BindingFlags.NonPublic | BindingFlags.Instance;
		for (int tries = 0; ; tries++)
		{
			s.Run("click BuyPoker");
			var p = Host.Find("PokerTicket(Clone)").GetComponent<Poker>();
			// Reads the five hands' scores, the champion's score and the prize table from Poker's
			// non-public fields.
			var hands = ((Array)typeof(Poker).GetField("Hands", at).GetValue(p)).Cast<object>().Select(Score).ToList();
			int champion = Score(typeof(Poker).GetField("ChampionHand", at).GetValue(p));
			var prizes = (Dictionary<int, int>)typeof(Poker).GetField("WinningHands", at).GetValue(p);
			Assert.Equal(5, prizes.Count);
			// When no hand ties the champion, the ticket is trashed and another is bought, up to
			// 12 times, so that the tie rule gets tested.
			if (!hands.Contains(champion) && tries < 12) { s.Run("click Trash"); s.Run("wait 1"); continue; }
			Assert.Contains(champion, hands);
			// Only hands scoring above the champion pay; a hand equal to the champion pays
			// nothing. Each paying hand shows its prize, which is keyed by hand index 0–4.
			var paid = Enumerable.Range(0, 5).Where(i => hands[i] > champion).ToList();
			Assert.All(paid, i => Assert.Equal(prizes[i], Val(s.Text("Prize" + (i + 1)))));
			Assert.Equal(paid.Sum(i => prizes[i]), Pay());
			break;
		}
	}

	[Fact]
	public void PokerHandRanks()
	{
		// Hands are built by reflection: each card goes in through AddCardToHand.
		var type = typeof(Poker).GetNestedType("Hand", BindingFlags.NonPublic);
		object Hand(params int[] cards)
		{
			var h = Activator.CreateInstance(type);
			foreach (int c in cards) type.GetMethod("AddCardToHand").Invoke(h, new object[] { c });
			return h;
		}
		// a card is suit * 13 + value, value 0 the ace: 2C 3C 9C JS KD, then 3C 4C 5C JS KD, then 2C 2D KC KD 9H,
		// then 10C JC QC 2H 2S
		object clubs = Hand(1, 2, 8, 49, 25), run = Hand(2, 3, 4, 49, 25), pairs = Hand(1, 14, 12, 25, 34), royal = Hand(9, 10, 11, 27, 40);
		// Value builds a hand from the two hole cards, then scores it against the five community
		// cards.
		int Value(object community, params int[] hole) => (int)type.GetMethod("CalculateHandValue").Invoke(Hand(hole), new[] { community });
		// The expected scores follow rank × 13 plus the top card value, with king 12 and a top ace
		// as 13. A pair of kings is 13 + 12 = 25, a straight to five is 52 + 4 = 56, a flush to
		// nine is 65 + 8 = 73, four twos is 91 + 1 = 92, and a royal flush is 104 + 13 = 117.
		Assert.Equal(new[] { 12, 25, 38, 51, 64, 56, 73, 90, 103, 92, 110, 117 }, new[] {
			Value(clubs, 17, 32),	// high card K
			Value(clubs, 51, 17),	// pair of kings
			Value(clubs, 51, 34),	// two pair, kings high
			Value(clubs, 51, 38),	// three kings
			Value(clubs, 22, 37),	// straight 9 to K
			Value(run, 13, 14),		// straight ace to 5
			Value(clubs, 4, 6),		// flush 9 high, the off-suit king aside
			Value(pairs, 51, 30),	// full house, kings over twos
			Value(pairs, 38, 51),	// four kings
			Value(pairs, 27, 40),	// four twos
			Value(run, 5, 6),		// straight flush 3 to 7
			Value(royal, 12, 0) });	// royal flush
	}
}
