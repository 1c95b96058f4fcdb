/*
 * Tests drive the mystery box through text commands and engine time, then check the saved
 * preferences, credits and which scene objects are active. Each test starts from the base class's
 * fresh scene with empty preferences, so credits begin at zero. Restart rebuilds the scene over
 * the same preferences, and a URL that is missing or not JSON makes the game offline. Waits and
 * engine runs let delayed rewards and panel timeouts happen.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MysteryBoxTests : SceneTest
{
	/// <summary>
	/// Read on every access, not cached, so it follows whichever instance is current after a
	/// Restart.
	/// </summary>
	static MystryBoxScript box { get { return MystryBoxScript.instance; } }

	static bool[] Active(Func<int, GameObject> objectOfBox)
	{
		// Always three boxes, matching the "1/3" progress text.
		return Enumerable.Range(0, 3).Select(i => objectOfBox(i).activeSelf).ToArray();
	}

	[Fact]
	public void TheConnectionIsOnlineOnlyWhenTheAnswerIsJson()
	{
		Assert.True(box.thereIsConnection);
		string notJson = Path.GetTempFileName();
		// Both an HTML answer and a missing file must count as no connection.
		File.WriteAllText(notJson, "<html>Welcome</html>");
		foreach (string path in new[] { notJson, notJson + ".missing" })
		{
			Restart(16f / 9, new Uri(path).AbsoluteUri);
			Assert.False(box.thereIsConnection);
		}
	}

	[Fact]
	public void ThePanelShowsTheNoInternetScreenOfflineAndTheBoxesForTheSavedCountOnline()
	{
		Restart(16f / 9, new Uri(Path.Combine(Path.GetTempPath(), "missing.json")).AbsoluteUri);
		Run("MystryBoxScript OpenMysteryBoxPanel");
		Assert.True(LoadingScript.instance.NoInternetScreen.activeSelf);
		Assert.False(box.transform.GetChild(0).gameObject.activeSelf);

		Restart(16f / 9);
		// Set after the restart and before opening, so the panel reads a saved count of 1: box 0
		// taken and button 1 open.
		Preferences.lastMysteryBoxOpened = 1;
		Run("MystryBoxScript OpenMysteryBoxPanel", "wait 1");
		Assert.True(box.mysterBoxPanel.activeInHierarchy);
		Assert.Equal(new[] { true, false, false }, Active(i => box.boxParent.GetChild(i).FindChild("taken").gameObject));
		Assert.Equal(new[] { false, true, false }, Active(i => box.openButtonParent.GetChild(i).gameObject));
		Assert.Equal("1/3", box.progressText.text);
	}

	[Fact]
	public void OpeningTheFirstBoxPaysItsPriceAfterTheVideo()
	{
		Run("MystryBoxScript OpenMysteryBoxPanel", "MystryBoxScript OpenBoxButtonPress 0");
		Assert.Contains("Ad: rewarded video MystryBox", log.ToString());
		Assert.Equal(1, Preferences.lastMysteryBoxOpened);
		Assert.False(LoadingScript.instance.LoadingPanel.activeSelf);
		// Credits stay 0 right after the press; only after 1.2 seconds of engine time do they
		// reach 500.
		Assert.Equal(0, Preferences.Credits);
		Engine.Run(1.2f);
		Assert.Equal(500, Preferences.Credits);
		Assert.Equal("500", menu.creditsText.text);
		Assert.True(box.wonPanel.activeSelf);
		Assert.Equal("$500", box.wonAmountText.text);
		Assert.True(box.boxParent.GetChild(0).FindChild("taken").gameObject.activeSelf);
		Engine.Run(4.2f);
		Assert.False(box.wonPanel.activeSelf);
		Assert.Equal(new[] { false, true, false }, Active(i => box.openButtonParent.GetChild(i).gameObject));
	}

	[Fact]
	public void TheThirdBoxPaysOneBonusOnceAndStartsANewRound()
	{
		Preferences.lastMysteryBoxOpened = 2;
		Run("MystryBoxScript OpenMysteryBoxPanel", "MystryBoxScript OpenBoxButtonPress 2", "wait 20");
		// Box 2 pays 3000 plus one bonus from the set, e.g. credits 6000 give a bonus of 3000.
		long bonus = Preferences.Credits - 3000;
		Assert.Contains(bonus, new long[] { 2000, 3000, 5000, 7000 });
		Assert.Equal("$" + bonus, box.wonAmountText.text);
		Assert.Equal(0, Preferences.lastMysteryBoxOpened);
	}

	[Fact]
	public void TheCloseButtonsHideThePanelsAndTheShopOpensFromTheBox()
	{
		Run("MystryBoxScript OpenMysteryBoxPanel", "MystryBoxScript CloseMysterBoxPanel");
		Assert.False(box.mysterBoxPanel.activeSelf);
		Assert.True(box.mysteryBoxImage.activeSelf);
		Run("MystryBoxScript OpenOutOfCoinsPanel", "MystryBoxScript CloseButtonPress");
		Assert.False(box.OutOfCoinsPanel.activeSelf);
		Assert.False(box.transform.GetChild(0).gameObject.activeSelf);
		Run("MystryBoxScript OpenOutOfCoinsPanel", "MystryBoxScript OpenShopPanel");
		Assert.True(ShopManager.instance.shopPanel.activeSelf);
		Assert.False(box.transform.GetChild(0).gameObject.activeSelf);
	}
}
