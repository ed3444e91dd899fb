using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	// The ticket kinds (S2 to S16): one prefab per kind in Controls2_0.Tickets, in this order, each with a buy
	// button "Buy<kind>" ("price,index"). A prefab holds what its script reads, its covers ("Cover<n>": collider
	// and renderer, on screen, as many as the script counts) and its buttons: Claim and ClaimAgain (under
	// ClaimEarnings, shown once scratched), Trash, Share and TicketBoard, wired to the copy's script.
	public static partial class Scenes
	{
		static int ticketCovers;

		public static void StoreTickets(StoreParts s)
		{
			// 0 Jerry: 3 winning numbers, 8 lucky numbers with prizes
			var jerry = NewTicket<JerryTicket>(s, "Jerry", 1, 1);
			NumberBoards(jerry, 3, 8);
			jerry.Prizes = new[] { 1, 2, 5, 10, 20, 100, 1000 };
			jerry.Chances = new double[] { 20, 10, 5, 2, 1, 0.5, 0.1 };
			jerry.numprizes = 4; jerry.MaxWinnings = 1000; jerry.TotalColliders = ticketCovers;

			// 1 George: the earnings times a bonus
			var george = NewTicket<GeorgeTicket>(s, "George", 2, 1);
			NumberBoards(george, 4, 8);
			george.BonusText = TextMesh("Bonus", george.transform);
			TicketCover(george.transform, -2.5f);
			george.Prizes = new[] { 1, 2, 4, 10, 20, 50, 2000 };
			george.Chances = new double[] { 20, 10, 5, 2, 1, 0.5, 0.1 };
			george.numprizes = 4; george.MaxWinnings = 2000; george.TotalColliders = ticketCovers;

			// 2 Cat: some lucky numbers get multipliers
			var cat = NewTicket<CatTicket>(s, "Cat", 5, 2);
			NumberBoards(cat, 4, 10);
			cat.Prizes = new[] { 5, 10, 20, 50, 100, 1000, 10000 };
			cat.Chances = new double[] { 20, 10, 5, 2, 1, 0.2, 0.05 };
			cat.Multipliers = new[] { 2, 3, 5, 10 };
			cat.RandMultipchances = new[] { 10f, 5f, 2f, 1f };
			cat.numMults = 3; cat.numprizes = 5; cat.MaxWinnings = 10000; cat.TotalColliders = ticketCovers;

			// 3 Robert: prizes in K and M, a money stack (+$50) or bag (+$100) on a losing number
			var robert = NewTicket<RobertTicket>(s, "Robert", 10, 2);
			NumberBoards(robert, 5, 12);
			robert.Prizes = new[] { 10, 20, 50, 100, 1000, 25000, 2500000 };
			robert.Chances = new double[] { 20, 10, 5, 2, 0.5, 0.05, 0.01 };
			robert.Stack = Prefab("MoneyStack");
			Add<SpriteRenderer>(robert.Stack).sprite = NamedArt("MoneyStack");
			robert.Bag = Prefab("MoneyBag");
			Add<SpriteRenderer>(robert.Bag).sprite = NamedArt("MoneyBag");
			robert.numprizes = 5; robert.MaxWinnings = 2500000; robert.TotalColliders = ticketCovers;

			// 4 Quick600: multipliers and three quick bonuses; its prize parsing needs prizes under $1000
			var quick = NewTicket<Quick600>(s, "Quick600", 20, 3);
			NumberBoards(quick, 5, 10);
			quick.Quick20 = TextMesh("Quick20", quick.transform).transform;
			quick.Quick50 = TextMesh("Quick50", quick.transform).transform;
			quick.Quick100 = TextMesh("Quick100", quick.transform).transform;
			TicketCover(quick.transform, -2.5f);
			quick.Prizes = new[] { 20, 40, 60, 100, 200, 600 };
			quick.Chances = new double[] { 20, 10, 5, 2, 1, 0.5 };
			quick.Multipliers = new[] { 2, 3 };
			quick.RandMultipchances = new[] { 3f, 1f };
			quick.numprizes = 4; quick.MaxWinnings = 600; quick.TotalColliders = ticketCovers;

			// 5 Extreme: matching numbers (UI texts), a prize grid and rows of three symbols, on a body that tilts
			var x = NewTicket<ExtremeTicket>(s, "Extreme", 30, 3);
			var body = x.Body = Obj("Body", x.transform).transform;
			x.UpperLimit = -1; x.LowerLimit = 1;
			x.WinningNums = new List<int>();
			x.WinningNumbers = UiRow(body, "XWin", 3, 3, false);
			x.LuckyNumbers = UiRow(body, "XLucky", 6, 1.5f, false);
			x.Sprites = new[] { NamedArt("Cherry"), NamedArt("Bell"), NamedArt("Seven"), NamedArt("Lemon"), NamedArt("Star") };
			x.BillSprite = NamedArt("Bill");
			x.Game1Items = UiRow(body, "Item", 6, 0, true);
			x.Game2Games = Obj("Game2", body).transform;
			for (int i = 1; i <= 3; i++)
			{
				var row = Obj("Row" + i, x.Game2Games);
				UiRow(row.transform, "Row" + i + "Symbol", 3, -0.9f - 0.3f * i, true, false);
				Text("Row" + i + "Total", row.transform);
			}
			TicketCover(body, -1.5f);
			x.ScratchMatchPrizes = new[] { 30, 60, 100, 500, 1000 };
			x.ScratchMatchChances = new double[] { 8, 4, 2, 0.5, 0.1 };
			x.Game1Prizes = new[] { 10, 30, 100, 1000 };
			x.Game1Chances = new[] { 4f, 2f, 0.5f, 0.1f };
			x.Game2Prizes = new[] { 20, 50, 200 };
			x.Game2Chances = new[] { 6f, 2f, 0.5f };
			x.TotalColliders = x.TotalNumColliders = ticketCovers;

			// 6 Jesse: three of a kind among nine cells wins it
			var jesse = NewTicket<Jesse>(s, "Jesse", 3, 1);
			jesse.MatchingNumbers = Obj("MatchingNumbers", jesse.transform).transform;
			for (int i = 0; i < 9; i++)
			{
				TextMesh("Cell" + (i + 1), jesse.MatchingNumbers).transform.position = new Vector3(1.5f * (i % 3 - 1), 2 - 1.5f * (i / 3), 0);
				if (i % 3 == 0) TicketCover(jesse.transform, 2 - 1.5f * (i / 3));
			}
			jesse.Prizes = new[] { 1, 3, 5, 10, 30, 100, 300, 2500, 10000, 1000000 };
			jesse.Chances = new double[] { 20, 10, 6, 4, 2, 1, 0.5, 0.1, 0.02, 0 };
			jesse.TotalPrizes = 1; jesse.NumColliders = ticketCovers;

			// 7 Poker: five two-card hands against the champion's two cards, five community cards
			var poker = NewTicket<Poker>(s, "Poker", 5, 2);
			var pt = poker.transform;
			poker.CommunityCards = Obj("CommunityCards", pt).transform;
			for (int i = 1; i <= 5; i++) PokerCard(poker.CommunityCards, "Board" + i);
			poker.ChampionCards = Obj("ChampionCards", pt).transform;
			for (int i = 1; i <= 2; i++) PokerCard(poker.ChampionCards, "Champ" + i);
			TicketCover(pt, 3);
			poker.PlayerHands = Obj("PlayerHands", pt).transform;
			poker.PrizesTransform = Obj("HandPrizes", pt).transform;
			for (int i = 1; i <= 5; i++)
			{
				var hand = Obj("Hand" + i, poker.PlayerHands).transform;
				PokerCard(hand, "Hand" + i + "a");
				PokerCard(hand, "Hand" + i + "b");
				TextMesh("Prize" + i, poker.PrizesTransform);
				TicketCover(pt, 2 - 1.2f * i);
			}
			poker.SuitSprites = new List<Sprite> { NamedArt("Clubs"), NamedArt("Diamonds"), NamedArt("Hearts"), NamedArt("Spades") };
			poker.Prizes = new List<int> { 5, 10, 20, 100, 1000 };
			poker.Chances = new List<double> { 15, 8, 4, 1, 0.1 };
			poker.TotalNumColliders = ticketCovers;
		}

		// A ticket prefab with its buy button, its inspector values shared by every kind, and its buttons. The
		// buttons' lambdas capture the script, so Instantiate points the copy's buttons at the copy's script.
		static T NewTicket<T>(StoreParts s, string kind, int price, int level) where T : MonoBehaviour
		{
			ticketCovers = 0;
			var go = Prefab(kind + "Ticket");
			T t = Add<T>(go);
			dynamic d = t;
			string stats = price + "," + s.Controls2.Tickets.Count;
			s.Controls2.Tickets.Add(go);
			// An open ticket covers the store (and its buy buttons) until it is claimed or trashed
			Button("Buy" + kind, s.Canvas, () => { if (s.Controls2.CurrentTicket == null) s.Controls2.onBuyTicket(stats); });
			d.TixStats = stats;
			d.level = level;
			d.LeaderboardID = "LB_" + kind;
			var claim = Obj("ClaimEarnings", go.transform, active: false);
			d.ClaimEarnings = claim;
			Button("Claim", claim.transform, () => d.OnClaim());
			Button("ClaimAgain", claim.transform, () => d.OnClaimAndPlayAgain());
			Button("Trash", go.transform, () => d.OnTrashTicket());
			d.ShareObj = Button("Share", go.transform, () => d.OnShare()).gameObject;
			Button("TicketBoard", go.transform, () => d.ViewLeaderboard());
			return t;
		}

		// The winning numbers (one cover) and the lucky numbers (a cover a row of four) of a Ticket.
		static void NumberBoards(Ticket t, int winning, int lucky)
		{
			t.WinningNums = new List<int>();
			t.WinningNumbers = Obj("WinningNumbers", t.transform).transform;
			for (int i = 1; i <= winning; i++) TextMesh("Win" + i, t.WinningNumbers).transform.position = new Vector3(i - 2, 3, 0);
			TicketCover(t.transform, 3);
			t.LuckyNumbers = Obj("LuckyNumbers", t.transform).transform;
			for (int i = 0; i < lucky; i++)
			{
				float y = 1.5f - 1.2f * (i / 4);
				TextMesh("Lucky" + (i + 1), t.LuckyNumbers).transform.position = new Vector3(i % 4 - 1.5f, y, 0);
				if (i % 4 == 0) TicketCover(t.transform, y);
			}
		}

		// Extreme's rows: UI texts, images with a text each ("<name><i>Prize"), or bare images (the symbols). A row
		// with texts gets a cover; the three symbol rows share one.
		static Transform UiRow(Transform parent, string name, int n, float y, bool images, bool texts = true)
		{
			var row = Obj(name + "s", parent).transform;
			for (int i = 1; i <= n; i++)
			{
				var go = images ? Image(name + i, row).gameObject : Text(name + i, row).gameObject;
				if (images && texts) Text(name + i + "Prize", go.transform);
				go.transform.position = new Vector3(i - n / 2f, y, 0);
			}
			if (texts) TicketCover(parent, y);
			return row;
		}

		// A card: child 0 its value, child 1 its suit.
		static void PokerCard(Transform parent, string name)
		{
			var card = Obj(name, parent).transform;
			TextMesh(name + "Value", card);
			Add<SpriteRenderer>(Obj("Suit", card));
		}

		// A scratchable cover across the ticket at that height, in front of the camera.
		static void TicketCover(Transform parent, float y)
		{
			ticketCovers++;
			Box("Cover" + ticketCovers, parent, new Vector3(0, y, 0), new Vector3(4, 1, 1));
		}

		static Sprite NamedArt(string name)
		{
			var sprite = Blank();
			sprite.name = name;
			return sprite;
		}
	}
}
