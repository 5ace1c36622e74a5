// Stand-in for the MoPub ad service: the unit ids and the calls the scripts make. Each call prints
// what it would show; no ad is ever shown for real.
using UnityEngine;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds
{
	public static string _bannerAdUnitId = "banner-unit";
	public static string _interstitialOnExit = "exit-interstitial";
	public static string _interstitialOnGpEndId = "game-end-interstitial";
	public static string _interstitialOnSelectionId = "selection-interstitial";

	public static void initBanner(string adUnitId, MoPubAdPosition position)
	{
		Debug.Log("ads: banner " + adUnitId + " set up at " + position);
	}

	public static void loadAd(string adUnitId)
	{
		Debug.Log("ads: loads " + adUnitId);
	}

	public static void showAd(string adUnitId)
	{
		Debug.Log("ads: shows " + adUnitId);
	}

	public static void showBanner()
	{
		Debug.Log("ads: shows the banner");
	}

	public static void hideBanner()
	{
		Debug.Log("ads: hides the banner");
	}
}
