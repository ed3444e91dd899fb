/*
 * Each test drives the menu scene the way a player would, through a Session built on a fresh
 * folder under the system temp path, and then checks both what the scene shows and what lands in
 * that folder. Commands such as "click X" and "wait 0.5" go through Session.Run; the tests read
 * shown text with Session.Text and find scene objects with Host.Find. Files are written into the
 * folder before the Session is built when a test needs an existing save, coins, items or
 * leaderboard entry. Later Session objects on the same folder see the files and PlayerPrefs
 * entries left by earlier steps.
 */
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The "Menu" scene's jobs (M1 to M10), each through the menu builder as the player reaches it.
public class MenuTests
{
	/// <summary>
	/// A new GUID-named folder per test means no SaveFile.dat, Coins or MenuItems file from another
	/// test can be read back.
	/// </summary>
	static string NewDir() => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
	static string[] Lines(string dir, string file) => File.ReadAllLines(Path.Combine(dir, file));
	static bool Interactable(string name) => Host.Find(name).GetComponent<Button>().interactable;

	/// <summary>
	/// Twelve save lines in which only money (index 0), energy (1), mode (5) and the tax counter
	/// (8) vary. The fixed "18" at index 9 is the value the continue screen shows as "18 years
	/// old".
	/// </summary>
	static string Save(string money, string energy, string mode, string taxCounter) =>
		string.Join("\n", money, energy, "30", "50", "0", mode, "0", "0", taxCounter, "18", "1", "0");

	[Fact]
	public void NewGameStartsTheStoreWithThatModesSave()
	{
		foreach (var (button, money, mode) in new[] { ("NewNormal", "100", "Normal"), ("NewHardcore", "20", "Hardcore") })
		{
			string dir = NewDir();
			var s = new Session(dir);
			s.Run("click " + button);
			s.Run("wait 0.5");
			Assert.Equal("Store 3.0", Host.SceneName);
			var save = Lines(dir, "SaveFile.dat");
			// Checks money, energy and mode together, so both modes must start at 100 energy but
			// with different money: 100 for Normal and 20 for Hardcore.
			Assert.Equal((money, "100", mode), (save[0], save[1], save[5]));
			Assert.Equal(long.Parse(money), Controls2_0._Controls.money);
		}
	}

	[Fact]
	public void ContinueLoadsTheSavedGameOnlyWhenOneExists()
	{
		string dir = NewDir();
		var s = new Session(dir);
		// With no SaveFile.dat in the folder, Continue must leave the player on the menu.
		s.Run("click Continue");
		Assert.Equal("Menu", Host.SceneName);
		File.WriteAllText(Path.Combine(dir, "SaveFile.dat"), Save("250", "80", "Easy", "0"));
		s.Run("click Continue");
		s.Run("wait 0.5");
		Assert.Equal("Store 3.0", Host.SceneName);
		Assert.Equal(250, Controls2_0._Controls.money);
		Assert.Equal("Easy", Controls2_0._Controls.mode);
	}

	[Fact]
	public void ContinueScreenCountsItemsAndUsesThemOnce()
	{
		string dir = NewDir();
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "MenuItems"), "2\n1\n0\n0\n0\n3");
		File.WriteAllText(Path.Combine(dir, "SaveFile.dat"), Save("1500", "75.6", "Normal", "0"));
		var s = new Session(dir);
		s.Run("click ContinueScreen");
		Assert.Equal(("2", "0", "3"), (s.Text("MedallionCount"), s.Text("YouthPotionCount"), s.Text("SprayCount")));
		// The energy 75.6 from the save is shown as "76%", so the value is rounded rather than cut
		// off.
		Assert.Equal("Normal Mode\n76% Energy\n18 years old\nStatus: Good!", s.Text("StatsText"));
		Assert.Equal("$1,500", s.Text("ContinueMoney"));
		Assert.False(Interactable("UseYouthPotion"));
		// A click on a disabled button does not throw; Run returns this error line instead.
		Assert.Contains("error: button is not interactable: UseYouthPotion", s.Run("click UseYouthPotion"));
		s.Run("click UseAdSpray");
		Assert.True(PlayerPrefs.HasKey("AdRemovalSpray"));
		Assert.False(Interactable("UseAdSpray"));
		Assert.True(Interactable("UseMedallion"));
		// closing and reopening keeps the used item off; the count in MenuItems stays
		s.Run("click CloseContinue");
		s.Run("click ContinueScreen");
		Assert.False(Interactable("UseAdSpray"));
		Assert.Equal("3", s.Text("SprayCount"));
	}

	[Fact]
	public void StatusTakesTheFirstMatchInOrderBrokeHospitalJail()
	{
		string dir = NewDir();
		var s = new Session(dir);
		// Each case differs from the one before in a single value, which pins the order of the
		// checks. Money 0 gives Broke even with no energy and tax counter 41. Money 5 with energy
		// 0 gives Hospitalized. Energy 10 with counter 41 gives In Jail. Dropping the counter to
		// 40 gives Good!, so jail needs a counter above 40.
		foreach (var (save, status) in new[] { (Save("0", "0", "Hard", "41"), "Broke"), (Save("5", "0", "Hard", "41"), "Hospitalized"),
			(Save("5", "10", "Hard", "41"), "In Jail"), (Save("5", "10", "Hard", "40"), "Good!") })
		{
			File.WriteAllText(Path.Combine(dir, "SaveFile.dat"), save);
			s.Run("click ContinueScreen");
			Assert.EndsWith("Status: " + status, s.Text("StatsText"));
		}
	}

	[Fact]
	public void CoinShopBuysWithConfirmAndFollowsTheCoins()
	{
		string dir = NewDir();
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "Coins"), "60");
		var s = new Session(dir);
		s.Run("click OpenShop");
		Assert.Equal("60", s.Text("CoinsText"));
		// With 60 coins, the 75-coin pack must be disabled while the 45-coin pack of 5 stays
		// clickable.
		Assert.False(Interactable("Buy10")); // 10 medallions cost 75
		s.Run("click Buy5");
		Assert.Equal("Buy 5 for 45 Coins?", s.Text("ConfirmText"));
		Assert.Equal("60", Lines(dir, "Coins")[0]); // nothing paid before the confirm
		s.Run("click ConfirmBuy");
		Assert.Equal("Thank you!", s.Text("ConfirmText"));
		Assert.Null(Host.Find("ConfirmBuy"));
		// 60 - 45 = 15 coins remain, and the 5 medallions go to the first line of MenuItems.
		Assert.Equal("15", Lines(dir, "Coins")[0]);
		Assert.Equal(new[] { "5", "0", "0", "0", "0", "0" }, Lines(dir, "MenuItems"));
		Assert.Contains("You own: 5", s.Text("ItemText"));
		Assert.True(Interactable("Buy1"));
		// 15 coins still cover one medallion but no longer the pack of 5.
		Assert.False(Interactable("Buy5"));
		// the next item (5 coins) is affordable once, five times is not
		s.Run("click NextItem");
		s.Run("click Buy1");
		s.Run("click ConfirmBuy");
		// 15 - 5 = 10 coins, and the second item's count in MenuItems becomes 1.
		Assert.Equal("10", s.Text("CoinsText"));
		Assert.Equal("1", Lines(dir, "MenuItems")[1]);
	}

	[Fact]
	public void ShopWrapsAroundAndFloorsBulkPrices()
	{
		var s = new Session(NewDir());
		s.Run("click OpenShop");
		// Going back from the first item wraps round to the last item, the spray. Going forward
		// from it returns to the medallion.
		s.Run("click PreviousItem");
		Assert.StartsWith("Ad Removal Spray", s.Text("ItemText"));
		Assert.Equal(("5 for\n31 Coins", "10 for\n52 Coins"), (s.Text("Buy5Text"), s.Text("Buy10Text")));
		s.Run("click NextItem");
		Assert.StartsWith("Elephant Medallion", s.Text("ItemText"));
		Assert.Equal("0", s.Text("CoinsText"));
		Assert.False(Interactable("Buy1"));
	}

	[Fact]
	public void BoardsShowTheStoredBestOrZeroAndReturnToMenu()
	{
		string dir = NewDir();
		Directory.CreateDirectory(Path.Combine(dir, "Leaderboards"));
		File.WriteAllText(Path.Combine(dir, "Leaderboards", "YOUR_LEADERBOARD_ID"), "12345");
		var s = new Session(dir);
		s.Run("click OpenBoards");
		// The stored 12345 is shown in currency form. A board with no stored file shows $0.
		Assert.Equal(("Net worth: $12,345", "Jerry: $0"), (s.Text("NetWorthBoardText"), s.Text("JerryBoardText")));
		s.Run("click ReturnToMenu");
		Assert.Equal("Menu", Host.SceneName);
		Assert.Null(Host.Find("Boards"));
	}

	[Fact]
	public void CurioShelfShowsOnlyBoughtCurios()
	{
		string dir = NewDir();
		var s = new Session(dir);
		Assert.Null(Host.Find("Glasses"));
		PlayerPrefs.SetInt("Glasses", 1);
		// The flag must be set before a new Session, because the shelf is only built when the menu
		// loads.
		s = new Session(dir);
		Assert.Equal("Glasses", s.Text("Glasses"));
		Assert.Null(Host.Find("Calculator"));
	}

	[Fact]
	public void EyeballFlareTakesTheColourLevels()
	{
		var s = new Session(NewDir());
		s.Run("wait 0.2");
		var eye = Host.Find("Eyeball").GetComponent<EyeballColorChange>();
		Assert.Equal(1f, Host.Find("Eyeball").GetComponent<LensFlare>().color.r);	// 255 of 255
		var thread = eye.ColorChangeThread;
		Assert.True(thread.IsAlive);
		// the colour thread ends with the menu
		s.Run("click NewNormal");
		s.Run("wait 0.1");
		// Join waits up to one second for the colour thread to end after the menu is left.
		Assert.True(thread.Join(1000));
	}

	[Fact]
	public void CameraGetsThePortraitAspect()
	{
		var s = new Session(NewDir());
		s.Run("wait 0.1");
		// 0.5625 is 9/16, a portrait ratio. The aspect component must be disabled once it has set
		// the camera.
		Assert.Equal(0.5625f, Camera.main.aspect);
		Assert.False(Camera.main.GetComponent<aspect>().enabled);
	}

	[Fact]
	public void PortraitLoadsPortraitPngElseTheFallback()
	{
		var s = new Session(NewDir());
		s.Run("wait 0.1");
		var r = Host.Find("Portrait").GetComponent<Renderer>();
		Assert.Equal("DefaultPortrait", r.material.mainTexture.name);
		Assert.Equal("Unlit/Texture", r.material.shader.name);
		Assert.Null(Host.Find("Portrait").GetComponent<LoadPortrait>());
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "Portrait.png"), new Texture2D(3, 5).EncodeToPNG());
		s.Run("click OpenBoards");
		s.Run("click ReturnToMenu");
		s.Run("wait 0.1");
		var t = Host.Find("Portrait").GetComponent<Renderer>().material.mainTexture;
		Assert.Equal((3, 5), (t.width, t.height));
	}

	[Fact]
	public void FirstRunWritesMissingFilesOnly()
	{
		string dir = NewDir();
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "Coins"), "60");
		new Session(dir);
		// MenuItems did not exist, so it is created with six zero counts. Coins already existed
		// and keeps its 60.
		Assert.Equal(new[] { "0", "0", "0", "0", "0", "0" }, Lines(dir, "MenuItems"));
		Assert.Equal("60", File.ReadAllText(Path.Combine(dir, "Coins")));
		Assert.Equal(new[] { "2", "True", "True", "2" }, Lines(dir, "QualSettings"));
		Assert.Equal(3, Lines(dir, "IconURLS").Length);
		Assert.True(Directory.Exists(Path.Combine(dir, "Screenshots")) && Directory.Exists(Path.Combine(dir, "Leaderboards")));
	}
}
