// Stand-in for the AdMob plug-in: shows nothing. A requested interstitial arrives at once and is
// ready until it is displayed. Each call writes one log line of what it was asked.
using System;
using UnityEngine;

public enum AdMobAndroidAd { smartBanner, phone320x50, tablet300x250 }

public enum AdMobAdPlacement { BottomCenter, TopCenter }

public static class AdMobAndroidManager {
	public static Action interstitialReceivedAdEvent;
}

public static class AdMobAndroid {
	static bool interstitialReady;

	public static void init(string publisherId){ Debug.Log("AdMobAndroid.init " + publisherId); }

	public static void setTestDevices(string[] testDevices){ Debug.Log("AdMobAndroid.setTestDevices " + string.Join(",", testDevices)); }

	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement){
		Debug.Log("AdMobAndroid.createBanner " + adUnitId + " " + type + " " + placement);
	}

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement){ Debug.Log("AdMobAndroid.createBanner " + type + " " + placement); }

	public static void destroyBanner(){ Debug.Log("AdMobAndroid.destroyBanner"); }

	public static void refreshAd(){ Debug.Log("AdMobAndroid.refreshAd"); }

	public static void hideBanner(bool shouldHide){ Debug.Log("AdMobAndroid.hideBanner " + shouldHide); }

	public static void requestInterstital(string interstitialUnitId){
		Debug.Log("AdMobAndroid.requestInterstital " + interstitialUnitId);
		interstitialReady = true;
		// The received event fires inside requestInterstital, so a handler runs before the request
		// call returns; the real plug-in loads the ad over the network and reports it later.
		if (AdMobAndroidManager.interstitialReceivedAdEvent != null) AdMobAndroidManager.interstitialReceivedAdEvent();
	}

	public static bool isInterstitalReady(){
		Debug.Log("AdMobAndroid.isInterstitalReady " + interstitialReady);
		return interstitialReady;
	}

	public static void displayInterstital(){
		Debug.Log("AdMobAndroid.displayInterstital " + interstitialReady);
		interstitialReady = false;
	}
}
