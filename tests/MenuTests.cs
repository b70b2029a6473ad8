/*
 * Drives the main menu and its quit dialog, checking the intro, the banner and the invite count at
 * start, the panels and store pages the buttons open, and escape handling. It also checks the ads
 * purchase and the sound settings across screens. PagesOpened counts only store-page opens in the
 * log, so five page buttons should give five.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static int PagesOpened() { return Engine.log.Count(l => l.StartsWith("OpenURL https://play.google.com/store/apps/")); }

	[Fact]
	public void MenuStartPlaysIntroAsksForBannerAndStartsAds()
	{
		Start("MainMenu");
		Assert.True(Shown("RemoveAdsButton"));
		// Each menu start counts one invite, starting from none.
		Assert.Equal(1, PlayerPrefs.GetInt("invites"));
		Assert.True(HZIncentivizedAd.isAvailable("default"));
		Assert.Equal(1, Logged("MainMenu plays menu music"));
		Assert.Equal(1, Logged("Analytics screen: MainMenu"));
		// The intro tweens are done by 3.2 seconds, and the banner is asked for only after that,
		// by 3.4.
		Engine.Run(3.2f);
		Assert.All(new[] { "PlayButton", "SettingsButton", "InfoButton", "SocialTab", "HotGames", "Title" }, name => Assert.Equal(1, Get<UITweener>(name).factor));
		Assert.Equal(0, Logged("AdMob banner shown"));
		Engine.Run(0.2f);
		Assert.Equal(1, Logged("AdMob banner shown"));
	}

	[Fact]
	public void BoughtAdsAndTheTenthInviteAreHandledAtStart()
	{
		PlayerPrefs.SetInt("AddsBought", 1);
		// A tenth invite resets the count to zero at start.
		PlayerPrefs.SetInt("invites", 10);
		Start("MainMenu");
		Engine.Run(4);
		Assert.False(Shown("RemoveAdsButton"));
		Assert.Equal(0, PlayerPrefs.GetInt("invites"));
		Assert.Equal(0, Logged("AdMob banner shown"));
	}

	[Fact]
	public void MenuButtonsOpenPanelsPagesQuitAndTheStore()
	{
		Start("MainMenu");
		// The first wait lets the intro finish before the clicks; the panels opened are parented
		// under the menu, and only one interstitial is logged for all the presses.
		Type("wait 1.2", "click MainMenu settingPressed", "click MainMenu InfosPressed", "click MainMenu ratePressed", "click MainMenu moreGamesPressed",
			"click MainMenu Game1Pressed", "click MainMenu Game2Pressed", "click MainMenu Game3Pressed", "wait 0.3", "click MainMenu CrossPressed");
		Transform menu = Find("MainMenu").transform;
		Assert.Same(menu, Find("Settings").transform.parent);
		Assert.Same(menu, Find("Info").transform.parent);
		Assert.Same(menu, Find("QuitUI").transform.parent);
		Assert.Equal(1, Logged("AdMob interstitial shown"));
		Assert.Equal(5, PagesOpened());
		// Play shrinks the title and loads the store within half a second, while the fader
		// callback on its own loads mission selection.
		Type("click MainMenu Play", "wait 0.1");
		Assert.True(Get<TweenScale>("Title").factor < 1);
		Type("wait 0.5");
		Assert.Equal("StoreScene", Application.loadedLevelName);
		Start("MainMenu");
		Type("click MainMenu PlayFaderCompleteCB");
		Assert.Equal("MissionSelection", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeClosesInfoThenQuitThenSettingsElseOpensQuit()
	{
		Start("MainMenu");
		// With nothing open, escape opens the quit dialog, and the next escape removes it
		// entirely.
		Type("key escape");
		Assert.True(Shown("QuitUI"));
		Type("key escape");
		Assert.DoesNotContain(Engine.objects, g => g.name == "QuitUI");
		// Info closes before Settings, and escape with Settings open closes it rather than opening
		// the quit dialog.
		Type("click MainMenu settingPressed", "click MainMenu InfosPressed", "wait 0.3", "key escape");
		Assert.False(Shown("Info"));
		Assert.True(Shown("Settings"));
		Type("key escape");
		Assert.False(Shown("Settings"));
		Assert.False(Shown("QuitUI"));
	}

	[Fact]
	public void QuitDialogQuitsClosesAndOpensPages()
	{
		Start("MainMenu");
		// Yes quits and the five page buttons open five pages, yet only one click sound is logged
		// for the eight presses.
		Type("click MainMenu CrossPressed", "click QuitUI YesPressed", "click QuitUI MoreGamesPressed", "click QuitUI RateUsPressed",
			"click QuitUI Game1Pressed", "click QuitUI Game2Pressed", "click QuitUI Game3Pressed", "click QuitUI NoPressed");
		Assert.Equal(1, Logged("Application.Quit"));
		Assert.Equal(5, PagesOpened());
		Assert.Equal(1, Logged("QuitUI plays click"));
		// No closes the dialog between 0.08 and 0.12 seconds later.
		Engine.Run(0.08f);
		Assert.True(Shown("QuitUI"));
		Engine.Run(0.04f);
		Assert.False(Shown("QuitUI"));
	}

	[Fact]
	public void RemoveAdsPurchaseRemovesTheAdsForGood()
	{
		Start("MainMenu");
		// Purchase code 0 saves AddsBought, which hides the button and keeps the banner from
		// showing.
		Find("MainMenu").SendMessage("PurchaseSuccesCb", 0);
		Engine.Run(4);
		Assert.Equal(1, PlayerPrefs.GetInt("AddsBought"));
		Assert.False(Shown("RemoveAdsButton"));
		Assert.Equal(0, Logged("AdMob banner shown"));
		// Nor an interstitial: not at the quit dialog, the store, a level's start or a pause.
		Type("click MainMenu CrossPressed");
		Start("StoreScene");
		Start("LevelSelection");
		// The level click waits out the countdown before pausing, so the pause runs inside a
		// started level.
		Type("click Level1 LevelClicked 1", "wait 3", "key escape");
		Assert.True(Shown("PauseUI"));
		Assert.DoesNotContain(Engine.log, l => l.Contains("interstitial"));
	}

	[Fact]
	public void MusicAndSoundOffSilenceEveryScreen()
	{
		// With both saved at 0, no screen reached here logs a play of any sound or music.
		PlayerPrefs.SetInt("Music", 0);
		PlayerPrefs.SetInt("Sound", 0);
		Start("MainMenu");
		Type("click MainMenu CrossPressed", "click QuitUI NoPressed", "click MainMenu settingPressed");
		Start("StoreScene");
		Type("click Store RightStickPressed", "click Store LeftHealthPressed", "click Store StickBuyPressed", "click Store HealthBuyPressed", "click Store BackPressed");
		Start("LevelSelection");
		Type("click LevelSelect LevelClicked 1");
		Start("OfficeRevengeScene");
		Type("click HUD HealthPlusTapped", "click HUD setAlarmingTime");
		Assert.DoesNotContain(Engine.log, l => l.Contains(" plays "));
	}
}
