/*
 * Builds the multiplayer scene on top of the store. The shared store parts and tickets come first,
 * then a ScratchOffManager whose fields point at a lobby, a hidden round panel, the bomb panels
 * and a hidden results panel, each wired to its button handlers. The store's starting values are
 * written after StoreCore and StoreTickets, so they replace whatever those set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// MP1: the store's Controls (isMultiplayer, no save loaded: the round starts from these values) with its
		// tickets, and ScratchOffManager: lobby, round (timer, opponent's stats, gifts, specials), bomb, results.
		public static void Multiplayer()
		{
			var s = StoreCore(true);
			StoreTickets(s);
			var c = s.Controls2;
			c.money = 50000; c.mode = "Normal"; c.Age = 18; c.ScratchRate = 1;
			s.Energy.EnergyLevel = 100; s.Energy.Weariness = 30;
			foreach (var t in c.Tickets) Add<SpriteRenderer>(t);	// the torch fades the ticket's sprite
			var canvas = s.Canvas;

			var m = Add<ScratchOffManager>(Obj("ScratchOffManager", canvas));
			// The store's counter is the manager's only interface entry.
			m.Interfaces = new List<GameObject> { s.Counter };
			m.DefaultGiftText = "Gifts for your opponent";
			var lobby = Obj("Lobby", canvas);
			Text("LobbyTitle", lobby.transform, "Earn more than your opponent in three minutes");
			m.start = Button("StartOnline", lobby.transform, () => m.onStart(lobby));
			Button("PlayComputer", lobby.transform, m.onStartPC);
			Button("LobbyMenu", lobby.transform, m.Return);
			m.SearchText = Text("SearchText", canvas, "Searching for a player...");
			m.SearchText.gameObject.SetActive(false);

			// The round panel is stored as m.Counter and starts inactive. r is its transform, the
			// parent of the round's texts and buttons.
			var r = (m.Counter = Obj("Round", canvas, active: false)).transform;
			m.Timer = Text("Timer", r);
			m.EnemyMoney = Text("EnemyMoney", r, "$0");
			m.EnemyEnergy = Image("EnemyEnergy", r);
			m.GiftText = Text("GiftText", r, m.DefaultGiftText);
			m.SpecialText = Text("SpecialText", r, "Specials");
			Button("Torch", r, m.PurchaseTorch);
			Button("SendTorch", r, m.SendTorch);
			Button("Fist", r, m.PurchaseFistInBox);
			Button("SendFist", r, m.SendFistInBox);
			Button("GiftsBack", r, m.ResetGiftText);
			Button("FlameRetardant", r, m.PurchaseFlameRetardant);
			Button("BombKit", r, m.BuyBombDiffusalKit);
			Button("Shield", r, m.BuyShield);
			Button("Leave", r, m.LeaveRoom);
			// Sending a bomb: pick the wire the opponent must cut; receiving one: cut wires until the right one
			var wires = Obj("BombWires", r, active: false);
			// Buying a bomb also shows the wire picker, and choosing a wire hides it again.
			m.BombButton = Button("Bomb", r, () => { m.PurchaseBomb(); wires.SetActive(true); });
			m.Bomb = Obj("IncomingBomb", canvas, active: false);
			Text("BombSays", m.Bomb.transform, "A bomb! Cut the right wire");
			foreach (string w in new[] { "Red", "Green", "Yellow" })
			{
				// The wire is passed on as its first letter in lower case: Red gives "r", Green
				// "g" and Yellow "y". The same letter goes to SendBomb and DiffuseBomb, and wire
				// is declared inside the loop, so each pair of lambdas keeps its own.
				string wire = w.Substring(0, 1).ToLower();
				Button("SendBomb" + w, wires.transform, () => { m.SendBomb(wire); wires.SetActive(false); });
				Button("Cut" + w, m.Bomb.transform, () => m.DiffuseBomb(wire));
			}

			var res = (m.Results = Obj("Results", canvas, active: false)).transform;
			m.ResultsText = Text("ResultsText", res, "Results");
			// Both variables are declared before the buttons so each lambda can pass its own
			// button's object to Kill. The value is read at click time, after the assignment below
			// has run. Both buttons then start hidden.
			GameObject glory = null, regards = null;
			m.GloryButton = glory = Button("Glory", res, () => { m.BaskInGlory(); m.Kill(glory); }).gameObject;
			m.RegardsButton = regards = Button("Regards", res, () => { m.SendRegards(); m.Kill(regards); }).gameObject;
			glory.SetActive(false);
			regards.SetActive(false);
			Button("MenuWithAds", res, m.ReturnToMenuWithAds);
			Button("PlayAgain", res, m.Playagain);
			Button("Menu2", res, m.ReturnToMenu2);
		}
	}
}
