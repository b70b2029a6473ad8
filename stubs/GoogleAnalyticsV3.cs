// Stand-in for the Google Analytics plug-in: each call logs a line.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void StartSession() { Debug.Log("Analytics session started"); }
	public void LogScreen(string name) { Debug.Log("Analytics screen: " + name); }
}
