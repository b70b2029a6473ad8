using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests : GameTest
{
	/// <summary>
	/// Looked up by name on every read, so tests that end the game or deactivate the hero take
	/// their own reference first.
	/// </summary>
	static HeroCtrl Hero { get { return Get<HeroCtrl>("Hero"); } }

	// Past the ready and go steps.
	static void Play()
	{
		Start("OfficeRevengeScene");
		Engine.Run(2.1f);
	}

	[Fact]
	public void GameStartsWithReadyGoThenTheClock()
	{
		Start("OfficeRevengeScene");
		Assert.False(Shown("Loading"));
		Assert.True(Shown("Ready"));
		Assert.Equal("1", Text("HealthPacks"));
		Assert.True(HZIncentivizedAd.isAvailable("default"));
		// Ready gives way to Go after about a second, and the joystick stays hidden until Go is
		// over.
		Engine.Run(1.1f);
		Assert.False(Shown("Ready"));
		Assert.True(Shown("Go"));
		Assert.False(Shown("JoystickTexture"));
		Engine.Run(1);
		Assert.False(Shown("DescriptionPanel"));
		Assert.True(Shown("JoystickTexture"));
		Assert.True(Hero.onMap);
		Engine.Run(1);
		// Three seconds in, with two of them spent on ready and go, the clock has run for about
		// one second.
		Assert.Equal("1:29", Text("Time"));
	}

	[Fact]
	public void ControlsReachTheHeroWhileHeld()
	{
		Play();
		// With two touches down, the test expects the manager to track index 1, and -1 once every
		// control is released.
		Engine.touchCount = 2;
		Type("click HUD TouchPressedDown", "click HUD JumpPressedDown", "click HUD kickPressedDown", "click HUD PunchPressedDown");
		Assert.Equal(1, Singleton<TouchManager>.Instance.touchIndex);
		Assert.True(Hero.touching && Hero.jumping && Hero.kicking && Hero.punching && Game.canTakeEffect);
		Type("click HUD TouchPressedUp", "click HUD JumpPressedUp", "click HUD kickPressedUp", "click HUD PunchPressedUp");
		Assert.Equal(-1, Singleton<TouchManager>.Instance.touchIndex);
		Assert.False(Hero.touching || Hero.jumping || Hero.kicking || Hero.punching);
		// A punch held for half a second and then released keeps canTakeEffect true 0.6 seconds
		// later, but false by 0.8.
		Engine.Run(0.5f);
		Type("click HUD PunchPressedDown");
		Engine.Run(0.5f);
		Assert.True(Game.canTakeEffect);
		Type("click HUD PunchPressedUp");
		Engine.Run(0.6f);
		Assert.True(Game.canTakeEffect);
		Engine.Run(0.2f);
		Assert.False(Game.canTakeEffect);
	}

	[Fact]
	public void WeaponSwitchSwapsFistsAndGunAtMostEveryTwoSeconds()
	{
		Start("OfficeRevengeScene");
		// A press during the ready and go steps starts no switch.
		Type("click HUD selectGunPressedDown");
		Assert.False(Hero.switchingGun);
		Engine.Run(2.1f);
		// Only the first press of the pair counts: the second falls inside the switch, and the
		// hero is still armed half a second later.
		Type("click HUD selectGunPressedDown", "click HUD selectGunPressedDown");
		Assert.True(Hero.switchingGun);
		Engine.Run(0.5f);
		Assert.False(Hero.switchingGun);
		Assert.True(Hero.hasGun);
		Assert.True(Shown("ShootButton") && Shown("JumpButton") && Shown("AimCross"));
		Assert.False(Shown("PunchButton"));
		// Adding 1.6 to the 0.5 already run puts this press past two seconds since the last
		// switch, so the hero goes back to fists.
		Engine.Run(1.6f);
		Type("click HUD selectGunPressedDown", "wait 0.6");
		Assert.False(Hero.hasGun);
		Assert.True(Shown("PunchButton"));
		Assert.False(Shown("ShootButton") || Shown("JumpButton") || Shown("AimCross"));
	}

	[Fact]
	public void CarGunFiresWhileHeldAndCarControlsSwap()
	{
		Play();
		WeaponController gun = Get<WeaponController>("CarGun");
		// Held for a second, the gun fires two or three times, and after release the count must
		// not grow.
		Type("click HUD CarShootPressDown", "wait 1");
		int shots = gun.shots;
		Assert.InRange(shots, 2, 3);
		Type("click HUD CarShootPressUp", "wait 1");
		Assert.Equal(shots, gun.shots);
		// The car controls and the on-foot joystick and punch button swap with each other.
		Find("HUD").SendMessage("showCarControls");
		Assert.True(Shown("CarShootButton"));
		Assert.False(Shown("JoystickTexture") || Shown("PunchButton"));
		Find("HUD").SendMessage("HideCarControls");
		Assert.False(Shown("CarShootButton"));
		Assert.True(Shown("JoystickTexture") && Shown("PunchButton"));
	}

	[Fact]
	public void HealthPacksHealUpToAHundredThenRunOut()
	{
		PlayerPrefs.SetInt("HealthCounts", 2);
		Play();
		GameSceneController level = Get<GameSceneController>("GameScene");
		// Each pack heals 25, so 50 becomes 75, and the used pack is taken off the saved count at
		// once.
		level.heroHealth = 50;
		Type("click HUD HealthPlusTapped");
		Assert.Equal(1, PlayerPrefs.GetInt("HealthCounts"));
		Assert.Equal("1", Text("HealthPacks"));
		Assert.Equal("75", Text("Health"));
		Assert.Equal(1, Logged("HUD plays health"));
		level.heroHealth = 90;
		// From 90, the first tap is capped at 100 and uses the last pack, and the second finds
		// none and shows NotEnoughText.
		Type("click HUD HealthPlusTapped", "click HUD HealthPlusTapped");
		Assert.Equal("100", Text("Health"));
		Assert.Equal("0", Text("HealthPacks"));
		Assert.Equal(0, PlayerPrefs.GetInt("HealthCounts", -1));
		Assert.True(Shown("NotEnoughText"));
	}

	[Fact]
	public void ClockAlarmsInTheLastTenSecondsThenEndsTheGame()
	{
		Start("OfficeRevengeScene");
		// With 12 seconds and the two-second countdown, the clock reads 0:11 at 3.1 seconds; 1.2
		// seconds later it is inside the last ten seconds, turns red and starts its alpha tween.
		Get<GameSceneController>("GameScene").levelTime = 12;
		Engine.Run(3.1f);
		Assert.Equal("0:11", Text("Time"));
		Assert.Equal(Color.white, Get<UILabel>("Time").color);
		Engine.Run(1.2f);
		Assert.Equal(Color.red, Get<UILabel>("Time").color);
		Assert.True(Get<TweenAlpha>("Time").enabled);
		HeroCtrl hero = Hero;
		// Ten more seconds run the clock out, which should give exactly one alarm, one ad and one
		// sound stop.
		Engine.Run(10);
		Assert.Equal(1, Logged("HUD plays alarm"));
		Assert.Equal("Times Up!!", Text("GameOverMessage"));
		Assert.False(hero.onMap);
		Assert.False(Shown("PunchButton") || Shown("Joystick") || Shown("TopBar"));
		Assert.Equal(1, Logged("AdMob StartApp ad shown"));
		Assert.Equal(1, Logged("HUD stops its sound"));
	}

	[Fact]
	public void GameOverSaysWhyAndSkipsTheAdOnceAdsAreBought()
	{
		// Each Play restarts the scene, and the reason code 1 or 2 picks the message.
		PlayerPrefs.SetInt("AddsBought", 1);
		Play();
		Type("click HUD ShowGameOverUI 1");
		Assert.Equal("You are Dead !!", Text("GameOverMessage"));
		Play();
		Type("click HUD ShowGameOverUI 2");
		Assert.Equal("Your vehicle destroyed !!", Text("GameOverMessage"));
		Assert.Equal(0, Logged("AdMob StartApp ad shown"));
	}

	[Fact]
	public void LevelCompleteHidesControlsAndTakesAnActiveHeroOffTheMap()
	{
		Play();
		Type("click HUD ShowLevelCompleteUI");
		Assert.True(Shown("LevelComplete"));
		Assert.False(Shown("PunchButton") || Shown("Joystick") || Shown("TopBar"));
		Assert.False(Hero.onMap);
		Play();
		HeroCtrl hero = Hero;
		// An inactive hero is left on the map; only an active one is taken off.
		hero.gameObject.SetActive(false);
		Type("click HUD ShowLevelCompleteUI");
		Assert.True(hero.onMap);
	}

	[Fact]
	public void EscapePausesOnceAndFreezesTime()
	{
		Play();
		// Pausing lets go of the held punch and stops time.
		Type("click HUD PunchPressedDown", "key escape");
		Assert.True(Shown("PauseUI"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Hero.punching);
		Assert.Equal(1, Logged("Heyzap interstitial shown: default"));
		string time = Text("Time");
		// A second escape adds no second pause screen, and a second of waiting leaves the clock
		// unchanged.
		Type("key escape", "wait 1");
		Assert.Equal(1, Engine.objects.Count(g => g.name == "PauseUI"));
		Assert.False(Shown("JoystickTexture"));
		Assert.Equal(time, Text("Time"));
	}

	[Fact]
	public void HudShowsCoinsHealthTargetsAndTheAim()
	{
		Play();
		UIController hud = Get<UIController>("HUD");
		hud.showCoinsCount(40);
		hud.setHealth(75);
		// The sliders hold fractions: 75 health gives 0.75, so health is read out of 100, and 3 of
		// 12 targets gives 0.25.
		hud.setCountOfTargets(3, 12);
		Assert.Equal("40", Text("Coins"));
		Assert.Equal("75", Text("Health"));
		Assert.Equal(0.75f, Get<UISlider>("HealthSlider").value);
		Assert.Equal("3 / 12", Text("Targets"));
		Assert.Equal(0.25f, Get<UISlider>("TargetsSlider").value);
		Assert.Equal(new Vector3(820, 450, 0), hud.GetScreenPointsOfAim());
	}
}
