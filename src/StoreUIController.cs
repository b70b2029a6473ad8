/*
 * Runs the store screen, where the player browses sticks and health items, buys them with the coin
 * balance saved under "totalPoints", and leaves for other scenes. Stick ownership lives in
 * "PurchasedStick{n}" flags and the chosen stick in "SelectedStick". Start marks stick 0 as owned.
 * Browsing wraps the index and calls showBuySelectBtn, which shows the price of an unowned stick
 * or makes an owned stick the selected one. A purchase the player cannot afford opens
 * NotEnoughCoinsUI as a child, and that popup can later call CallFromCongrats to refresh the coin
 * label.
 */
using UnityEngine;
using System.Collections;

public class StoreUIController : MonoBehaviour {

	private int currentStickIndex;
	private int currentHealthIndex;


	public GameObject buyBtn;
	public GameObject selectBtn;
	public int[] stickPrices;
	public GameObject[] sticks;
	public GameObject[] health;
	public int[] healthPrices;
	public UILabel stickPriceLbl;
	public UILabel healthPrice;
	public UILabel totalCoins;
	public AudioClip clickClip;
	public AudioClip buyClip;
	public AudioClip notEnough;
	/// <summary>
	/// The stick index wraps at this fixed count, so sticks and stickPrices need at least four
	/// entries.
	/// </summary>
	private int totalSticks = 4;
	// Use this for initialization
	void Start () {
	
		// On the first visit, stick 0 is also chosen as the selected stick.
		if (!PlayerPrefs.HasKey("PurchasedStick0")) {
			PlayerPrefs.SetInt("PurchasedStick0",1);
			PlayerPrefs.SetInt("SelectedStick",0);
				}
		PlayerPrefs.SetInt("PurchasedStick0",1);
		totalCoins.text = PlayerPrefs.GetInt("totalPoints", 0) + "";
		// The saved selection must be read before showBuySelectBtn, because that method works on
		// currentStickIndex.
		setStickAccordingToIndex();
		showBuySelectBtn();

		if (Constants.isMusicOn()) {
			audio.Play ();
		}

		// An interstitial is requested every time the store opens, unless ads were bought.
		if (PlayerPrefs.GetInt("AddsBought",0) == 0) {
			HZInterstitialAd.show();
		}

		DisableAllSticks();
		// After all sticks are hidden, only the current one is shown.
		sticks[currentStickIndex].SetActive(true);

		GoogleAnalyticsV3 googleObject = GameObject.FindObjectOfType<GoogleAnalyticsV3>();
		if (googleObject != null) {
			googleObject.StartSession();
			googleObject.LogScreen ("Store Scene");
		}
	}
	public void CallFromCongrats() {
		totalCoins.text = PlayerPrefs.GetInt("totalPoints", 0) + "";
	}
	private void setStickAccordingToIndex() {
		currentStickIndex = PlayerPrefs.GetInt("SelectedStick",0);
	}
	public void RightStickPressed(){
		// Example: from index 3 the index wraps to 0.
		currentStickIndex++;
		if(currentStickIndex>=totalSticks){
				currentStickIndex=0;
		}
		showBuySelectBtn();

		if (Constants.isSoundOn()) {
			audio.PlayOneShot(clickClip, 1f);
		}
		
		DisableAllSticks();
		sticks[currentStickIndex].SetActive(true);
	}
	
	public void LeftStickPressed(){
		// Example: from index 0 the index wraps to 3.
		currentStickIndex--;
		if(currentStickIndex<0){
			currentStickIndex=totalSticks-1;
		}
		showBuySelectBtn();

		if (Constants.isSoundOn()) {
		audio.PlayOneShot(clickClip, 1f);
	}
		
		DisableAllSticks();
		sticks[currentStickIndex].SetActive(true);


	}
	private void changeStick(){



	}

	public void DisableAllSticks(){
		for(int i=0;i<sticks.Length;i++){
			sticks[i].SetActive(false);
		}
	}

	private void showBuySelectBtn(){
		// An unsaved flag reads as 0, so any stick other than stick 0 counts as unowned until it
		// is bought.
		if (PlayerPrefs.GetInt("PurchasedStick"+currentStickIndex,0) == 0) {
						buyBtn.SetActive(true);
			stickPriceLbl.transform.parent.gameObject.SetActive(true);
			stickPriceLbl.text = stickPrices[currentStickIndex]+"";

				} else {
						// Browsing onto an owned stick saves it as the selection at once; there is
						// no separate select step.
						if (PlayerPrefs.GetInt("SelectedStick",0) == currentStickIndex) {
						} else {
				PlayerPrefs.SetInt("SelectedStick",currentStickIndex);
						}

						buyBtn.SetActive(false);
			stickPriceLbl.transform.parent.gameObject.SetActive(false);
			
				}
	}
	public void selectBtnPressed(){
	}

	public		void StickBuyPressed(){
		int totalPoints = PlayerPrefs.GetInt("totalPoints", 0);
		// A price equal to the balance is allowed. For example, 100 coins buy a 100-coin stick and
		// leave 0.
		if (totalPoints >= stickPrices[currentStickIndex]) {
			PlayerPrefs.SetInt("PurchasedStick"+currentStickIndex,1);
			if (Constants.isSoundOn()) {		
			audio.PlayOneShot(buyClip, 1f);
			}
			// A newly bought stick becomes the selected stick.
			PlayerPrefs.SetInt("SelectedStick",currentStickIndex);

			totalCoins.text = PlayerPrefs.GetInt("totalPoints", 0) + "";

			totalPoints -= stickPrices[currentStickIndex];
			PlayerPrefs.SetInt("totalPoints", totalPoints);


			totalCoins.text = totalPoints + "";

			// The purchase flag is already set at this point, so this call hides the buy button
			// and the price.
			showBuySelectBtn();
			UnlockNewStickPopUp();
				} else {
					if (Constants.isSoundOn()) {
						audio.PlayOneShot(notEnough, 1f);
					}
					// The popup is made a child of the store and placed at its centre at unit
					// scale.
					GameObject notEnoughCoins = Instantiate(Resources.Load("NotEnoughCoinsUI")) as GameObject;
					notEnoughCoins.transform.parent = transform;
					notEnoughCoins.transform.localPosition = new Vector3(0,0,0);
					notEnoughCoins.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				}

	}




	public void DisableAllHealths(){
		for(int i=0;i<health.Length;i++){
			health[i].SetActive(false);
		}
	}
	
	public void RightHealthPressed(){
		currentHealthIndex++;
		// Health items wrap on health.Length, so healthPrices needs at least as many entries.
		if(currentHealthIndex>=health.Length){
			currentHealthIndex=0;
		}
		if (Constants.isSoundOn()) {
			audio.PlayOneShot(clickClip, 1f);
	}
		
		DisableAllHealths();
		health[currentHealthIndex].SetActive(true);
		// The health price label changes only when the player browses.
		healthPrice.text = healthPrices[currentHealthIndex]+"";
	}
	
	public void LeftHealthPressed(){
		currentHealthIndex--;
		if(currentHealthIndex<0){
			currentHealthIndex=health.Length-1;
		}
		if (Constants.isSoundOn()) {
			audio.PlayOneShot(clickClip, 1f);
		}
		
		DisableAllHealths();
		health[currentHealthIndex].SetActive(true);
		healthPrice.text = healthPrices[currentHealthIndex]+"";
		
		
	}

	public		void HealthBuyPressed(){
		int totalPoints = PlayerPrefs.GetInt("totalPoints", 0);
		// Health purchases set no ownership flag; each purchase adds to a saved count.
		if (totalPoints >= healthPrices[currentHealthIndex]) {






				if (Constants.isSoundOn()) {		
						audio.PlayOneShot (buyClip, 1f);
				}

					
		totalPoints -= healthPrices[currentHealthIndex];
			PlayerPrefs.SetInt("totalPoints", totalPoints);

				
				totalCoins.text = totalPoints + "";


				
				// The count defaults to 1, so the first purchase stores 2.
				int totalHealth = PlayerPrefs.GetInt("HealthCounts",1);
				totalHealth++;
		PlayerPrefs.SetInt("HealthCounts",totalHealth);
			
		} else {
			if (Constants.isSoundOn()) {
				audio.PlayOneShot(notEnough, 1f);
			}
			GameObject notEnoughCoins = Instantiate(Resources.Load("NotEnoughCoinsUI")) as GameObject;
			notEnoughCoins.transform.parent = transform;
			notEnoughCoins.transform.localPosition = new Vector3(0,0,0);
			notEnoughCoins.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		}
		
	}




	public void BackPressed(){
			StartCoroutine(waitForSound(0));
		}

	public void NextPressed(){
		StartCoroutine(waitForSound(1));
	}

	/// <summary>
	/// The 0.15 s wait lets the click sound start before the scene changes. An id of 0 loads
	/// MainMenu, 1 loads LevelSelection, and any other id loads nothing.
	/// </summary>
	private IEnumerator waitForSound(int id) {
		if (Constants.isSoundOn()) {
			audio.PlayOneShot(clickClip, 1f);
		}
		yield return new WaitForSeconds(0.15f);
		switch (id) {
		case 0:
			Application.LoadLevel("MainMenu");
		break;
		case 1:
			Application.LoadLevel("LevelSelection");
		break;
		}
	}

	public void UnlockNewStickPopUp() {
	}

	// Update is called once per frame
	void Update () {
		// Escape is ignored while an object tagged NotEnoughCoins exists, because that popup
		// closes itself on Escape.
		if (Input.GetKeyDown(KeyCode.Escape) && GameObject.FindGameObjectWithTag("NotEnoughCoins") == null )
		{
			BackPressed();
		}
	}
}
