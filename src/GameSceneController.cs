/*
 * Runs the level clock and hero health of the game scene through the UIController found in Start.
 * Awake puts this controller in the GameController singleton; the clock ticks only after
 * startGame, alarms from 10 seconds left, and at zero stops and shows game over.
 */
using System;
using UnityEngine;

public class GameSceneController : MonoBehaviour {

	public float levelTime = 90;
	public float healthPerPack = 25;
	public float heroHealth = 100;

	UIController uiController;
	float timeLeft;
	bool clockRunning;

	void Awake(){
		Singleton<GameController>.Instance.gameSceneController = this;
	}

	void Start(){
		uiController = FindObjectOfType<UIController>();
		uiController.HideLoading();
	}

	public void startGame(){
		timeLeft = levelTime;
		clockRunning = true;
	}

	void Update(){
		if (!clockRunning)
			return;
		timeLeft = Math.Max(timeLeft - Time.deltaTime, 0);
		// Rounded up, 61.3 seconds left shows as 62, that is "1:02".
		int seconds = (int)Math.Ceiling(timeLeft);
		uiController.setTime(seconds / 60 + ":" + (seconds % 60).ToString("00"));
		if (timeLeft <= 10)
			uiController.setAlarmingTime();
		if (timeLeft == 0) {
			clockRunning = false;
			uiController.ShowGameOverUI(0);
		}
	}

	// The hero's health never goes above 100.
	public void healthCollectedIncrement(){
		heroHealth = Math.Min(heroHealth + healthPerPack, 100);
		uiController.setHealth(heroHealth);
	}
}
