// Stand-in for the Heyzap ads SDK (an ad service): ads are "fetched" and "shown" at once, with no network.
using System.Collections.Generic;
using UnityEngine;

public class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	public static void start(string publisherId, int flags) { Debug.Log("Heyzap started"); }
}

public class HZIncentivizedAd
{
	public delegate void AdDisplayListener(string adState, string adTag);

	static readonly HashSet<string> ready = new HashSet<string>();
	static AdDisplayListener listener;

	static HZIncentivizedAd()
	{
		Engine.Resetting += () => { ready.Clear(); listener = null; };
	}

	public static void fetch(string tag = "default")
	{
		ready.Add(tag);
		Debug.Log("Heyzap rewarded ad fetched: " + tag);
	}
	public static bool isAvailable(string tag) { return ready.Contains(tag); }
	public static void setDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

	// Reports from the next frame on, so a listener set just after show hears it all.
	public static void show(string tag)
	{
		bool shown = ready.Remove(tag);
		Debug.Log(shown ? "Heyzap rewarded ad shown: " + tag : "Heyzap rewarded ad not ready: " + tag);
		Engine.Later(() => {
			foreach (string state in shown ? new[] { "show", "incentivized_result_complete", "hide" } : new[] { "failed" })
				if (listener != null) listener(state, tag);
		});
	}
}

public class HZInterstitialAd
{
	public static void show(string tag = "default") { Debug.Log("Heyzap interstitial shown: " + tag); }
}
