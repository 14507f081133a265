// Stand-in for the Vungle video plug-in: plays nothing. A video is available once init has been
// called; displaying one fires its start, view and end events. Each call writes one log line.
using System;
using UnityEngine;

public static class VungleAndroidManager {
	public static Action onVungleAdStartEvent;
	public static Action onVungleAdEndEvent;
	public static Action<double, double> onVungleViewEvent;

	internal static void Played(){
		if (onVungleAdStartEvent != null) onVungleAdStartEvent();
		if (onVungleViewEvent != null) onVungleViewEvent(1, 1);
		if (onVungleAdEndEvent != null) onVungleAdEndEvent();
	}
}

public static class VungleAndroid {
	static bool started;

	public static void init(string appId){
		Debug.Log("VungleAndroid.init " + appId);
		started = true;
	}

	public static bool isVideoAvailable(){
		Debug.Log("VungleAndroid.isVideoAvailable " + started);
		return started;
	}

	public static void displayAdvert(){
		Debug.Log("VungleAndroid.displayAdvert");
		VungleAndroidManager.Played();
	}
}
