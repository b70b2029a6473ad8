/*
 * Drives the level-selection screen. On start it decides how many levels are open, plays music if
 * it is enabled, marks each stage object as locked, open or completed, and logs the screen to
 * analytics. A level click stores the chosen level in the shared GameController singleton and
 * hands off to startClicked. startClicked shows the loading panel at once, and waitforSound plays
 * the click and loads the next scene about 0.2 s later. Escape takes the same delayed path to the
 * store scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelUIController : MonoBehaviour
{
	public GameObject[] stagesArray;
	public AudioClip clickClip;
	public GameObject loadingPanel;

	public DescriptionUiController descContr;
	
	/// <summary>
	/// Count of playable stages. Indices below it are open, and indices below it minus one also
	/// show a completion check.
	/// </summary>
	private int unlockedLevels = 1;

	void Start()
	{
		// A selected mission below the unlocked mission count gets 100, which opens every stage in
		// arrays of up to 100 entries. Otherwise the saved level progress decides.
		if(Singleton<GameController>.Instance.SelectedMission<Singleton<GameController>.Instance.getUnlockedMissions())
		{
			unlockedLevels = 100;
		}else{
				unlockedLevels = Singleton<GameController>.Instance.getUnlockedLevels();
		}
		if(Constants.isMusicOn())
			audio.Play();
		StartCoroutine(InstantiateStages());

		GoogleAnalyticsV3 googleAnalytics = FindObjectOfType<GoogleAnalyticsV3>();

		if (googleAnalytics != null) {
			googleAnalytics.StartSession();
						
			//Manual screen view tracking...
			googleAnalytics.LogScreen("LevelSelection") ;
		}	

	}

	void Update(){
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			BackClicked();
		}
	}

	IEnumerator InstantiateStages(){
		
		Debug.Log("unlocked stages " + unlockedLevels);
		for (int i = 0; i < stagesArray.Length; i++) {
			// With unlockedLevels 3, stages 0 and 1 are open with the check, stage 2 is open
			// without it, and stage 3 onward shows the lock.
			if(i<unlockedLevels)
			{
				stagesArray[i].collider.enabled = true;
				stagesArray[i].GetComponent<LevelClick>().hideLock();
				
				if(i<unlockedLevels-1){
				stagesArray[i].GetComponent<LevelClick>().showCompleteCheck();
				}
			}else{
				stagesArray[i].GetComponent<LevelClick>().showLock();
			}
		}
		
		yield return new WaitForSeconds(0.2f);
		
	}
	
	public void showLevelDescriptions(int stageId){
		descContr.gameObject.SetActive(true);
		descContr.setDescription("Good One!" , "Chaa chu gya hy uk");
	}
	
	public void LevelClicked(int lvlNumb){
		Debug.Log(lvlNumb);
		Debug.Log("unlockedStages " + unlockedLevels);

		// Only levels above the count are ignored, so lvlNumb 3 with unlockedLevels 3 still
		// starts.
		if(lvlNumb > unlockedLevels)
		{
			return;
		}
		
		Singleton<GameController>.Instance.SelectedLevel = lvlNumb;
		startClicked();
	}
	
	public void startClicked(){
		GameObject admob = GameObject.FindGameObjectWithTag ("Admob");

		if (admob != null) {
			admob.SendMessage("HideBanner");
			if (PlayerPrefs.GetInt("AddsBought",0) == 0)
				admob.SendMessage("ShowInterstitial");
		}

		// The coroutine yields before loading, so the loading panel below appears first and stays
		// up until the scene changes.
		StartCoroutine(waitforSound(2));
		
		loadingPanel.SetActive(true);
	}
	
	IEnumerator waitforSound(int id){
		
	
		if(Constants.isSoundOn())
		audio.PlayOneShot(clickClip);
		
		yield return new WaitForSeconds(0.2f);
		// Id 1 loads the store, 2 the gameplay scene and 3 the main menu. Any other id only plays
		// the click.
		switch (id){
			case 1:
				
				Application.LoadLevel("StoreScene");
				Resources.UnloadUnusedAssets();
				break;
			case 2:
				Application.LoadLevel("OfficeRevengeScene");
				Resources.UnloadUnusedAssets();
				break;
			case 3:
				Application.LoadLevel("MainMenu");
				Resources.UnloadUnusedAssets();
				break;

		}
		
		
	}
	
	public void BackClicked()
	{
		StartCoroutine(waitforSound(1));
	}
	
	
}
