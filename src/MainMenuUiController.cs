/*
 * Runs the main menu. On start it applies the saved ad purchase, plays the entrance tweens in
 * sequence, schedules the ad banner, counts launches in a wrapping invites counter, starts the ad
 * network and logs the screen. Buttons route through waitforSound, which plays the click, waits
 * 0.2 s, and then loads a scene, opens a store page or builds a Resources prefab under this
 * object. Escape closes open overlays found by tag, or opens the quit overlay when none is shown.
 * The AddsBought pref, set to 1 by PurchaseSuccesCb, suppresses banners and interstitials and
 * removes adssObj.
 */
using UnityEngine;
using System.Collections;


public class MainMenuUiController : MonoBehaviour
{

	/// <summary>
	/// Destroyed once AddsBought is 1, either at start or when the purchase arrives.
	/// </summary>
	public GameObject adssObj ;
	public AudioClip clickClip;

	public TweenPosition[] anims;
	public TweenPosition socialTab;
	public TweenAlpha HotGames;
	public TweenScale title;
	
	/// <summary>
	/// Only purchase id 0 sets AddsBought. It is persisted, so later scenes and launches skip ads
	/// too.
	/// </summary>
	void PurchaseSuccesCb(int id){
		
		if(id == 0)
		{
			PlayerPrefs.SetInt("AddsBought",1);
	
			if(adssObj!=null){
	
				Destroy(adssObj);
			}
		}
	}
	
	/// <summary>
	/// Staggers the entrance: a 0.2 s pause, then each anims entry 0.07 s apart, then the social
	/// tab, hot games and title 0.1 s apart. With 4 anims, the title starts at 0.2+0.28+0.2 = 0.68
	/// s.
	/// </summary>
	public  IEnumerator PlayForwardAnims(){
	   
		yield return new WaitForSeconds(0.2f);
		
		for (int i=0; i < anims.Length ; i ++ ) {
			yield return new WaitForSeconds(0.07f);
			
			// The tween is enabled first, since a disabled component gets no updates.
			anims[i].enabled = true;
			anims[i].Play(true) ;
			
			
		}
		
		socialTab.enabled = true;
		socialTab.PlayForward();

		yield return new WaitForSeconds(0.1f);

		
		HotGames.enabled = true;
		HotGames.PlayForward();
		
		yield return new WaitForSeconds(0.1f);

		title.enabled = true;
		title.PlayForward();
		
	}
	
	/// <summary>
	/// Mirrors the entrance: title, hot games, social tab, then anims from last to first, 0.05 s
	/// apart.
	/// </summary>
	public  IEnumerator PlayBackAnims(){
		
				title.enabled = true;
		title.PlayReverse();
		
		
		yield return new WaitForSeconds(0.05f);

		
		HotGames.enabled = true;
		HotGames.PlayReverse();

		yield return new WaitForSeconds(0.04f);
		
		socialTab.enabled = true;
		socialTab.PlayReverse();
		
		for (int i= anims.Length-1; i >=0  ; i -- ) {
			yield return new WaitForSeconds(0.05f);
			
			anims[i].enabled = true;
			anims[i].Play(false) ;
		}
		
		
		
	}

	void checkInviteBtnToShow(){
		if (PlayerPrefs.GetInt("invites", 0) == 2) {
			}
	}
	
	void Start()
	{
		if(Constants.isMusicOn())
			audio.Play();
		SetInitialPrefs();
		
		StartCoroutine(PlayForwardAnims());
		// showBanner rechecks AddsBought when it fires, so a purchase within these 3.3 s
		// suppresses the banner.
		Invoke ("showBanner" , 3.3f);
		checkInviteBtnToShow ();
		int invites = PlayerPrefs.GetInt ("invites", 0);
		invites += 1; 
		// Stored values stay in 0..10. A stored 10 becomes 11 here and resets to 0.
		if (invites > 10) invites = 0;
		PlayerPrefs.SetInt ("invites", invites);

		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		HZIncentivizedAd.fetch("default");

		GoogleAnalyticsV3 googleAnalytics = FindObjectOfType<GoogleAnalyticsV3>();

		if (googleAnalytics != null) {
			googleAnalytics.StartSession();

			googleAnalytics.LogScreen("MainMenu") ;
		}	
	}
	
	void SetInitialPrefs(){   
		
		int AddsBought = PlayerPrefs.GetInt("AddsBought",0);
		
			if(AddsBought == 1)
			{
				Destroy(adssObj);
			}
		
	}
	
	void showBanner(){
		GameObject admob = GameObject.FindGameObjectWithTag ("Admob");
		int AddsBought = PlayerPrefs.GetInt("AddsBought",0);

		if (admob != null && AddsBought == 0) {
			admob.SendMessage("ShowBanner");
			
		}
						
	}

	/// <summary>
	/// The reverse tweens and the click sequence run in parallel. Id 0 adds 0.31 s, so the store
	/// scene loads about 0.51 s after the press.
	/// </summary>
	public void Play(){
		StartCoroutine(PlayBackAnims());
		StartCoroutine(waitforSound(0));
	}
	
	public void PlayFaderCompleteCB(){
		Application.LoadLevel("MissionSelection");
	}
	
	public void ratePressed()
	{
		StartCoroutine(waitforSound(2));
		
	}
	
	public void settingPressed()
	{
		
		StartCoroutine(waitforSound(1));
	}
	
	public void moreGamesPressed()
	{
		StartCoroutine(waitforSound(3));
	}
	
	public void InfosPressed()
	{
		StartCoroutine(waitforSound(4));
	}
	
	/// <summary>
	/// The interstitial is skipped after an ad purchase. The QuitUI prefab is parented here with
	/// zero local position and unit scale, so it sits over the menu.
	/// </summary>
	public void CrossPressed(){
		
		if(Constants.isSoundOn())
			audio.PlayOneShot(clickClip,1.0f);
		
		GameObject admob = GameObject.FindGameObjectWithTag ("Admob");
		
	if(admob != null && PlayerPrefs.GetInt("AddsBought",0) == 0){
			admob.SendMessage("ShowInterstitial");
		
		}
		GameObject createdQuit = (GameObject)Instantiate(Resources.Load("QuitUI"));

		
		createdQuit.transform.parent = transform;

		
		createdQuit.transform.localPosition = new Vector3(0,0,0);
		createdQuit.transform.localScale = new Vector3(1,1,1);
		
	}
	
	public void Game1Pressed(){

		
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.zennetor.crime.city.worldtankswar");
	}
	
	public void Game2Pressed(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.zennetor.policechase.shootwar");
	}
	
	public void Game3Pressed(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.zennetor.gunship.helicopter.airbattlefree");
		
	}
	
	
	IEnumerator waitforSound(int id){
		if(Constants.isSoundOn())
		audio.PlayOneShot(clickClip,1.0f);
		yield return new WaitForSeconds(0.2f);
		// Id 0 loads the store scene, 1 opens Settings, 2 the rate page, 3 the more-games page and
		// 4 the Info overlay.
		switch (id){
		case 0:
				yield return new WaitForSeconds(0.31f);
			Application.LoadLevel("StoreScene");
			
			break;
			
		case 1:
				GameObject settings = (GameObject)Instantiate(Resources.Load("Settings"));
				settings.transform.parent = transform;
				settings.transform.localPosition = new Vector3(0,0,0);
				settings.transform.localScale = new Vector3(1,1,1);
			break;
			
		case 2:
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.zennetor.office.attack.angry.worker");
			break;
			
		case 3:
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Zennetor+Technology+Group");
			break;
			
		case 4:
				GameObject info = (GameObject)Instantiate(Resources.Load("Info"));
				info.transform.parent = transform;
				info.transform.localPosition = new Vector3(0,0,0);
				info.transform.localScale = new Vector3(1,1,1);
			break;
		}
	}
	
	/// <summary>
	/// If Info exists, an Escape press destroys it and ends the frame. Otherwise QuitUI is
	/// destroyed, but Destroy takes effect after the frame, so the later check still finds QuitUI
	/// and the quit overlay is not reopened by the same press. With no QuitUI and no Settings the
	/// quit overlay opens, and an open Settings is closed.
	/// </summary>
	void Update(){
		//handle Android Back Button
				if (Input.GetKeyDown(KeyCode.Escape) && GameObject.FindGameObjectWithTag("Info") != null )
				{
						
					Destroy(GameObject.FindGameObjectWithTag("Info"));
					return;
				}
				else if (Input.GetKeyDown(KeyCode.Escape) && GameObject.FindGameObjectWithTag("QuitUI") != null )
				{
						
					Destroy(GameObject.FindGameObjectWithTag("QuitUI"));
				}
				if (Input.GetKeyDown(KeyCode.Escape) && GameObject.FindGameObjectWithTag("QuitUI") == null && GameObject.FindGameObjectWithTag("Settings") == null)
				{
					    
					CrossPressed();
				}
				else if (Input.GetKeyDown(KeyCode.Escape) && GameObject.FindGameObjectWithTag("Settings") != null )
				{
						
					Destroy(GameObject.FindGameObjectWithTag("Settings"));
				}
	}
	
		
	
}
