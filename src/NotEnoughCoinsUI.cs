/*
 * Shows a popup for when the player cannot afford a store item, offering a rewarded video that
 * adds 50 coins. Start disables the video button when no "default" ad is available or three videos
 * have been counted. watchVideo shows the ad and registers a listener. On
 * "incentivized_result_complete" the listener raises the watch counter, adds the coins in
 * PlayerPrefs, opens the congrats screen and destroys this popup. Back or Escape simply destroys
 * the popup.
 */
using UnityEngine;

public class NotEnoughCoinsUI : MonoBehaviour {

	public AudioClip clickClip;

	[SerializeField]
	public UISprite video;
	[SerializeField]
	public UITexture videoStroke;

	// Use this for initialization
	void Start () {

		// The watch limit reads a counter in GameController, so after the third completed video
		// the button starts greyed out the next time this popup opens.
		if (HZIncentivizedAd.isAvailable("default") == false ||  Singleton<GameController>.Instance.videoWatchedTimes >= 3) {
						video.color = Color.grey;
					// The click collider sits on the sprite's parent, so turning it off stops the
					// greyed button from taking input.
					video.gameObject.transform.parent.gameObject.collider.enabled = false;
						videoStroke.color = Color.black;
				} else {

				}
	
	}

	public void WatchVideo() {

			watchVideo();
		}

	public void BackPressed() {
			Destroy (gameObject);
		}

	private void ShowCongratsUI() {
		// The store label is refreshed here because the reward has already been written to
		// "totalPoints" when this runs.
		StoreUIController storeController = GameObject.FindObjectOfType<StoreUIController>();
		if (storeController != null) {
			storeController.CallFromCongrats();
		}


		GameObject congratulationsGO = Instantiate(Resources.Load("CongratsUI")) as GameObject;
		// The congrats screen is attached to this popup's parent, not to the popup, because the
		// popup is destroyed right after.
		congratulationsGO.transform.parent = transform.parent;
		congratulationsGO.transform.localPosition = new Vector3(0,0,0);
		congratulationsGO.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

		
	}
	public void watchVideo() {
		if (HZIncentivizedAd.isAvailable("default"))
		{
			HZIncentivizedAd.show("default");


			//Google analytics
			GameObject googleObject = GameObject.FindGameObjectWithTag("GoogleAnalytics");
			if (googleObject != null) {
				googleObject.GetComponent<GoogleAnalyticsV3>().LogScreen ("Watching Video");
				
			}

			// Only the completion state changes game data; the other states log or do nothing.
			HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag) {
				if(adState.Equals("show")) {
					//ad showing  
					Debug.Log("HeyzapAds show");

		
				}
				if(adState.Equals("hide")) {
					Debug.Log(" HeyzapAds hide");
				}
				if(adState.Equals("click")) {
				}
				if(adState.Equals("failed")) {
					//ad failed to show. look in adTag for reason.
				}
				if(adState.Equals("available")) {
					//ad available to be shown
				}
				if(adState.Equals("fetched_failed")) {
					//no ad available to be shown
					Debug.Log("HeyzapAds fetched_failed");
				}
				if(adState.Equals("incentivized_result_complete")) {


					Debug.Log ("HeyzapAds incentivized_result_complete");
					Singleton<GameController>.Instance.videoWatchedTimes++;

					// Example: a balance of 120 becomes 170.
					int credits = PlayerPrefs.GetInt("totalPoints", 0);
					credits += 50;
					PlayerPrefs.SetInt("totalPoints", credits);

					ShowCongratsUI();
					Destroy(gameObject);
				}
				if(adState.Equals("incentivized_result_incomplete")) {

				}
			};
			HZIncentivizedAd.setDisplayListener(listener);

	}
		// A new ad is requested whether or not one was shown.
		HZIncentivizedAd.fetch();
	}
		
	// Update is called once per frame
	void Update () {
		// The store's own Escape handling is skipped while an object tagged NotEnoughCoins exists,
		// so Escape only closes this popup.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			BackPressed();
		}
	}
}
