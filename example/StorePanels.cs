/*
 * Adds the store's side panels using the store's parts. Each panel is an inactive child of the
 * store canvas, with an open button on the canvas and its component's fields set to the texts,
 * buttons and lists created under it. The bum and secret store prefabs are built first because
 * both dumpster panels list them as their interfaces. The combat panel is built once and
 * registered as the "Combat" resource that the sewers' Fight button creates.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// The store's side panels (S36 to S43): shrines, hirelings, the alley dumpster, the back-door bin game,
		// the sewers with their fights, and the notices. Each panel opens and closes by its buttons.
		public static void StorePanels(StoreParts s)
		{
			var canvas = s.Canvas;
			var c = s.Controls2;
			// Makes a hidden panel under the canvas plus a canvas button that shows it; closing is
			// left to each panel's own buttons.
			GameObject Panel(string name, string open)
			{
				var p = Obj(name, canvas, active: false);
				Button(open, canvas, () => p.SetActive(true));
				return p;
			}

			// S36 Shrines
			var shrine = Panel("Shrines", "OpenShrines");
			var sh = Add<Shrines>(shrine);
			var t = shrine.transform;
			sh.Status = Text("ShrineStatus", t, "The shrines hum quietly. Make an offering?");
			sh.LuckBonusText = Text("LuckBonus", t);
			sh.ScratchBonusText = Text("ScratchBonus", t);
			sh.EnergyBonusText = Text("EnergyBonus", t);
			sh.BeadsCount = Text("BeadsCount", t);
			sh.PrayerPower = Text("PrayerPower", t);
			Button("OfferLuck", t, () => sh.Treasurious());
			Button("OfferEnergy", t, () => sh.EnerGeyser());
			Button("OfferScratch", t, () => sh.Scratchiapikus());
			// The wish buttons call the WithoutSave variants of the three offerings.
			Button("WishLuck", t, () => sh.TreasuriousWithoutSave());
			Button("WishEnergy", t, () => sh.EnerGeyserWihtoutSave());
			Button("WishScratch", t, () => sh.ScratchiapikusWithoutSave());
			Button("CloseShrines", t, () => shrine.SetActive(false));

			// S37 Hirelings: three Andres, each a price and an income a second
			var hire = Panel("Hirelings", "OpenHirelings");
			var h = Add<Hirelings>(hire);
			t = hire.transform;
			h.Earnings = Text("Earnings", t, "Earnings:\n$0");
			// Incomes and Prices are parallel by index: Andre 0 costs 50 and brings 0.1, and Andre
			// 2 costs 25000 and brings 10.
			h.Incomes = new List<float> { 0.1f, 1f, 10f };
			h.Prices = new List<long> { 50, 1000, 25000 };
			for (int i = 0; i < 3; i++)
			{
				// The for variable is shared by all iterations, so it is copied; without n, every
				// button would call BuyAndre(3).
				int n = i;
				h.AndreFaces.Add(Button("HireAndre" + n, t, () => h.BuyAndre(n)));
			}
			h.CollectButton = Button("Collect", t, () => h.Collect());
			h.CollectButton.interactable = false;
			Button("CloseHirelings", t, () => hire.SetActive(false));

			// The interfaces the dumpsters open: 0 the bum (child 0 carries Benjamin), 1 the secret store
			var bum = Prefab("Bum");
			// The button is made without a handler because its listener needs the Benjamin
			// component, which is added to the button's own object only afterwards.
			var give = Button("GiveItem", bum.transform, null);
			var ben = Add<Benjamin>(give.gameObject);
			give.onClick.AddListener(() => ben.GiveItem());
			Text("BumSays", bum.transform, "A bum waves you over: \"Psst, take this. You'll need it down below.\"");
			var store = Prefab("SecretStore");
			Text("SecretStoreSays", store.transform, "The secret store: rare goods, no questions asked.");
			var sd = Add<SelfDestruct>(store);
			Button("CloseSecretStore", store.transform, () => sd.SelfDestroy());
			// Event names in order; the alley dumpster uses this list itself.
			var events = new List<string> { "Nothing", "Candy", "Bum", "Pills", "Money", "Goo", "Secret" };

			// S38 the alley dumpster (its parent opens the interfaces)
			var alley = Panel("Alley", "OpenAlley");
			Add<AttachToCanvas>(alley).Interfaces = new List<GameObject> { bum, store };
			var dump = Obj("DumpsterDive", alley.transform);
			var d = Add<Dumpster>(dump);
			t = dump.transform;
			d.Status = Text("DiveStatus", t, "A smelly dumpster. Anything good inside?");
			d.Events = events;
			d.DiveButton = Button("Dive", t, () => d.Dive()).gameObject;
			d.SecretObject = Obj("Portal", t, active: false);
			Button("Jump", d.SecretObject.transform, () => d.Jump());
			Button("CloseAlley", alley.transform, () => alley.SetActive(false));

			// S39 the bin behind the back door: bags fly up, the catcher follows a drag
			var bin = Obj("Bin", canvas, active: false);
			var d2 = Add<Dumpster2>(bin);
			Add<AttachToCanvas>(bin).Interfaces = new List<GameObject> { bum, store };
			t = bin.transform;
			d2.Status = Text("BinStatus", t, "A bin full of garbage bags. Dive in?");
			// The bin gets a copy with SecretStore appended, giving eight entries, so the alley's
			// seven-entry list is left as it is.
			d2.Events = new List<string>(events) { "SecretStore" };
			d2.Outside = Obj("Outside", t);
			d2.Inside = Obj("Inside", t, active: false);
			d2.DiveButton = Button("DiveIn", d2.Outside.transform, () => d2.Dive()).gameObject;
			// Closing from outside climbs out first, then hides the bin.
			Button("CloseBin", d2.Outside.transform, () => { d2.ClimbOut(); bin.SetActive(false); });
			Button("ClimbOut", d2.Inside.transform, () => d2.ClimbOut());
			// The catcher is a 6 by 1 box at the inside panel's origin, and its DumpsterCol points
			// back at this bin game.
			Add<DumpsterCol>(Box("Catcher", d2.Inside.transform, new Vector3(0, 0, 0), new Vector3(6, 1, 1))).Dumpster = d2;
			d2.SecretObject = Obj("BinPortal", t, active: false);
			Button("BinJump", d2.SecretObject.transform, () => d2.Jump());
			var bag = Prefab("GarbageBag");
			// Each bag prefab gets a 2 by 2 collider, a Rigidbody kept as GarbageBag, and
			// DieInTenSeconds.
			Add<BoxCollider>(bag).size = new Vector3(2, 2, 1);
			d2.GarbageBag = Add<Rigidbody>(bag);
			Add<DieInTenSeconds>(bag);

			// S43 notices: a tip gone in ten seconds; a notice whose "look" reveals the back door (Misc_)
			Add<DieInTenSeconds>(Text("Tip", canvas, "Tip: the shrines favour those who carry prayer beads.").gameObject);
			var door = Button("BackDoor", canvas, () => bin.SetActive(true)).gameObject;
			// The door's tag and the notice's m.s are the same string, BackDoor.
			door.tag = "BackDoor";
			var notice = Obj("Notice", canvas);
			Text("NoticeSays", notice.transform, "Something rattles behind the shelves.");
			var m = Add<Misc_>(notice);
			m.Parent = notice;
			m.s = "BackDoor";
			Button("LookBehind", notice.transform, () => m.Enable());
			var nsd = Add<SelfDestruct>(notice);
			Button("Dismiss", notice.transform, () => nsd.SelfDestroy());

			// S41 Sewers: locked without the key; potions bought with yellow money
			var sewer = Panel("Sewers", "OpenSewers");
			var sw = Add<Sewers>(sewer);
			t = sewer.transform;
			sw.Key = "Sewer Key";
			sw.YellowMoneyText = Text("YellowMoney", t, "$0");
			sw.Entrance = Obj("Entrance", t);
			sw.EntranceText = Text("EntranceText", sw.Entrance.transform, "A manhole with a rusty lock.");
			Button("SewerDoor", sw.Entrance.transform, () => sw.OnEnter());
			sw.Lobby = Obj("Lobby", t, active: false);
			sw.ConsumableQuantity = Text("ConsumableQuantity", sw.Lobby.transform, "Potions for sale, yellow money only.");
			// Each string goes to PurchaseConsumable unchanged. p is declared inside the loop, so
			// each button keeps its own.
			string[] potions = { "1,1", "2,1", "3,2", "4,2", "5,2", "6,3" };
			for (int i = 0; i < 6; i++)
			{
				string p = potions[i];
				Button("BuyPotion" + (i + 1), sw.Lobby.transform, () => sw.PurchaseConsumable(p));
			}
			// The fight button runs OnExit and hides the sewers before creating the combat
			// resource registered at the end of this method. It runs only on click, so the
			// registration is in place by then.
			Button("Fight", sw.Lobby.transform, () => { sw.OnExit(); sewer.SetActive(false); c.Create("Combat"); });
			Button("LeaveSewers", t, () => { sw.OnExit(); sewer.SetActive(false); });

			// S42 a fight, made from the "Combat" resource each time (OnLeave destroys it)
			var fight = Prefab("Combat");
			t = fight.transform;
			var cm = Add<CombatManager>(fight);
			var ch = cm.combHelper = Add<CombatHelper>(fight);
			// The three encounter resources, enemy texts and sprites are parallel by index, 0 to
			// 2.
			ch.EnemyInfo = new List<TextAsset> { Data("Encounter0"), Data("Encounter1"), Data("Encounter2") };
			ch.EnemyTexts = new List<TextAsset> { Data("Enemy0"), Data("Enemy1"), Data("Enemy2") };
			ch.EnemySprites = new List<Sprite> { Blank(), Blank(), Blank() };
			cm.MonsterIndexMin = 0;
			cm.MonsterIndexMax = 3;
			cm.ManaBar = Image("ManaBar", t);
			cm.PlayerStatus = Text("PlayerStatus", t, "Scratch a card to act.");
			GameObject Card(string name, float x)
			{
				// Cards sit 1.5 units apart at y -3.5 (x -1.5, 0 and 1.5). Each is a 1.2 by 1.6
				// box with a sprite and a child TextMesh named after the card plus Value.
				var g = Box(name, t, new Vector3(x, -3.5f, 0), new Vector3(1.2f, 1.6f, 1));
				Add<SpriteRenderer>(g);
				TextMesh(name + "Value", g.transform);
				return g;
			}
			cm.Sword = Card("Sword", -1.5f);
			cm.Staff = Card("Staff", 0);
			cm.Shield = Card("Shield", 1.5f);
			// Each card has one entry, a chance of 100, with sword damage 10, staff mana 20 and
			// shield defence 5.
			cm.SwordChances = new List<float> { 100 };
			cm.StaffChances = new List<float> { 100 };
			cm.ShieldChances = new List<float> { 100 };
			cm.SwordDamage = new List<float> { 10 };
			cm.StaffMana = new List<float> { 20 };
			cm.ShieldDefend = new List<float> { 5 };
			cm.SwordSprites = new List<Sprite> { Blank() };
			cm.StaffSprites = new List<Sprite> { Blank() };
			cm.ShieldSprites = new List<Sprite> { Blank() };
			cm.Enemies = new List<Enemy>();
			string[] places = { "Left", "Middle", "Right" };
			for (int i = 0; i < 3; i++)
			{
				// Each enemy button copies its index, so Enemy1 calls ActionOnEnemy(1). The
				// enemies start hidden and know their manager, index and place name.
				int n = i;
				var e = Add<Enemy>(Button("Enemy" + n, t, () => cm.ActionOnEnemy(n)).gameObject);
				Add<Animator>(e.gameObject);
				Text("Enemy" + n + "Says", e.transform);
				e.combatmanager = cm;
				e.EnemyIndex = n;
				e.position = places[n];
				e.gameObject.SetActive(false);
				cm.Enemies.Add(e);
			}
			cm.MainPlayerScreen = Obj("PlayerScreen", t);
			Text("PlayerScreenSays", cm.MainPlayerScreen.transform, "Sword attacks, staff restores mana, shield defends.");
			cm.SpellsSelect = Obj("Spells", t, active: false);
			Text("SpellsSays", cm.SpellsSelect.transform, "Your spellbook is empty.");
			cm.BagSelect = Obj("BagPanel", t, active: false);
			// Potion buttons are numbered 1 to 6, each with a child count text starting at 0.
			for (int i = 1; i < 7; i++)
			{
				int n = i;
				Text("Potion" + n + "Count", Button("Potion" + n, cm.BagSelect.transform, () => cm.OnUsePotion(n)).transform, "0");
			}
			cm.SpellbookButton = Button("Spellbook", t, () => cm.onSpellbook());
			cm.BagButton = Button("Bag", t, () => cm.onBag());
			cm.Leave = Button("LeaveCombat", t, () => cm.OnLeave());
			Text("LeaveLabel", cm.Leave.transform, "Leave");
			Host.RegisterResource("Combat", fight);
		}
	}
}
