// Stand-ins for the ad networks (interstitials, rewarded videos). No ad is ever loaded or shown and no
// reward is credited: each call is logged.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder { public AdRequest Build() { return new AdRequest(); } }
	}
	public class InterstitialAd
	{
		readonly string unitId;
		public InterstitialAd(string adUnitId) { unitId = adUnitId; }
		public void LoadAd(AdRequest request) { Debug.Log("Interstitial " + unitId + ": load requested, no ad loaded"); }
		/// <summary>
		/// Always false in this stub, unlike the Google Mobile Ads SDK, where it turns true once an
		/// ad loads.
		/// </summary>
		public bool IsLoaded() { return false; }
		public void Show() { Debug.Log("Interstitial " + unitId + ": no ad to show"); }
	}
}

namespace ChartboostSDK
{
	public enum CBLocation { Default }
	public static class Chartboost
	{
		public static bool hasInterstitial(CBLocation location) { return false; }
	}
}

public static class AppLovin
{
	public static void SetSdkKey(string key) { }
	public static void InitializeSdk() { }
	public static void PreloadInterstitial() { Debug.Log("AppLovin: preload requested, no ad loaded"); }
	public static bool HasPreloadedInterstitial() { return false; }
	public static void ShowInterstitial() { Debug.Log("AppLovin: no ad to show"); }
}

public static class UnityAdsHelper
{
	public static string zoneID;
	public static void ShowAd(string zone, bool pauseGameDuringAd)
	{
		Debug.Log("Video ad " + zone + ": no ad ready, nothing shown");
	}
}
