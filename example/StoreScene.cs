/*
 * Builds the store scene in code. Store calls StoreCore, then StoreTickets and StorePanels with
 * the same StoreParts, so the later steps find the canvas, camera, loader and Controls2_0 that
 * StoreCore filled in. StoreCore creates the camera and music, the tagged particle and counter
 * objects, and the Controls object with its scripts and their fields. It then adds the notice
 * prefabs, energy, settings, the shop's buttons, the quality panel, the menu buttons, the
 * storekeeper and the profile panel. Most buttons get lambdas that call a script created earlier
 * in the same method, so each script must exist before the button that refers to it; Curio, Equip
 * and Profile factor out the repeated wiring.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	// What the store's parts share: the tickets and the panels are added to these.
	public class StoreParts
	{
		public GameObject Controls;
		/// <summary>
		/// The ticket step appends each ticket prefab to this script's Tickets list and its buy
		/// buttons check its CurrentTicket.
		/// </summary>
		public Controls2_0 Controls2;
		/// <summary>
		/// Parent of nearly all the store's interface, including the ticket buy buttons added
		/// later.
		/// </summary>
		public Transform Canvas;
		public Camera Camera;
		/// <summary>
		/// Its GameObjects list holds the notice prefabs, in the same order as the notices array in
		/// StoreCore.
		/// </summary>
		public Loader Loader;
		public EnergyLevels Energy;
		public GameSettings Settings;
		public GameObject Counter;		// tagged "Active": the overlay the tickets hide and show
		public ParticleSystem Particle;	// tagged "Particle"
	}

	public static partial class Scenes
	{
		public static void Store()
		{
			// false means single-player: Loader.Start will load the save, and curio buttons call
			// CurioPurchase rather than the no-save variant.
			var s = StoreCore(false);
			// Must follow StoreCore, since the ticket step reads s.Controls2 and s.Canvas.
			StoreTickets(s);
			StorePanels(s);
		}

		// The store's own objects: Controls (Loader first, then Controls2_0, Inventory, ShopRoomManager), energy,
		// GameSettings and its panel (M6), the tagged objects and the camera, and the store's buttons and panels (S17 to S35).
		public static StoreParts StoreCore(bool multiplayer)
		{
			Services();
			var s = new StoreParts();
			var cam = Obj("Main Camera", null, "MainCamera");
			s.Camera = Add<Camera>(cam);
			s.Camera.orthographicSize = 5;
			Add<AudioSource>(cam).clip = Clip("StoreMusic");
			cam.GetComponent<AudioSource>().Play();
			Add<Animator>(cam);

			// The chained assignment keeps the canvas transform both in s.Canvas and in the local
			// used below.
			var canvas = s.Canvas = Obj("Canvas", null, "Canvas").transform;
			var ps = Obj("Particles", null, "Particle");
			s.Particle = Add<ParticleSystem>(ps);
			Add<AudioSource>(ps).clip = Clip("Scratching");
			s.Counter = Obj("Counter", canvas, "Active");
			Add<Image>(s.Counter);

			// The Controls object; Loader first so the save loads before the other Starts
			var controls = s.Controls = Obj("Controls", canvas);
			s.Loader = Add<Loader>(controls);
			var c = s.Controls2 = Add<Controls2_0>(controls);
			Add<Inventory>(controls);
			Add<ShopRoomManager>(controls);
			// Set here, before any Start runs, because Loader.Start reads isMultiplayer to decide
			// whether to load the save.
			c.isMultiplayer = multiplayer;
			c.MoneyText = Text("MoneyText", canvas, "$0");
			c.Mode = Text("Mode", canvas);
			// The AlternateText is placed on the Mode text's own object and told to switch that
			// same text.
			Add<AlternateText>(c.Mode.gameObject).TextToSwitch = c.Mode;
			c.ScratcherExperienceImage = Image("ExperienceBar", canvas);
			c.LevelupData = Data("LevelupData");
			// Starts inactive; the text below is its child, so it shows and hides with it.
			c.UncleSam = Obj("UncleSam", canvas, active: false);
			Text("UncleSamSays", c.UncleSam.transform, "Uncle Sam wants his taxes!");
			c.MoneySystem = Add<ParticleSystem>(Obj("FallingMoney", canvas));
			c.AS = Add<AudioSource>(controls);
			c.MoneyShow = Prefab("MoneyShow");
			Add<Text>(c.MoneyShow);
			Add<DieInTenSeconds>(c.MoneyShow);
			c.AudioClips = Clips("Register", "HighScore", "UncleSam", "Broke", "Coin", "Cheer", "Door", "CantAffordLuck");
			c.CandybarsSounds = Clips("Munch", "Crunch");
			c.PillSounds = Clips("PillRattle", "Gulp");
			c.WinningSounds = Clips("Winner", "Jackpot");
			c.CantAfford = Clip("CantAfford");
			c.BuySomething = Clip("CashRegister");
			// Starts empty; the ticket step adds one prefab per kind and builds each buy button's
			// "price,index" from the count before the add, so Jerry gets "1,0", George "2,1", and
			// each index matches the prefab's position here.
			c.Tickets = new List<GameObject>();
			// 4 secret shopkeeper, 5 beggar, 6 jail man, 8 level-up notice; the rest are unused placeholders
			string[] notices = { "Notice0", "Notice1", "Notice2", "Notice3", "Psst... the secret shopkeeper is in.", "A beggar holds out his cup.",
				"The jail man is coming for your taxes!", "Notice7", "Level up! More luck and a faster scratch." };
			// Made just before the loop so that notices[i] lands at GameObjects[i]: the level-up
			// text at 8 becomes GameObjects[8], the only one given DieInTenSeconds.
			s.Loader.GameObjects = new List<GameObject>();
			for (int i = 0; i < notices.Length; i++)
			{
				var p = Prefab("Spawn" + i);
				Text("Says", p.transform, notices[i]);
				if (i == 8) Add<DieInTenSeconds>(p);
				s.Loader.GameObjects.Add(p);
			}

			var energy = Obj("Energy", canvas);
			s.Energy = Add<EnergyLevels>(energy);
			s.Energy.LifeMeter = Image("LifeMeter", energy.transform);
			// ToArray because Clips returns a list and this field takes an array.
			s.Energy.AudioClips = Clips("EnergyLow", "EnergyCritical", "Ambulance", "Tick").ToArray();

			// Wares (luck items and curios), pills and candy; casual mode hides all three
			var settings = Obj("Settings", canvas);
			var g = s.Settings = Add<GameSettings>(settings);
			g.Wares = Obj("Wares", canvas);
			g.Pills = Obj("Pills", canvas);
			g.Candy = Obj("Candy", canvas);
			g.mutes = new[] { Blank(), Blank() };
			// The mute button's Image is kept so ToggleMute can swap it between the two sprites in
			// mutes.
			g.MuteImage = Button("Mute", canvas, () => g.ToggleMute()).GetComponent<Image>();
			Button("CasualMenu", canvas, () => g.CasualModeMenu());

			// Candy and pill buttons sit under their group's transform, so they go with it when
			// the group is hidden; each passes its values as one comma-separated string.
			Button("CandyBar", g.Candy.transform, () => c.OnBuyCandyBar("2,10"));
			Button("EnergyDrink", g.Candy.transform, () => c.OnBuyCandyBar("10,60"));
			Button("Aspirin", g.Pills.transform, () => c.OnBuyPills("5,10"));
			Button("Vitamins", g.Pills.transform, () => c.OnBuyPills("25,60"));
			Button("RabbitFoot", g.Wares.transform, () => c.OnBuyLuckItem("20,5,0"));
			Button("Horseshoe", g.Wares.transform, () => c.OnBuyLuckItem("100,25,1"));
			c.CurioIcons = Obj("CurioIcons", canvas).transform;
			// One icon per luck item, named "<item>Icon" and created inactive.
			foreach (string icon in new[] { "RabbitFoot", "Horseshoe" })
				Text(icon + "Icon", c.CurioIcons, icon + " icon").gameObject.SetActive(false);

			// Curios, named as their Name; the owned ones start disabled (UpdateItemList, Curio.Start)
			var curios = Obj("Curios", g.Wares.transform);
			Add<UpdateItemList>(curios);
			// Each Curio call sets exactly one modifier through its lambda before the click
			// listener is attached.
			Curio(curios.transform, "Calculator", 50, multiplayer, cu => cu.CalculatorMod = 1);
			Curio(curios.transform, "Glasses", 150, multiplayer, cu => cu.GlassesMod = 1);
			Curio(curios.transform, "Barcode Scanner", 300, multiplayer, cu => cu.BarcodeScannerMod = 1);
			Curio(curios.transform, "Clover", 500, multiplayer, cu => cu.LuckModifier = 10);
			Curio(curios.transform, "Gloves", 400, multiplayer, cu => cu.ScratchrateModifier = 0.5f);
			Curio(curios.transform, "Candle", 250, multiplayer, cu => cu.PrayerMultiplierMod = 1);
			// The beads skip the Curio helper, so no Name, Cost or _Button is set; the listener is
			// added after beads is assigned because the lambda calls it.
			var beads = Add<Curio>(Button("PrayerBeads", g.Wares.transform, null).gameObject);
			beads.GetComponent<Button>().onClick.AddListener(() => beads.buyBeads());

			// Equipment for the sewers' fights, named as their Name
			Equip(g.Wares.transform, "WoodenSword", 100, e => e.BuySword(), e => e.DamageMod = 2);
			Equip(g.Wares.transform, "OakStaff", 120, e => e.BuyStaff(), e => e.ManaMod = 2);
			Equip(g.Wares.transform, "PotLid", 80, e => e.BuyShield(), e => e.DefenseMod = 2);

			// M6 settings beside GameSettings, which reads the saved file in its Awake: dropdown options
			// and toggles call the handlers as their onValueChanged does
			var qp = Obj("SettingsPanel", canvas, active: false).transform;
			var qs = Add<qualitySets>(qp.gameObject);
			qs.QualDropdown = Add<Dropdown>(Obj("QualityDropdown", qp));
			qs.FPSDropdown = Add<Dropdown>(Obj("FPSDropdown", qp));
			qs.ScratchParticles = Add<Toggle>(Obj("ParticlesToggle", qp));
			qs.FallingMoney = Add<Toggle>(Obj("FallingMoneyToggle", qp));
			string[] quality = { "Low", "Medium", "High" }, fps = { "30", "45", "60" };
			for (int k = 0; k < 3; k++)
			{
				// The copy is needed because a for loop's k is one shared variable; without it
				// every lambda would see 3 and index past the options. With v, the Medium button
				// sets value 1.
				int v = k;
				Button("Quality" + quality[k], qs.QualDropdown.transform, () => { qs.QualDropdown.value = v; qs.onQualityDropdownChanged(); });
				Button("Fps" + fps[k], qs.FPSDropdown.transform, () => { qs.FPSDropdown.value = v; qs.onFPSDropdownChanged(); });
			}
			// Each toggle button flips isOn first, so the handler reads the new state.
			Button("ToggleParticles", qs.ScratchParticles.transform, () => { qs.ScratchParticles.isOn = !qs.ScratchParticles.isOn; qs.OnScratchToggled(); });
			Button("ToggleFallingMoney", qs.FallingMoney.transform, () => { qs.FallingMoney.isOn = !qs.FallingMoney.isOn; qs.OnFallingMoney(); });
			// Saves before hiding the panel.
			Button("SaveSettings", qp, () => { qs.SaveQualitySettings(); qp.gameObject.SetActive(false); });
			Button("OpenSettings", canvas, () => qp.gameObject.SetActive(true));

			// Paul, the menu, the picture, autosave, Google Play views, Create(resource)
			Button("Paul", canvas, () => c.OnClickPaul());
			Button("FightPaul", canvas, () => c.FightPaul());
			Button("ReturnToMenu", canvas, () => c.ReturnToMenu());
			Button("ChangePicture", canvas, () => c.OnChangePicture());
			Button("Autosave", canvas, () => c.ToggleAutosave());
			Button("Leaderboards", canvas, () => c.ViewLeaderboards());
			Button("Achievements", canvas, () => c.ViewAchievements());
			Button("Quests", canvas, () => c.ViewQuests());
			var gift = Prefab("Gift");
			Text("GiftSays", gift.transform, "A gift box appears on the counter.");
			// Registered under the same name the Gift button passes to Create.
			Host.RegisterResource("Gift", gift);
			Button("Gift", canvas, () => c.Create("Gift"));

			// The storekeeper answers a question, then goes back to his greeting
			var d = Add<Dialogue>(Obj("Storekeeper", canvas));
			d.StoreKeepSpeech = Text("StoreKeepSpeech", d.transform, "Welcome! Feeling lucky today?");
			d.StoreKeepTexts = new List<string> { "Scratch the whole ticket, then claim your prize.",
				"Curios help you for good: a calculator shows your earnings.", "Win big often and the tax man comes." };
			for (int i = 0; i < d.StoreKeepTexts.Count; i++)
			{
				// A string copy per iteration, so Ask0 to Ask2 pass "0", "1" and "2", one per
				// storekeeper text.
				string arg = i.ToString();
				Button("Ask" + i, d.transform, () => d.AnswerQuestion(arg));
			}

			Profile(canvas, c);
			return s;
		}

		/// <summary>
		/// Loads each clip by name and keeps the given order.
		/// </summary>
		static List<AudioClip> Clips(params string[] names) => names.Select(Clip).ToList();

		static void Curio(Transform parent, string name, int cost, bool multiplayer, Action<Curio> set)
		{
			var b = Button(name, parent, null);
			var cu = Add<Curio>(b.gameObject);
			cu.Name = name;
			cu.Cost = cost;
			cu._Button = b;
			set(cu);
			// multiplayer is captured when the button is built and picks the purchase method on
			// each click.
			b.onClick.AddListener(() => { if (multiplayer) cu.CurioPurchaseWithoutSave(); else cu.CurioPurchase(); });
		}

		static void Equip(Transform parent, string name, long price, Action<Equipment> buy, Action<Equipment> set)
		{
			var b = Button(name, parent, null);
			var e = Add<Equipment>(b.gameObject);
			e.Name = name;
			e.price = price;
			set(e);
			b.onClick.AddListener(() => buy(e));
		}

		// The profile panel: stats, the owned curios' icons (last two children "BackButton" and "WalletPanel")
		static void Profile(Transform canvas, Controls2_0 c)
		{
			var panel = Obj("Profile", canvas, active: false);
			var t = panel.transform;
			var u = Add<UpdateProfile>(panel);
			u.ProfileText = Text("ProfileText", t, "Profile");
			u.MoneyText = Text("ProfileMoney", t);
			u.EnergyText = Text("ProfileEnergy", t);
			u.LuckText = Text("ProfileLuck", t);
			u.ScratchText = Text("ProfileScratchRate", t);
			u.AgeText = Text("ProfileAge", t);
			u.KarmaText = Text("ProfileKarma", t);
			u.NetworthText = Text("ProfileNetworth", t);
			u.PrayerPowerText = Text("ProfilePrayerPower", t);
			u.PrayerBeadsText = Text("ProfileBeads", t);
			u.LevelText = Text("ProfileLevel", t);
			u.CurInventory = Obj("CurInventory", t).transform;
			// The six icons come first, in the curio order above, taking children 0 to 5, so
			// BackButton and WalletPanel become children 6 and 7.
			foreach (string n in new[] { "Calculator", "Glasses", "Barcode Scanner", "Clover", "Gloves", "Candle" })
				Text(n, u.CurInventory, n + " icon");
			Button("BackButton", u.CurInventory, () => panel.SetActive(false));
			Image("WalletPanel", u.CurInventory);
			Button("ProfilePicture", t, () => u.ChangePicture());
			Button("NetworthBoard", t, () => u.View_NW_LB());
			// LuckInfo passes its display text as the argument.
			Button("LuckInfo", t, () => u.displayAttributeName("Luck: bigger prizes come more often"));
			// Karma is clamped before the profile shows it
			Button("OpenProfile", canvas, () => { c.ManageKarma(); panel.SetActive(true); });
		}
	}
}
