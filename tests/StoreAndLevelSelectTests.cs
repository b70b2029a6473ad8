/*
 * Checks the store and level select screens: browsing sticks and health packs with wrapping,
 * buying against saved totalPoints, and the not-enough-coins popup with its reward video. It also
 * checks navigation between screens and which levels open from saved progress. Purchases,
 * selections and coins are read back from PlayerPrefs as well as from labels.
 */
using UnityEngine;
using Xunit;

public class StoreAndLevelSelectTests : GameTest
{
	[Fact]
	public void StoreStartShowsCoinsAndTheSavedStick()
	{
		// Stick 0 is marked owned at start; with a saved selection of 2, which is not owned, stick
		// 0 is shown and no buy button appears.
		PlayerPrefs.SetInt("totalPoints", 70);
		PlayerPrefs.SetInt("SelectedStick", 2);
		Start("StoreScene");
		Assert.Equal("70", Text("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("PurchasedStick0"));
		Assert.True(Shown("Stick0"));
		Assert.False(Shown("Stick2"));
		Assert.False(Shown("BuyButton"));
		Assert.Equal(1, Logged("Heyzap interstitial shown: default"));
		PlayerPrefs.SetInt("SelectedStick", 3);
		// Unlike 2, a saved 3 is shown with its buy button and price.
		Start("StoreScene");
		Assert.True(Shown("Stick3"));
		Assert.True(Shown("BuyButton"));
		Assert.Equal("300", Text("StickPrice"));
	}

	[Fact]
	public void BrowsingWrapsAndSelectsOwnedSticks()
	{
		PlayerPrefs.SetInt("PurchasedStick2", 1);
		Start("StoreScene");
		// Left from stick 0 wraps to stick 3, and right from 3 wraps back to 0.
		Type("click Store LeftStickPressed");
		Assert.True(Shown("Stick3"));
		Assert.Equal("300", Text("StickPrice"));
		Type("click Store RightStickPressed");
		Assert.True(Shown("Stick0"));
		Assert.False(Shown("StickPriceTag"));
		// Two more steps reach stick 2, which is owned, so it is selected and saved without a buy
		// button.
		Type("click Store RightStickPressed", "click Store RightStickPressed");
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedStick"));
		Assert.False(Shown("BuyButton"));
		Type("click Store RightHealthPressed");
		Assert.True(Shown("HealthPack1"));
		Assert.False(Shown("HealthPack0"));
		Assert.Equal("120", Text("HealthPrice"));
		// Two steps left from pack 1 pass pack 0 and wrap, ending on a pack priced 200.
		Type("click Store LeftHealthPressed", "click Store LeftHealthPressed");
		Assert.Equal("200", Text("HealthPrice"));
	}

	[Fact]
	public void BuyingPaysWhenCoinsAreEnoughElseOpensThePopup()
	{
		PlayerPrefs.SetInt("totalPoints", 150);
		Start("StoreScene");
		// The 150 coins cover one pack and stick 1 exactly: the pack count goes to 2, the stick is
		// owned and selected, and totalPoints is saved as 0.
		Type("click Store HealthBuyPressed", "click Store RightStickPressed", "click BuyButton StickBuyPressed");
		Assert.Equal(2, PlayerPrefs.GetInt("HealthCounts"));
		Assert.Equal(1, PlayerPrefs.GetInt("PurchasedStick1"));
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedStick"));
		Assert.Equal(0, PlayerPrefs.GetInt("totalPoints", -1));
		Assert.Equal("0", Text("Coins"));
		Assert.False(Shown("BuyButton"));
		Type("click Store HealthBuyPressed");
		Assert.True(Shown("NotEnoughCoinsUI"));
		Assert.Equal(2, PlayerPrefs.GetInt("HealthCounts"));
		// With no coins left, both buys open the popup and change nothing.
		Type("click NotEnoughCoinsUI BackPressed", "click Store RightStickPressed", "click BuyButton StickBuyPressed");
		Assert.True(Shown("NotEnoughCoinsUI"));
		Assert.Equal(0, PlayerPrefs.GetInt("PurchasedStick2"));
		Assert.Equal(0, PlayerPrefs.GetInt("totalPoints", -1));
	}

	/// <summary>
	/// Greyed means a grey icon, a black stroke and the button's collider off, so the video cannot
	/// be tapped.
	/// </summary>
	static void AssertVideoGreyed(bool greyed)
	{
		Assert.Equal(greyed ? Color.grey : Color.white, Get<UISprite>("Video").color);
		Assert.Equal(greyed ? Color.black : Color.white, Get<UITexture>("VideoStroke").color);
		Assert.Equal(!greyed, Find("VideoButton").collider.enabled);
	}

	[Fact]
	public void NotEnoughCoinsPopupRewardsAVideoUpToThreeWatches()
	{
		Start("StoreScene");
		Type("click Store RightStickPressed", "click Store StickBuyPressed");
		AssertVideoGreyed(true);
		// Escape closes the popup and stays in the store.
		Type("key escape", "wait 0.3");
		Assert.False(Shown("NotEnoughCoinsUI"));
		Assert.Equal("StoreScene", Application.loadedLevelName);
		// With a video fetched and two watches so far, the video is live. Watching adds 50 coins,
		// taking 30 to 80, counts the third watch and swaps the popup for the congratulations
		// screen, and after that the video is greyed.
		HZIncentivizedAd.fetch("default");
		Game.videoWatchedTimes = 2;
		PlayerPrefs.SetInt("totalPoints", 30);
		Type("click Store StickBuyPressed");
		AssertVideoGreyed(false);
		Type("click Video WatchVideo");
		Assert.Equal(80, PlayerPrefs.GetInt("totalPoints"));
		Assert.Equal(3, Game.videoWatchedTimes);
		Assert.Equal("80", Text("Coins"));
		Assert.True(Shown("CongratsUI"));
		Assert.False(Shown("NotEnoughCoinsUI"));
		Type("click Store StickBuyPressed");
		AssertVideoGreyed(true);
	}

	[Fact]
	public void StoreBackAndEscapeGoToTheMenuAndNextToLevels()
	{
		// LoadedAfter waits out the click sound, and both back and escape return to the menu.
		Assert.Equal("MainMenu", LoadedAfter("StoreScene", "click Store BackPressed"));
		Assert.Equal("MainMenu", LoadedAfter("StoreScene", "key escape"));
		Assert.Equal("LevelSelection", LoadedAfter("StoreScene", "click Store NextPressed"));
	}

	[Fact]
	public void LevelSelectOpensUnlockedLevelsAndStartsOne()
	{
		PlayerPrefs.SetInt("UnlockedLevels", 3);
		Start("LevelSelection");
		for (int i = 1; i <= 5; i++) {
			// With 3 unlocked, levels 1 to 3 are clickable and 4 and 5 are locked; only 1 and 2,
			// below the latest, are ticked.
			Assert.Equal(i <= 3, Find("Level" + i).collider.enabled);
			Assert.Equal(i > 3, Shown("Lock" + i));
			Assert.Equal(i < 3, Shown("Tick" + i));
		}
		// Clicks on locked levels start nothing, and the description call only sets the title.
		Type("click Level4 LevelClicked 4", "click LevelSelect LevelClicked 5", "click LevelSelect showLevelDescriptions 1");
		Assert.False(Shown("Loading"));
		Assert.Equal("Good One!", Text("DescriptionTitle"));
		// An open level is selected, shows Loading, hides the banner, shows one interstitial and
		// loads the scene 0.2 seconds later.
		Type("click Level2 LevelClicked 2");
		Assert.Equal(2, Game.SelectedLevel);
		Assert.True(Shown("Loading"));
		Assert.Equal(1, Logged("AdMob banner hidden"));
		Assert.Equal(1, Logged("AdMob interstitial shown"));
		Type("wait 0.2");
		Assert.Equal("OfficeRevengeScene", Application.loadedLevelName);
		Assert.Equal("StoreScene", LoadedAfter("LevelSelection", "key escape"));
		Assert.Equal("StoreScene", LoadedAfter("LevelSelection", "click LevelSelect BackClicked"));
	}

	[Fact]
	public void EveryLevelIsOpenInAnEarlierMission()
	{
		// With a later mission unlocked, every level opens whatever UnlockedLevels holds.
		PlayerPrefs.SetInt("UnlockedMissions", 2);
		Start("LevelSelection");
		for (int i = 1; i <= 5; i++)
			Assert.True(Find("Level" + i).collider.enabled);
	}
}
