// Stand-in for the AdMob plug-in on the object tagged "Admob": each message it takes logs a line.
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
	void ShowBanner() { Debug.Log("AdMob banner shown"); }
	void HideBanner() { Debug.Log("AdMob banner hidden"); }
	void ShowInterstitial() { Debug.Log("AdMob interstitial shown"); }
	void ShowStartApp() { Debug.Log("AdMob StartApp ad shown"); }
}
