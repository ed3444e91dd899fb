/*
 * Builds the main menu scene: the kept services, the MainMenu component, and a canvas of buttons
 * whose handlers call into the components created beside them. The continue screen, coin shop and
 * boards are inactive panels that canvas buttons switch on. Each panel's component has its texts
 * and buttons assigned as fields right after it is added, so every reference exists before the
 * scene's first frame. The curio shelf, eyeball, camera and portrait are plain world objects with
 * their behaviours attached.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// "Menu" (build index 0): new game per mode, continue, continue screen, coin shop, boards, curio shelf,
		// eyeball, camera aspect and portrait (the settings, M6, are in the store beside GameSettings).
		public static void Menu()
		{
			Services();
			var main = Add<MainMenu>(Obj("MainMenu")); // first: its Awake writes the files the others read
			var canvas = Obj("Canvas", null, "Canvas").transform;
			foreach (var (mode, start) in new[] { ("Casual", "1000,100,60,1"), ("Easy", "500,100,45,1"), ("Normal", "100,100,30,1"), ("Hard", "50,100,20,1"), ("Hardcore", "20,100,10,1") })
				Button("New" + mode, canvas, () => main.NewGame(start + "," + mode));
			Button("Continue", canvas, () => main.Continue());
			Button("Screenshots", canvas, () => main.LoadScene("Screenshots"));
			Button("Multiplayer", canvas, () => main.LoadScene("Multiplayer"));

			// M3 continue screen
			var cp = Obj("ContinuePanel", canvas, active: false).transform;
			var cs = Add<ContinueScript>(cp.gameObject);
			cs.Description = Text("ContinueDescription", cp, "Use an item before you continue");
			cs.Stats = Text("StatsText", cp);
			cs.Money = Text("ContinueMoney", cp);
			cs.ElephantMedallionCount = Text("MedallionCount", cp);
			cs.YouthPotionCount = Text("YouthPotionCount", cp);
			cs.AdRemovalSpray = Text("SprayCount", cp);
			(cs.UseElephantMedallion = Button("UseMedallion", cp, () => cs.ConsumeElephantMedallion())).interactable = false;
			(cs.UseYouthPotion = Button("UseYouthPotion", cp, () => cs.ConsumeYouthPotion())).interactable = false;
			(cs.UseAdRemovalSpray = Button("UseAdSpray", cp, () => cs.ConsumeRemoveSpray())).interactable = false;
			Button("CloseContinue", cp, () => cp.gameObject.SetActive(false));
			// Opening the panel also refills its stats, so the counts are read afresh on every
			// open rather than once at build time.
			Button("ContinueScreen", canvas, () => { cp.gameObject.SetActive(true); cs.PopulateStats(); });

			// M4 coin shop: items in MenuItems order
			var sp = Obj("CoinShop", canvas, active: false).transform;
			var ms = Add<MenuStore>(sp.gameObject);
			// ItemNames, ItemDescriptions, ItemCosts and ItemSprites are parallel lists, each
			// given exactly six entries: index 0 is the Elephant Medallion at 10, and index 5 is
			// the Ad Removal Spray at 7.
			ms.ItemNames.AddRange(new[] { "Elephant Medallion", "Get Out of Jail Card", "Lucky Penny", "Rabbit Foot", "Youth Potion", "Ad Removal Spray" });
			ms.ItemDescriptions.AddRange(new[] { "A heavy medallion with an elephant on it.", "Walk out of prison once.", "A shiny penny.",
				"A soft rabbit foot.", "Makes you feel young again.", "Keeps the ads away." });
			ms.ItemCosts.AddRange(new[] { 10, 5, 3, 4, 20, 7 });
			for (int k = 0; k < 6; k++) ms.ItemSprites.Add(Blank());
			ms.CoinsText = Text("CoinsText", sp);
			ms.ItemImage = Image("ItemImage", sp);
			ms.ItemText = Text("ItemText", sp);
			// Each purchase button gets a child Text named after it, for example Buy5Text under
			// Buy5.
			Button ShopButton(string name, Action a) { var b = Button(name, sp, a); Text(name + "Text", b.transform); return b; }
			ms.PurchaseButton = ShopButton("Buy1", () => ms.Purchase1());
			ms.Purchase5Button = ShopButton("Buy5", () => ms.Purchase5());
			ms.Purchase10Button = ShopButton("Buy10", () => ms.Purchase10());
			ms.ConfirmPurchaseButton = Button("ConfirmBuy", sp, () => ms.ConfirmPurchase());
			ms.ConfirmPurchaseText = Text("ConfirmText", sp);
			Button("NextItem", sp, () => ms.NextItem());
			Button("PreviousItem", sp, () => ms.PreviousItem());
			Button("CloseShop", sp, () => sp.gameObject.SetActive(false));
			Button("OpenShop", canvas, () => sp.gameObject.SetActive(true));

			// M5 local leaderboards: a panel per board; ReturnToMenu reloads the menu
			var bp = Obj("Boards", canvas, active: false).transform;
			// Declared outside the loop so the ReturnToMenu lambda can use it. The lambda reads it
			// at click time, when it holds the last board added, JerryBoard.
			DisplayScores board = null;
			foreach (var (name, id, label) in new[] { ("NetWorthBoard", "YOUR_LEADERBOARD_ID", "Net worth: "), ("JerryBoard", "LB_Jerry", "Jerry: ") })
			{
				board = Add<DisplayScores>(Obj(name, bp));
				board.ID = id;
				Text(name + "Text", board.transform, label);
			}
			Button("ReturnToMenu", bp, () => board.ReturnToMenu());
			Button("OpenBoards", canvas, () => bp.gameObject.SetActive(true));

			// M7 curio shelf: each curio shows once its PlayerPref exists
			var shelf = Obj("CurioShelf").transform;
			// Each curio's CurioName, object name and displayed text are the same string.
			foreach (var curio in new[] { "Calculator", "Glasses", "Barcode Scanner" })
				Add<CurioVisibility>(TextMesh(curio, shelf, curio).gameObject).CurioName = curio;

			// M8 eyeball, M9 camera aspect, M10 portrait
			var eye = Obj("Eyeball");
			Add<LensFlare>(eye);
			Add<EyeballColorChange>(eye);
			var cam = Obj("Main Camera", null, "MainCamera");
			Add<Camera>(cam);
			Add<aspect>(cam);
			var portrait = Obj("Portrait");
			Add<MeshRenderer>(portrait);
			Add<LoadPortrait>(portrait).FallbackTexture = new Texture2D(4, 4) { name = "DefaultPortrait" };
		}
	}
}
