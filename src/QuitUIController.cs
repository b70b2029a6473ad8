/*
 * Backs the quit overlay that the main menu builds. Yes quits the app, No plays the click and
 * removes the overlay, and the other buttons open store pages.
 */
using UnityEngine;

public class QuitUIController : MonoBehaviour {

	
	
	public AudioClip clickClip;
	
	void Start () {
	}
	
	public void YesPressed(){
		Application.Quit();
	}
	
	public void NoPressed(){
		if(Constants.isSoundOn())
			audio.PlayOneShot(clickClip,1.0f);

		
		// The 0.13 s delay lets the click start before the overlay goes. The unload call below
		// runs at once, while the overlay still exists.
		Destroy(this.gameObject,0.13f);
		Resources.UnloadUnusedAssets();
	}
	
	
	public void MoreGamesPressed(){

		Application.OpenURL("https://play.google.com/store/apps/developer?id=Zennetor+Technology+Group");
	}
	
	public void RateUsPressed(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.zennetor.office.attack.angry.worker");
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
}
