/*
 * Drives the built menu through its public methods and PlayerPrefs, then checks the saved values,
 * texts, knob positions, panel states and log that result. A value set before Restart is what the
 * rebuilt menu starts from, and Run is given command lines such as "type WELCOME" or "MenuManager
 * SoundOnOffButton".
 */
using System.Linq;
using BE;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void MenuOpensFromTheSavedValues()
	{
		// GetString defaults to empty, so "0" shows that each promo code was saved while the scene
		// was built.
		Assert.Equal("0", PlayerPrefs.GetString("WELCOME"));
		Assert.Equal("0", PlayerPrefs.GetString("SPIN100"));
		Preferences.soundStatus = 1;
		Preferences.spinWheel = 3;
		// Rebuilding makes the menu read the values just saved: sound on, three spins.
		Restart(16f / 9);

		// An "on" knob sits at x 36.8 and an "off" knob at -37.5.
		Assert.Equal(36.8f, menu.soundToggle.anchoredPosition.x);
		Assert.Equal(-37.5f, menu.musicToggle.anchoredPosition.x);
		Assert.Equal(-37.5f, menu.pushToggle.anchoredPosition.x);
		Assert.Equal(new Vector3(0.9f, 0.9f, 1), menu.SettingsPanel.transform.localScale);
		Assert.Equal("x3", menu.spinRemainingText.text);
		Assert.Equal("0", menu.creditsText.text);
		// With unlockedTheme at its default of 1, only level 0 is enabled, and only its lock is
		// hidden.
		Assert.Equal(new[] { true, false, false, false }, menu.listOfLevels.Select(level => level.interactable));
		Assert.Equal(new[] { false, true, true, true }, menu.listOfLevels.Select(level => level.transform.GetChild(0).gameObject.activeSelf));
	}

	[Fact]
	public void EachTogglePressFlipsItsValueAndSlidesTheKnobWithTheButtonDisabled()
	{
		Run("MenuManager SoundOnOffButton", "MenuManager MusicOnOffButton", "MenuManager PushOnOffButton");
		Assert.False(menu.soundButton.interactable || menu.musicButton.interactable || menu.pushButton.interactable);
		// Half a second, 16 frames, is enough for all three buttons to come back.
		Engine.Run(0.5f);
		Assert.True(menu.soundButton.interactable && menu.musicButton.interactable && menu.pushButton.interactable);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { Preferences.soundStatus, Preferences.musicStatus, Preferences.pushStatus });
		Assert.Equal(new[] { 36.8f, 36.8f, 36.8f }, new[] { menu.soundToggle, menu.musicToggle, menu.pushToggle }.Select(knob => knob.anchoredPosition.x));

		Run("MenuManager SoundOnOffButton", "wait 0.5");
		Assert.Equal(0, Preferences.soundStatus);
		Assert.Equal(-37.5f, menu.soundToggle.anchoredPosition.x);
	}

	[Fact]
	public void APromoCodeIsCreditedOnceAndStaysSpentAfterARestart()
	{
		Run("type WELCOME", "MenuManager PromoSubmitButtonPress");
		Assert.Equal(5000, Preferences.Credits);
		Assert.Equal("5,000", menu.creditsText.text);
		Assert.Equal("5,000 Coins Added!", menu._promoPanelWarningText.text);
		Assert.True(menu.promoWinParticle.activeSelf);
		// Two seconds clear the warning; the box goes by three seconds and the particle by four.
		Engine.Run(2);
		Assert.Equal("", menu._promoPanelWarningText.text);
		Assert.True(menu.promoBox.activeSelf);
		Engine.Run(1);
		Assert.False(menu.promoBox.activeSelf);
		Assert.True(menu.promoWinParticle.activeSelf);
		Engine.Run(1);
		Assert.False(menu.promoWinParticle.activeSelf);

		// The spent code survives because the rebuild reads PlayerPrefs from the file again.
		Restart(16f / 9);
		Run("type WELCOME", "MenuManager PromoSubmitButtonPress");
		Assert.Equal("Invalid Entry", menu._promoPanelWarningText.text);
		Assert.Equal(5000, Preferences.Credits);
		Assert.Equal("5,000", menu.creditsText.text);
	}

	[Fact]
	public void AnUnknownCodeOrAnEmptyFieldIsAnInvalidEntryAndClearsTheField()
	{
		// Matching is case-sensitive, so lowercase "welcome" fails just as an empty field does.
		foreach (string code in new[] { "welcome", "" })
		{
			Run("type " + code, "MenuManager PromoSubmitButtonPress");
			Assert.Equal("Invalid Entry", menu._promoPanelWarningText.text);
			Assert.Equal("", menu._promoInputValue.text);
		}
		Assert.Equal(0, Preferences.Credits);
	}

	[Fact]
	public void RateUsOpensTheAndroidStoreOnAndroidAndTheOtherElsewhere()
	{
		Application.platform = RuntimePlatform.Android;
		Run("MenuManager RateUsButtonPress");
		Application.platform = RuntimePlatform.IPhonePlayer;
		Run("MenuManager RateUsButtonPress");
		// Carriage returns are stripped so the expected text matches on any line ending.
		Assert.Equal("Open URL: " + menu.androidRateURL + "\nOpen URL: " + menu.iosRateURL + "\n", log.ToString().Replace("\r", ""));
	}

	[Fact]
	public void EscapeShowsAnAdThenQuitsAndIsIgnoredWhileTheExitPanelIsOpen()
	{
		// With the exit panel open, Escape writes nothing to the log.
		Run("MenuManager OpenExitPanel", "key Escape");
		Assert.Equal("", log.ToString());
		Run("MenuManager ExitPanelNoButtonPress");
		Assert.False(menu.ExitPanel.activeSelf);
		// The first Escape only shows an ad; the second one quits.
		Run("key Escape");
		Assert.Contains("Ad: interstitial", log.ToString());
		Assert.False(Engine.quit);
		Run("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void YesOnTheExitPanelCountsTheExitAndQuits()
	{
		Run("MenuManager OpenExitPanel");
		Assert.True(menu.ExitPanel.activeSelf);
		Run("MenuManager YesExitGame");
		Assert.Equal(1, Preferences.gameExitCounter);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void AThemeButtonLoadsItsSceneWithTheButtonSound()
	{
		Run("MenuManager OpenThisScene Vegas");
		Assert.Contains("Load scene: Vegas", log.ToString());
		Assert.Contains("Sound: button", log.ToString());
	}

	[Fact]
	public void TheSettingsShopAndOutOfCoinsPanelsOpen()
	{
		Run("MenuManager OnMenuButtonClick", "MenuManager OpenShopPanelButton", "MenuManager OpenOutOfCoinsPanel");
		Assert.True(menu.SettingsPanel.activeSelf);
		Assert.True(ShopManager.instance.shopPanel.activeSelf);
		Assert.True(MystryBoxScript.instance.OutOfCoinsPanel.activeInHierarchy);
		Assert.False(MystryBoxScript.instance.mysterBoxPanel.activeSelf);
	}

	[Fact]
	public void ScrollingMovesTheBackgroundAndTheParticle()
	{
		// The Vector2 argument is written as x,y, here 0.5,0.
		Run("MenuManager OnScrollingMenuItems 0.5,0");
		Assert.Equal(new Vector2(-225, 0), menu.layer2Image.GetComponent<RectTransform>().anchoredPosition);
		Assert.Equal(new Vector3(-5, 0, 90), menu.particle.position);
	}

	[Fact]
	public void PlayerDataUnlocksTheSavedThemesAndAddsXP()
	{
		Preferences.unlockedTheme = 3;
		Restart(16f / 9);
		// unlockedTheme 3 unlocks the first three themes, whose thresholds are levels 0, 10 and
		// 15.
		Assert.Equal(new[] { 0, 10, 15, 20 }, PlayerData.data.themesData.Select(theme => theme.unlockOnLevel));
		Assert.Equal(new[] { true, true, true, false }, PlayerData.data.themesData.Select(theme => theme.isUnlocked));
		Assert.Equal(new[] { true, true, true, false }, menu.listOfLevels.Select(level => level.interactable));
		// XP adds up: 25 + 5 = 30.
		PlayerData.data.AddXP(25);
		PlayerData.data.AddXP(5);
		Assert.Equal(30, Preferences.playerxp);
	}

	[Fact]
	public void SixteenByNineTakesThePhoneLayout()
	{
		// At 16:9 the phone values apply: scale 1, y 300, and a left marker of 0.
		Run("ResolutionManager SetResolution");
		Assert.Equal(new Vector3(1, 1, 0), menu.listOfLevels[0].transform.parent.localScale);
		Assert.Equal(new Vector2(0, 300), menu.creditsText.GetComponent<RectTransform>().anchoredPosition);
		Assert.Equal(0, SlotGame.instance.LeftMarkerXPos);
	}

	[Fact]
	public void FourByThreeTakesTheIPadLayoutAndItsPanelScales()
	{
		// At 4:3 the iPad values apply: scale 0.8, y 340, and markers at ±455.
		Restart(4f / 3);
		Assert.Equal(new Vector3(0.75f, 0.75f, 1), menu.SettingsPanel.transform.localScale);
		Run("ResolutionManager SetResolution");
		Assert.Equal(new Vector3(0.8f, 0.8f, 0), menu.listOfLevels[0].transform.parent.localScale);
		Assert.Equal(new Vector2(0, 340), menu.creditsText.GetComponent<RectTransform>().anchoredPosition);
		Assert.Equal(new[] { -455f, 455f }, new[] { SlotGame.instance.LeftMarkerXPos, SlotGame.instance.RightMarkerXPos });
	}
}
