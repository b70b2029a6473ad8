// The scenes and prefabs of the game, built in code as Unity's scene and prefab files would hold them.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// The GameObject constructor adds the object to Engine.objects; without a tag it stays
	/// "Untagged", and an inactive object is still built and held by any field that points to it,
	/// though Engine.Find and the frame loop skip it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		if (tag != null) g.tag = tag;
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// The component goes on a new object of its own, named name and made a child of parent, not on
	/// parent itself.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Obj(name, parent, null, active).AddComponent<T>();
	}

	static UILabel Label(string name, GameObject parent, bool active = true)
	{
		return Add<UILabel>(name, parent, active);
	}

	/// <summary>
	/// Each call makes a new clip, so clips are told apart only by their names in the log.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static AudioSource Audio(GameObject g, string music)
	{
		AudioSource source = g.AddComponent<AudioSource>();
		source.clip = Clip(music);
		return source;
	}

	// A tween stays off until a script plays it.
	static T Tween<T>(string name, GameObject parent) where T : UITweener, new()
	{
		T tween = Add<T>(name, parent);
		// UITweener.Update runs only while enabled, so the factor stays 0 and Sample is not called
		// until Play, leaving the object where it was built.
		tween.enabled = false;
		return tween;
	}

	// Every scene holds the analytics and AdMob objects.
	static GameObject Root(string name)
	{
		// Load destroys all objects before calling a builder, so each scene gets fresh copies of
		// these two roots, tagged for FindGameObjectWithTag.
		Obj("GoogleAnalytics", null, "GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
		Obj("Admob", null, "Admob").AddComponent<AdMobPlugin>();
		return Obj(name);
	}

	static void Blank(string name, string tag = null)
	{
		// Resources.Load on the name wraps this builder and Instantiate runs it, giving a new
		// empty root object each time.
		Engine.Prefab(name, () => Obj(name, null, tag));
	}

	public static void Register()
	{
		// Engine.Load answers any name not registered here with an error line and leaves the
		// current scene standing.
		Engine.Scene("MainMenu", MainMenu);
		Engine.Scene("StoreScene", Store);
		Engine.Scene("LevelSelection", LevelSelection);
		// This scene holds only the two service objects and an empty root, so no game script runs
		// in it.
		Engine.Scene("MissionSelection", () => Root("MissionSelection"));
		Engine.Scene("OfficeRevengeScene", Game);
		Engine.Prefab("QuitUI", () => {
			GameObject quit = Obj("QuitUI", null, "QuitUI");
			Audio(quit, "quit music");
			quit.AddComponent<QuitUIController>().clickClip = Clip("click");
			return quit;
		});
		Engine.Prefab("NotEnoughCoinsUI", () => {
			GameObject popup = Obj("NotEnoughCoinsUI", null, "NotEnoughCoins");
			Audio(popup, "popup music");
			NotEnoughCoinsUI ui = popup.AddComponent<NotEnoughCoinsUI>();
			ui.clickClip = Clip("click");
			GameObject videoButton = Obj("VideoButton", popup);
			videoButton.AddComponent<Collider>();
			ui.video = Add<UISprite>("Video", videoButton);
			ui.videoStroke = Add<UITexture>("VideoStroke", popup);
			return popup;
		});
		Blank("Settings", "Settings");
		Blank("Info", "Info");
		Blank("CongratsUI");
		Blank("PauseUI", "PauseUI");
		Blank("LevelComplete");
		Blank("NotEnoughText");
		Engine.Prefab("GameOver", () => {
			GameObject gameOver = Obj("GameOver");
			// The game-over text reaches this child label through BaseUI.showMessage.
			gameOver.AddComponent<BaseUI>().messageLbl = Label("GameOverMessage", gameOver);
			return gameOver;
		});
	}

	static void MainMenu()
	{
		GameObject ui = Root("MainMenu");
		Audio(ui, "menu music");
		MainMenuUiController menu = ui.AddComponent<MainMenuUiController>();
		menu.clickClip = Clip("click");
		menu.adssObj = Obj("RemoveAdsButton", ui);
		menu.anims = new[] { Tween<TweenPosition>("PlayButton", ui), Tween<TweenPosition>("SettingsButton", ui), Tween<TweenPosition>("InfoButton", ui) };
		// With to left at the origin, playing slides each button in from the left: after one 0.02
		// s frame of a 0.5 s tween the factor is 0.04 and x is -800 + 800 × 0.04 = -768; until
		// played they sit at the origin.
		foreach (TweenPosition anim in menu.anims)
			anim.from = new Vector3(-800, 0, 0);
		menu.socialTab = Tween<TweenPosition>("SocialTab", ui);
		menu.socialTab.from = new Vector3(0, -200, 0);
		menu.HotGames = Tween<TweenAlpha>("HotGames", ui);
		// The title grows from zero scale to (1, 1, 1) when played.
		menu.title = Tween<TweenScale>("Title", ui);
	}

	static void Store()
	{
		GameObject ui = Root("Store");
		Audio(ui, "store music");
		StoreUIController store = ui.AddComponent<StoreUIController>();
		store.clickClip = Clip("click");
		store.buyClip = Clip("buy");
		store.notEnough = Clip("not enough");
		store.buyBtn = Obj("BuyButton", ui);
		store.selectBtn = Obj("SelectButton", ui);
		// Prices match sticks by index, Stick0 costing 0.
		store.stickPrices = new[] { 0, 100, 200, 300 };
		store.sticks = new GameObject[4];
		for (int i = 0; i < 4; i++)
			store.sticks[i] = Obj("Stick" + i, ui);
		store.stickPriceLbl = Label("StickPrice", Obj("StickPriceTag", ui));
		store.healthPrices = new[] { 50, 120, 200 };
		// Only the first health pack shows at start, and the price label's text "50" matches
		// healthPrices[0].
		store.health = new[] { Obj("HealthPack0", ui), Obj("HealthPack1", ui, null, false), Obj("HealthPack2", ui, null, false) };
		store.healthPrice = Label("HealthPrice", ui);
		store.healthPrice.text = "50";
		store.totalCoins = Label("Coins", ui);
	}

	static void LevelSelection()
	{
		GameObject ui = Root("LevelSelect");
		Audio(ui, "level music");
		LevelUIController levels = ui.AddComponent<LevelUIController>();
		levels.clickClip = Clip("click");
		levels.stagesArray = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			GameObject stage = Obj("Level" + (i + 1), ui);
			// Colliders start disabled, so a tap on a level is refused until a script enables it;
			// each level also starts with its lock shown and its tick hidden.
			stage.AddComponent<Collider>().enabled = false;
			LevelClick click = stage.AddComponent<LevelClick>();
			click.lockSprite = Obj("Lock" + (i + 1), stage);
			click.completeCheck = Obj("Tick" + (i + 1), stage, null, false);
			// Level1 to Level5 sit at indexes 0 to 4.
			levels.stagesArray[i] = stage;
		}
		levels.loadingPanel = Obj("Loading", ui, null, false);
		// The description panel starts inactive, so Engine.Find skips it and its two labels until
		// it is activated.
		levels.descContr = Add<DescriptionUiController>("Description", ui, false);
		levels.descContr.titleLbl = Label("DescriptionTitle", levels.descContr.gameObject);
		levels.descContr.descriptionLbl = Label("DescriptionText", levels.descContr.gameObject);
	}

	static void Game()
	{
		GameObject hud = Root("HUD");
		AudioSource alarm = Audio(hud, "alarm");
		UIController ui = hud.AddComponent<UIController>();
		ui.healtClip = Clip("health");
		// The time alarm clip is the same one loaded into the HUD's AudioSource.
		ui.timeclip = alarm.clip;
		ui.mobileGUIs = Obj("MobileGUI", hud);
		ui.heroJoyStick = Obj("Joystick", ui.mobileGUIs);
		ui.heroJoyStickTexture = Obj("JoystickTexture", ui.heroJoyStick, null, false);
		// Of the control buttons only punch and kick start visible.
		ui.shootBtn = Obj("ShootButton", ui.mobileGUIs, null, false);
		ui.changeGunBtn = Obj("ChangeGunButton", ui.mobileGUIs, null, false);
		ui.carCollectionBtn = Obj("CarButton", ui.mobileGUIs, null, false);
		ui.punchBtn = Obj("PunchButton", ui.mobileGUIs);
		ui.KickBtn = Obj("KickButton", ui.mobileGUIs);
		ui.jumpBtn = Obj("JumpButton", ui.mobileGUIs, null, false);
		ui.carShootBtn = Obj("CarShootButton", ui.mobileGUIs, null, false);
		ui.crossAimForGun = Obj("AimCross", hud, null, false);
		// With the HUD at the origin, the stub camera's WorldToScreenPoint maps this point to (640
		// + 360 × 0.5, 360 + 360 × 0.25) = (820, 450).
		ui.crossAimForGun.transform.localPosition = new Vector3(0.5f, 0.25f, 0);
		ui.loading = Obj("Loading", hud);
		ui.descriptionPanel = Obj("DescriptionPanel", hud, null, false);
		// Ready and Go start inactive inside an inactive panel, so each shows only once it and the
		// panel are both active.
		ui.decriptionText = Label("Ready", ui.descriptionPanel, false);
		ui.decriptionText.text = "Ready";
		ui.GoText = Label("Go", ui.descriptionPanel, false);
		ui.GoText.text = "Go";
		ui.Topbar = Obj("TopBar", hud);
		ui.gameTime = Label("Time", ui.Topbar);
		// The clock label carries a disabled TweenAlpha that stays idle until played.
		ui.gameTime.gameObject.AddComponent<TweenAlpha>().enabled = false;
		ui.health = Label("Health", ui.Topbar);
		ui.targetsKilled = Label("Targets", ui.Topbar);
		ui.coinsCount = Label("Coins", ui.Topbar);
		ui.healthCollected = Label("HealthPacks", ui.Topbar);
		ui.healthSlider = Add<UISlider>("HealthSlider", ui.Topbar);
		ui.targetsSlider = Add<UISlider>("TargetsSlider", ui.Topbar);
		ui.uiCamera = Add<Camera>("UICamera", hud);
		// Hero and Car are roots outside the HUD, each carrying its own camera as a child.
		ui.hero = Obj("Hero");
		ui.hero.AddComponent<HeroCtrl>();
		ui.heroCamera = Add<Camera>("HeroCamera", ui.hero);
		GameObject car = Obj("Car");
		ui.carCamera = Add<Camera>("CarCamera", car);
		// WeaponController starts with canFire false, so the car gun fires nothing until a script
		// sets it.
		Add<WeaponController>("CarGun", car);
		// In a frame every Awake runs before any Start, so GameSceneController's Start finds the
		// HUD's UIController through FindObjectOfType.
		Add<GameSceneController>("GameScene");
	}
}
