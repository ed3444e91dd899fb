using System.Globalization;
using Example;
using UnityEngine;
using Xunit;

// The start (issue 4): a new Normal game from the menu, a Jerry ticket bought, scratched and claimed.
public class FirstGameTests
{
	static string NewFolder() => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

	[Fact]
	public void NewGameBuyScratchAndClaimAJerryTicket()
	{
		string dir = NewFolder();
		var s = new Session(dir, 7);
		s.Run("click NewNormal");
		Assert.Equal("Store 3.0", Host.SceneName);
		Assert.Equal("$100", s.Text("MoneyText"));

		s.Run("click BuyJerry");
		Assert.Equal("$99", s.Text("MoneyText"));
		Assert.Equal("99", File.ReadAllLines(Path.Combine(dir, "SaveFile.dat"))[0]);
		Assert.Null(Host.Find("Claim"));

		// What the player reads: the winning numbers, and the prize beside each lucky number that matches one
		var winning = Enumerable.Range(1, 3).Select(i => s.Text("Win" + i)).ToList();
		Assert.Equal(3, winning.Distinct().Count());
		int shown = 0;
		for (int i = 1; i <= 8; i++)
		{
			string[] slot = s.Text("Lucky" + i).Split('\n');
			if (winning.Contains(slot[0])) shown += int.Parse(slot[1], NumberStyles.Currency);
		}
		Assert.Equal(Controls2_0._Controls.CurrentTicket.GetComponent<JerryTicket>().earnings, shown);

		s.Run("scratch");
		Assert.DoesNotContain(Host.SceneObjects, g => g.name.StartsWith("Cover") && g.activeInHierarchy && g.GetComponent<Collider>() != null);
		s.Run("click Claim");
		s.Run("wait 3");
		Assert.Equal((99 + shown).ToString("C0"), s.Text("MoneyText"));
		Assert.Equal((99 + shown).ToString(), File.ReadAllLines(Path.Combine(dir, "SaveFile.dat"))[0]);
		Assert.StartsWith("error: no active button", s.Run("click Claim")[0]);
		Assert.DoesNotContain(Host.Printed, l => l.StartsWith("[exception]"));
	}
}
