/*
 * Holds the selected mission and level and the scene controller; unlocked mission and level counts
 * come from PlayerPrefs, defaulting to 1.
 */
using UnityEngine;

public class GameController
{
	// Missions and levels count from 1.
	public int SelectedMission = 1;
	public int SelectedLevel = 1;
	public int videoWatchedTimes;
	public bool canTakeEffect;
	public GameSceneController gameSceneController;

	public int getUnlockedMissions(){
		return PlayerPrefs.GetInt("UnlockedMissions", 1);
	}

	public int getUnlockedLevels(){
		return PlayerPrefs.GetInt("UnlockedLevels", 1);
	}
}
