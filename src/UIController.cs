/*
 * Runs the in-game on-screen controls and HUD. Button handlers forward presses to the hero
 * controller or the weapon controller, and show or hide the control sets for fighting, shooting
 * and driving. HideLoading starts a timed intro: showReady, then showGo one second later, then
 * hideDescriptionpanel one more second later, which starts the game through the scene controller.
 * Other methods update the time, health, target and coin displays, and create the pause, game-over
 * and level-complete panels from Resources as children of this object. weaponCollected decides
 * which control set the weapon toggle shows, btnPressTime limits how often the gun can be
 * switched, and isAlarm keeps the time alarm from starting twice.
 */
using UnityEngine;

public class UIController : MonoBehaviour {

    public GameObject heroJoyStick;
    public GameObject heroJoyStickTexture;
    public GameObject shootBtn;
    public GameObject changeGunBtn;
    public GameObject carCollectionBtn;
    public GameObject crossAimForGun;
    public GameObject punchBtn;
    public GameObject KickBtn;
    public GameObject jumpBtn;

    public UILabel gameTime;
    public UILabel health;
    public UILabel targetsKilled;


    /// <summary>
    /// Found in Start; every hero press and release handler calls into it.
    /// </summary>
    HeroCtrl heroController = null;

    /// <summary>
    /// True while the shooting buttons and crosshair are shown, false while the punch button is
    /// shown; only WeaponBtnClicked flips it.
    /// </summary>
    bool weaponCollected = false;

    public Camera carCamera;

    public GameObject mobileGUIs;
    public Camera heroCamera;
    public GameObject hero;
    /// <summary>
    /// Time of the last accepted gun-switch press. It is set in Start, so the first switch is only
    /// accepted once more than 2 s have passed since the scene began.
    /// </summary>
    float btnPressTime;

    GameObject carObj;



    WeaponController weaponController;

    public GameObject carShootBtn;

    public GameObject loading;

    public GameObject descriptionPanel;

    public UILabel decriptionText;
    public UILabel GoText;

    public GameObject Topbar;

    public Camera uiCamera;
    public UISlider targetsSlider;
    public UISlider healthSlider;
    public UILabel coinsCount;
    public UILabel healthCollected;
    /// <summary>
    /// Set by setAlarmingTime on its first call so the alarm sound and tween start only once.
    /// </summary>
    bool isAlarm;
    private void Start()
    {
        heroController = FindObjectOfType<HeroCtrl>();

        weaponController = FindObjectOfType<WeaponController>();

        btnPressTime = Time.time;
        // With no saved value the stored health-pack count reads as 1.
        healthCollected.text=PlayerPrefs.GetInt("HealthCounts", 1)+"";
        HeyzapAds.start ("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HZIncentivizedAd.fetch("default");
    }

    public void showLoading()
    {
        loading.SetActive(true);
        descriptionPanel.SetActive(false);
    }
    public AudioClip healtClip;
    public AudioClip timeclip;
    public void HideLoading()
    {
        loading.SetActive(false);
     
        ShowDescriptionPanel();
    }

    public void ShowDescriptionPanel()
    {
        descriptionPanel.SetActive(true);
        // Resets timeScale to 1 so the Invoke delays in showReady and showGo elapse; they use
        // scaled time and would stall at timeScale 0.
        Time.timeScale = 1;
        showReady();
    }

    void showReady()
    {
        decriptionText.gameObject.SetActive(true);
        Invoke("showGo", 1);
    }
    void showGo()
    {
        decriptionText.gameObject.SetActive(false);
        GoText.gameObject.SetActive(true);
        Invoke("hideDescriptionpanel", 1);
    }
    public void hideDescriptionpanel()
    {
        descriptionPanel.SetActive(false);
        Time.timeScale = 1;
        heroJoyStickTexture.SetActive(true);
        // Tells the hero it is on the map before the scene controller starts the game.
        heroController.SendMessage("OnMap");

        Singleton<GameController>.Instance.gameSceneController.startGame();
    }

    public void ShowShootingControls()
    {
        shootBtn.SetActive(true);
        jumpBtn.SetActive(true);
    }

    public void HideShootingControls()
    {
        shootBtn.SetActive(false);
        jumpBtn.SetActive(false);
    }

    public void ShowFightingControls()
    {
        punchBtn.SetActive(true);

    }

    public void HideFightingControls()
    {
        punchBtn.SetActive(false);

    }

    /// <summary>
    /// Switches between the shooting set (shoot, jump, crosshair) and the punch button. Each call
    /// flips the mode.
    /// </summary>
    public void WeaponBtnClicked()
    {
        if (!weaponCollected)
        {
            weaponCollected = true;
            ShowShootingControls();
            HideFightingControls();
            crossAimForGun.SetActive(true);
        }
        else
        {
            HideShootingControls();
            ShowFightingControls();
            weaponCollected = false;
            crossAimForGun.SetActive(false);
        }
    }

    public void HideOverAllControls()
    {
        HideFightingControls();
        HideShootingControls();
        heroJoyStick.SetActive(false);
        heroJoyStickTexture.SetActive(false);
    }

    public void TouchPressedDown()
    {
        // Picks the newest touch as the one to track. With a single finger down the index is 0.
        Singleton<TouchManager>.Instance.touchIndex = Input.touchCount - 1;
        heroController.TouchPressedDown();
    }

    public void HealthPlusTapped()
    {
      
        // Uses one stored health pack and saves the lower count. When none are left, it shows a
        // "not enough" message instead.
        int healthCount=PlayerPrefs.GetInt("HealthCounts", 1);
        if (healthCount > 0)
        {
            Singleton<GameController>.Instance.gameSceneController.healthCollectedIncrement();
            healthCount--;
            PlayerPrefs.SetInt("HealthCounts",healthCount);
            healthCollected.text = healthCount + "";
            if (Constants.isSoundOn())
                audio.PlayOneShot(healtClip,1f);
        }
        else
        {
          GameObject notEnough=  Instantiate(Resources.Load("NotEnoughText"))as GameObject;
          // Reparenting keeps the object's world transform, so its local position and scale are
          // reset to centre it at unit size under this object.
          notEnough.transform.parent = transform;
          notEnough.transform.localPosition = new Vector3(0,0,0);
          notEnough.transform.localScale = new Vector3(1,1,1);
          notEnough.SendMessage("SetText", "not enough Healths!!", SendMessageOptions.DontRequireReceiver);
        }
    }
    public void TouchPressedUp()
    {
        Singleton<TouchManager>.Instance.touchIndex = -1;
        heroController.TouchPressedUp();
    }

    public void JumpPressedDown()
    {
        heroController.JumpPressedDown();
    }

    public void JumpPressedUp()
    {
        heroController.JumpPressedUp();
    }

    public void PunchPressedDown()
    {
        heroController.PunchPressedDown();
        Singleton<GameController>.Instance.canTakeEffect = true;
        // Cancels a reset still pending from an earlier release, so a quick re-press keeps
        // canTakeEffect true while the button is held.
        CancelInvoke("setEffectFalse");
    }

    public void PunchPressedUp()
    {
        heroController.PunchPressedUp();
        // canTakeEffect stays true for 0.7 s of scaled time after release. While paused that delay
        // does not advance.
        Invoke("setEffectFalse", 0.7f);
    }

    void setEffectFalse()
    {
        Singleton<GameController>.Instance.canTakeEffect = false;
    }

    public void kickPressedDown()
    {
        heroController.kickPressedDown();

    }

    public void kickPressedUp()
    {
        heroController.kickPressedUp();
    }

    public void selectGunPressedDown()
    {
      
            // A press counts only if more than 2 s have passed since the last accepted one. For
            // example, after a press accepted at 10.0 s, a press at 11.5 s is ignored and one at
            // 12.1 s is accepted.
            if (Time.time - btnPressTime > 2.0f)
            {
                btnPressTime = Time.time;
                heroController.selectGunPressedDown();
                // Simulates the release 0.5 s later; selectGunPressedUp also flips the control
                // set.
                Invoke("selectGunPressedUp", 0.5F);
            }
    
    }

    public void CarShootPressDown()
    {
        weaponController.canFire = true;
    }

    public void CarShootPressUp()
    {
        weaponController.canFire = false;
    }

    public void selectGunPressedUp()
    {
        heroController.selectGunPressedUp();
        // Each accepted gun switch toggles between the shooting and fighting control sets.
        WeaponBtnClicked();
    }

    public void ShowGunBtn()
    {
        changeGunBtn.SetActive(true);
    }

    public void ShowCarBtn()
    {
        carCollectionBtn.SetActive(true);
    }

    /// <summary>
    /// Driving layout: the car shoot button replaces the joystick texture and the punch button.
    /// </summary>
    void showCarControls()
    {

        mobileGUIs.SetActive(true);
        carShootBtn.SetActive(true);
        heroJoyStickTexture.SetActive(false);
        HideFightingControls();
    }

    /// <summary>
    /// Restores the on-foot layout with the fighting controls. It does not restore the shooting
    /// set, even if weaponCollected is true.
    /// </summary>
    void HideCarControls()
    {
        carShootBtn.SetActive(false);
        heroJoyStickTexture.SetActive(true);
        ShowFightingControls();
    }

    /// <summary>
    /// Sends release events so no button stays logically held once a panel covers the controls.
    /// PunchPressedUp also schedules the canTakeEffect reset.
    /// </summary>
    void resetAllControls()
    {
        kickPressedUp();
        PunchPressedUp();
        JumpPressedUp();

    }


    public void setTime(string t)
    {
        gameTime.text = t;
        
    }

    public void setAlarmingTime()
    {
        if (isAlarm)
            return;
        if(Constants.isSoundOn())
        audio.Play();
        isAlarm = true;
        gameTime.color = Color.red;
        // The time label flashes through its TweenAlpha and stays red from here on.
        gameTime.gameObject.GetComponent<TweenAlpha>().enabled = true;
        gameTime.gameObject.GetComponent<TweenAlpha>().Play();
        
    }
   
   
    public void showCoinsCount(int count)
    {
        coinsCount.text = count + "";
    }

    public void setHealth(float h)
    {
        health.text = h.ToString();
		// The slider takes 0–1 while health is on a 0–100 scale, so 75 becomes 0.75.
		healthSlider.value=h/100;
    }

    public void setCountOfTargets(int currentC,int totalCount)
    {
        targetsKilled.text = currentC+" / "+ totalCount;
		// The float casts avoid integer division. Without them, 3 of 12 would give 0 instead of
		// 0.25. With totalCount 0 the result is NaN or infinity, not an exception.
		targetsSlider.value = (float)currentC/(float)totalCount;
    }

    public void ShowPauseUI()
    {
        resetAllControls();

        // The interstitial is shown only when the saved AddsBought value is 0.
        if (PlayerPrefs.GetInt("AddsBought", 0) == 0)
            HZInterstitialAd.show("default");


        // Freezes scaled time. Update then hides the joystick texture for as long as timeScale
        // stays 0.
        Time.timeScale = 0;
        GameObject PauseUI = Instantiate(Resources.Load("PauseUI"))as GameObject;
        PauseUI.transform.parent = this.transform;
        PauseUI.transform.localPosition = new Vector3(0, 0, 0);
        PauseUI.transform.localScale = new Vector3(1,1,1);
    }

    /// <summary>
    /// msg selects the text: 0 for time up, 1 for death, 2 for a destroyed vehicle. Any other value
    /// sets no message here.
    /// </summary>
    public void ShowGameOverUI(int msg)
    {
        heroController.SendMessage("OffMap");
        resetAllControls();
        HideOverAllControls();
        Topbar.SetActive(false);
        // The ad call is made only if an object tagged Admob exists and AddsBought is 0.
        GameObject admob=  GameObject.FindGameObjectWithTag("Admob");
        int addsBought = PlayerPrefs.GetInt("AddsBought", 0);
        if (admob != null && addsBought == 0)
        { 
        admob.SendMessage("ShowStartApp");
        }
        audio.Stop();
        GameObject GameOver = Instantiate(Resources.Load("GameOver"))as GameObject;
        GameOver.transform.parent = this.transform;
        GameOver.transform.localPosition = new Vector3(0, 0, 0);
        GameOver.transform.localScale = new Vector3(1, 1, 1);
        if (msg == 0)
        {
            GameOver.GetComponent<BaseUI>().showMessage("Times Up!!");
        }
        else if (msg == 1)
        {
            GameOver.GetComponent<BaseUI>().showMessage("You are Dead !!");
        }
        else if (msg == 2)
        {
            GameOver.GetComponent<BaseUI>().showMessage("Your vehicle destroyed !!");
        }
    }

    public void ShowLevelCompleteUI()
    {
        // OffMap is sent only while the hero is active in the hierarchy.
        if (heroController.gameObject.activeInHierarchy)
        {
            heroController.SendMessage("OffMap");
        }
        resetAllControls();
        HideOverAllControls();
        Topbar.SetActive(false);
        GameObject LevelComplete = Instantiate(Resources.Load("LevelComplete")) as GameObject;
        LevelComplete.transform.parent = this.transform;
        LevelComplete.transform.localPosition = new Vector3(0, 0, 0);
        LevelComplete.transform.localScale = new Vector3(1, 1, 1);
        audio.Stop();

    }

    public Vector3 GetScreenPointsOfAim()
    {
       // Projects the crosshair through the UI camera to get its position in screen pixels.
       return uiCamera.WorldToScreenPoint(crossAimForGun.transform.position);
    }


    public void Update()
    {
        // Runs every frame while paused. Nothing in this method shows the texture again;
        // hideDescriptionpanel or HideCarControls does that.
        if (Time.timeScale == 0)
        {
            if (heroJoyStickTexture.activeInHierarchy)
                heroJoyStickTexture.SetActive(false);

        }
        // Escape, which is the Android back button, opens the pause panel unless an object tagged
        // PauseUI already exists, so panels do not stack.
        if (Input.GetKeyDown(KeyCode.Escape))
            if (GameObject.FindGameObjectWithTag("PauseUI") == null)
            {
                ShowPauseUI();
            }
    }
}
