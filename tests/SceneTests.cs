/*
 * Checks the dumpster, prison, ambulance, portrait and screenshot scenes by continuing a
 * hand-written save from the menu and reading texts, scene names and the files the game writes.
 * Continue writes the save, runs an optional setup and clicks Continue, and the store's load picks
 * the scene from the saved money, energy and taxes. Save rereads SaveFile.dat on each use, so
 * every check sees the file as it is then. Touch and Hit tap screen points for scenes driven by
 * colliders, not buttons, and Dispose fails a test on any printed exception line.
 */
using System.IO;
using Example;
using UnityEngine;
using Xunit;

// D1 dumpster, P1 prison, A1 ambulance, W1 portrait and G1 screenshots, each through its scene builder.
public class SceneTests : IDisposable
{
	string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
	Session s;

	string F(string name) => Path.Combine(dir, name);
	/// <summary>
	/// Index 0 is money, 1 energy, 7 taxable income, 8 the tax counter and 9 the value that paying
	/// or doing time changes.
	/// </summary>
	string[] Save => File.ReadAllLines(F("SaveFile.dat"));

	// A saved game (money, energy, taxable income, tax counter; the rest as a new Normal game) continued from the
	// menu as a player does: the store's load sends the player on to the scene.
	Session Continue(long money, float energy, long taxable = 0, int counter = 0, Action setup = null)
	{
		s = new Session(dir, 1);
		// Twelve lines, with taxable income and counter at indices 7 and 8; the other values are
		// the same for every test.
		File.WriteAllText(F("SaveFile.dat"), money + "\n" + energy + "\n30\n50\n0\nNormal\n0\n" + taxable + "\n" + counter + "\n18\n1\n0\n");
		// Setup runs after the save is written and before Continue, so it can add other files or
		// player prefs the load reads.
		setup?.Invoke();
		Go("click Continue", "wait 0.1");
		return s;
	}

	void Go(params string[] steps) { foreach (var step in steps) s.Run(step); }

	// No script may fail in a lifecycle call, invoke or coroutine.
	public void Dispose() => Assert.DoesNotContain(Host.Printed, l => l.StartsWith("[exception]"));

	/// <summary>
	/// Presses and releases in the same step, with no wait between.
	/// </summary>
	void Touch(float x, float y) { s.Run("touch " + x + " " + y); s.Run("release"); }

	[Fact]
	public void D1_BrokeSearchesTheDumpsterAndReturnsWithADollar()
	{
		Continue(0, 12);
		// The status text appears only after about 3 s.
		s.Run("wait 2.9");
		Assert.Null(s.Text("StatusText"));
		s.Run("wait 1");
		Assert.Equal("Energy: 12\nMoney: $0", s.Text("StatusText"));
		Assert.True(Host.Find("Light").GetComponent<Light>().intensity < 0);
		s.Run("click ReturnToStore");
		Assert.Equal("You are still broke", s.Text("StoryText"));
		s.Run("seed 2");
		// Seed 2 makes the first search find the dollar, and the search costs 5 energy: 12 → 7.
		s.Run("click Search");
		Assert.Equal("You found a dollar!!!\nYou may choose to return to the store.", s.Text("StoryText"));
		Assert.Equal("Energy: 7\nMoney: $1", s.Text("StatusText"));
		// The search writes the save at once: money 1, energy 7, then the two kept values.
		Assert.Equal(new[] { "1", "7", "30", "50" }, Save.Take(4));
		s.Run("click ReturnToStore");
		Assert.Equal("Store 3.0", Host.SceneName);
	}

	[Fact]
	public void DumpsterSearchFindsFoodOrNothingAndNeedsMoreThanFiveEnergy()
	{
		Continue(0, 12);
		s.Run("wait 3");
		s.Run("seed 2");
		s.Run("click Search"); // dollar
		// Under seed 2 the second search finds food, which gives the 5 energy back (7 → 12).
		s.Run("click Search");
		Assert.Equal("You found a some food!", s.Text("StoryText"));
		Assert.Equal("Energy: 12\nMoney: $1", s.Text("StatusText"));
		s.Run("click Search");
		// The empty search costs 5 again, and the save shows energy 7.
		Assert.Equal("A wave of panic and desperation overtakes you as you find nothing.", s.Text("StoryText"));
		Assert.Equal(new[] { "1", "7" }, Save.Take(2));
		s.Run("click Search");
		s.Run("click Search");
		Assert.Equal("You are not strong enough to search", s.Text("StoryText"));
		// The next search leaves 2, and the last is refused, since 2 is not more than five.
		Assert.Equal("2", Save[1]);
		s.Run("click ToMenu");
		Assert.Equal("Menu", Host.SceneName);
	}

	[Fact]
	public void P1_PrisonShowsDuesAndPayingFinesFreesThePlayer()
	{
		Continue(10000, 50, 4000, 41);
		s.Run("wait 2");
		Assert.Null(s.Text("StatusText"));
		s.Run("wait 0.5");
		// Taxable income 4000 with counter 41 sends the player to prison, where the dues are
		// $2,000.
		Assert.Equal(16.3f, Host.Find("Bars").transform.position.x, 0);
		Assert.Equal("Taxes and penalties amount to\n$2,000\nYou have\n$10,000", s.Text("StatusText"));
		Assert.False(Host.Find("GetOutOfJailFree").GetComponent<UnityEngine.UI.Button>().interactable);
		s.Run("click PayFines");
		Assert.Equal("Store 3.0", Host.SceneName);
		// Paying takes $2,000 (10,000 → 8,000), clears taxes and counter, and raises index 9 from
		// 18 to 19.
		Assert.Equal(new[] { "8000", "0", "0", "19" }, new[] { Save[0], Save[7], Save[8], Save[9] });
	}

	[Fact]
	public void PrisonWithTooLittleMoneyFailedEscapeDoingTimeAndTheCard()
	{
		// $1,001 is below the $2,000 owed, so paying fails and the player stays.
		Continue(1001, 50, 4000, 41, () => File.WriteAllText(F("Inventory"), "Sewer Key"));
		s.Run("wait 3");
		s.Run("click PayFines");
		Assert.Equal("Prison", Host.SceneName);
		Assert.Equal("1001", Save[0]);
		s.Run("seed 1");
		s.Run("click Escape");
		Assert.Equal("Failed", s.Text("EscapeText"));
		// A failed escape leaves an Escape file, which disables Escape after reloading.
		Assert.True(File.Exists(F("Escape")));
		Go("click ToMenu", "click Continue", "wait 3");
		Assert.Equal("Prison", Host.SceneName);
		Assert.Contains("not interactable", s.Run("click Escape")[0]);
		s.Run("click DoTime");
		Assert.Equal("Store 3.0", Host.SceneName);
		// Doing time leaves $750, empties the inventory, deletes the Escape file and raises index
		// 9 from 18 to 23.
		Assert.Equal(new[] { "750", "0", "0", "23" }, new[] { Save[0], Save[7], Save[8], Save[9] });
		Assert.Equal("", File.ReadAllText(F("Inventory")));
		Assert.False(File.Exists(F("Escape")));
		// taxed again, with two cards from the coin shop (MenuItems line 1)
		Go("wait 0.1", "click ReturnToMenu");
		File.WriteAllText(F("MenuItems"), "0\n2\n0\n0\n0\n0");
		// Taxes are put back to 4000 and 41 so that Continue leads to prison again.
		File.WriteAllLines(F("SaveFile.dat"), Save.Select((l, i) => i == 7 ? "4000" : i == 8 ? "41" : l));
		Go("click Continue", "wait 3");
		s.Run("click GetOutOfJailFree");
		Assert.Equal("Store 3.0", Host.SceneName);
		// Using the card takes one of the two, while money stays 750.
		Assert.Equal("1", File.ReadAllLines(F("MenuItems"))[1]);
		Assert.Equal(new[] { "750", "0", "0" }, new[] { Save[0], Save[7], Save[8] });
	}

	[Fact]
	public void PrisonEscapeSucceedsOnALowRoll()
	{
		Continue(10, 50, 4000, 41);
		s.Run("wait 3");
		s.Run("click ToMenu");
		Assert.Equal("Menu", Host.SceneName);
		Go("click Continue", "wait 3");
		// Seed 146 makes the escape roll succeed.
		s.Run("seed 146");
		int shown = Host.Printed.Count;
		s.Run("click Escape");
		// out to the store; the taxes stay owed, so the store's load sends the player straight back
		Assert.Contains("[sound] StoreMusic", Host.Printed.Skip(shown));
		Assert.Equal("Prison", Host.SceneName);
		// The escape leaves taxes and counter as they were and writes no Escape file.
		Assert.Equal(new[] { "4000", "41" }, new[] { Save[7], Save[8] });
		Assert.False(File.Exists(F("Escape")));
	}

	[Fact]
	public void A1_AmbulanceEndsTheGameAndOffersMenuAfterThreeSeconds()
	{
		// Energy 0 leads to the ambulance, which deletes the save and the Curio0 pref.
		Continue(500, 0, setup: () => PlayerPrefs.SetInt("Curio0", 1));
		Assert.Equal("Ambulance", Host.SceneName);
		Assert.False(File.Exists(F("SaveFile.dat")));
		Assert.False(PlayerPrefs.HasKey("Curio0"));
		s.Run("wait 1");
		Assert.Equal(10, Host.Find("FrontWheel").GetComponent<Rigidbody>().angularVelocity.z);
		Assert.True(Host.Find("Ambulance").transform.position.x < -9);
		// Before 3 s the menu does nothing, and after them both menu and quit answer.
		s.Run("gui Menu");
		Assert.Equal("Ambulance", Host.SceneName);
		s.Run("wait 2");
		s.Run("gui Quit");
		Assert.True(Host.QuitRequested);
		s.Run("gui Menu");
		Assert.Equal("Menu", Host.SceneName);
	}

	// Webcampic's six targets sit along screen y 300 at x 90, 270, 450, 630, 810, 990.
	void Hit(string target) => Touch(90 + 180 * Array.IndexOf(new[] { "Switch", "Rotate", "Snap", "Skip", "FB", "G+" }, target), 300);

	[Fact]
	public void W1_SnapTakesThePortraitAndTheStoreLoadsIt()
	{
		Continue(100, 50);
		Go("click ChangePicture", "wait 0.1");
		var plane = Host.Find("Picture");
		Assert.IsType<WebCamTexture>(plane.GetComponent<Renderer>().material.mainTexture);
		Hit("Switch");
		Hit("Rotate");
		// Switch then Rotate turn the plane by 90° and scale it to (4, 2, 1), and the Swap pref
		// becomes 1.
		Assert.Equal(90, plane.transform.eulerAngles.z);
		Assert.Equal(new Vector3(4, 2, 1), plane.transform.localScale);
		Assert.Equal(1, PlayerPrefs.GetInt("Swap"));
		Hit("Snap");
		Assert.Equal(new[] { "Switch", "Rotate", "Snap" }, Host.Printed.Where(l => l == "Switch" || l == "Rotate" || l == "Snap"));
		// 2.9 s after Snap the 384 × 768 portrait is saved and PortraitTake runs; 0.2 s later the
		// store loads it.
		s.Run("wait 2.9");
		var png = new Texture2D(2, 2);
		png.LoadImage(File.ReadAllBytes(F("Portrait.png")));
		Assert.Equal((384, 768), (png.width, png.height));
		Assert.Equal("PortraitTake", Host.SceneName);
		s.Run("wait 0.2");
		Assert.Equal("Store 3.0", Host.SceneName);
		Assert.NotNull(Controls2_0._Controls.ProfilePic);
	}

	[Fact]
	public void PortraitFromCatFacebookOrGoogleAndTheirGreyedOutTargets()
	{
		// An empty third IconURLS line and no icon files grey out both the FB and G+ targets and
		// disable their colliders, so the G+ hit does nothing.
		Continue(100, 50, setup: () => File.WriteAllText(F("IconURLS"), "fb-url\ngoogle-url\n\n"));
		Go("click ChangePicture", "wait 0.1");
		foreach (var name in new[] { "FB", "G+" })
		{
			var go = Host.Find(name);
			Assert.Equal(0.5f, go.GetComponent<Renderer>().material.color.a);
			Assert.False(go.GetComponent<Collider>().enabled);
		}
		Hit("G+");
		Assert.Equal("PortraitTake", Host.SceneName);
		Hit("Skip");
		Assert.Equal("Store 3.0", Host.SceneName);
		// Skip saves a 4-pixel-wide picture as the portrait.
		Assert.Equal(4, new Texture2D(2, 2) is var cat && cat.LoadImage(File.ReadAllBytes(F("Portrait.png"))) ? cat.width : 0);
		// signed in (GoogleIcon.png) and a Facebook picture: both targets work and tell IconURLS which is used
		Go("click OpenProfile", "click NetworthBoard");
		// An 8 × 8 FBICON.png makes the FB target live.
		File.WriteAllBytes(F("FBICON.png"), new Texture2D(8, 8).EncodeToPNG());
		foreach (var (name, size, line) in new[] { ("FB", 8, "0"), ("G+", 64, "1") })
		{
			Go("click ChangePicture", "wait 0.1");
			Assert.Equal(1f, Host.Find(name).GetComponent<Renderer>().material.color.a);
			Hit(name);
			s.Run("wait 0.1");
			Assert.Equal(size, Host.Find("Picture").GetComponent<Renderer>().material.mainTexture.width);
			Assert.Equal(File.ReadAllBytes(F(name == "FB" ? "FBICON.png" : "GoogleIcon.png")), File.ReadAllBytes(F("Portrait.png")));
			// The third IconURLS line records the source: "0" for Facebook, "1" for Google.
			Assert.Equal(line, File.ReadAllLines(F("IconURLS"))[2]);
			s.Run("wait 2.5");
			Assert.Equal("Store 3.0", Host.SceneName);
			Assert.Equal(name == "FB" ? "fb-url" : "google-url", Controls2_0._Controls.StringURL);
		}
	}

	/// <summary>
	/// Screenshot n is n + 1 pixels wide, so each texture differs.
	/// </summary>
	void Shot(int n) => File.WriteAllBytes(F("Screenshots/Screenshot" + n + ".png"), new Texture2D(n + 1, 1).EncodeToPNG());

	[Fact]
	public void G1_GalleryFocusWrapTrashShareAndBack()
	{
		s = new Session(dir, 1);
		Shot(0); Shot(1); Shot(2);
		Go("click Screenshots", "wait 0.1");
		var tiles = Host.Find("Tiles").transform;
		Assert.Equal(3, tiles.childCount);
		// The first tile sits at x −2.75 and each next one 1.1 further, so the third is 2.2 along.
		Assert.Equal(-2.75f + 2.2f, tiles.GetChild(2).position.x, 3);
		var shown = tiles.Cast<Transform>().Select(t => t.GetComponent<Renderer>().material.mainTexture).ToList();
		string first = tiles.GetChild(0).name;
		// Screen tiles start at x 100 and are 176 px apart, so this taps the second.
		Touch(100 + 176, 1600);
		var focus = Host.Find("FocusedScreenshot").GetComponent<Renderer>().material;
		Assert.Same(shown[1], focus.mainTexture);
		Assert.Null(Host.Find("Tiles"));
		s.Run("click Left");
		s.Run("click Left");
		// From the second screenshot, Left twice wraps past the first to the third, and Right
		// wraps back to the first.
		Assert.Same(shown[2], focus.mainTexture);
		s.Run("click Right");
		Assert.Same(shown[0], focus.mainTexture);
		s.Run("click Share");
		Assert.Contains(Host.Printed, l => l.StartsWith("[android] startActivity") && l.Contains("file://" + first) && l.Contains("image/png"));
		s.Run("click Trash");
		// A tile's name is its file path, so Trash deleting the shown first screenshot removes
		// that file and its tile.
		Assert.False(File.Exists(first));
		Assert.Equal(2, Host.Find("Tiles").transform.childCount);
		// Taps the first remaining tile so that Back has a focused view to leave.
		Touch(100, 1600);
		s.Run("click Back");
		Assert.NotNull(Host.Find("Tiles"));
		s.Run("click ToMenu");
		Assert.Equal("Menu", Host.SceneName);
	}

	[Fact]
	public void EmptyGalleryReturnsToTheMenu()
	{
		s = new Session(dir, 1);
		Go("click Screenshots", "wait 0.1");
		// An empty folder shows the message and returns to the menu about 3 s later.
		Assert.Equal("No screenshots yet", s.Text("EmptyText"));
		s.Run("wait 3.1");
		Assert.Equal("Menu", Host.SceneName);
		// the same when the folder itself is gone
		Directory.Delete(F("Screenshots"));
		Go("click Screenshots", "wait 0.1");
		Assert.Equal("No screenshots yet", s.Text("EmptyText"));
		s.Run("wait 3.1");
		Assert.Equal("Menu", Host.SceneName);
	}
}
