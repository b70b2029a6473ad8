/*
 * Shows or hides a level's lock object and shows its completion tick object.
 */
using UnityEngine;

public class LevelClick : MonoBehaviour {

	public GameObject lockSprite;
	public GameObject completeCheck;

	public void showLock(){
		lockSprite.SetActive(true);
	}

	public void hideLock(){
		lockSprite.SetActive(false);
	}

	public void showCompleteCheck(){
		completeCheck.SetActive(true);
	}
}
