/*
 * Initialises Vungle in Awake and subscribes to its ad events. The handlers are empty.
 */
using UnityEngine;

public class VungleController : SingletonBehaviour<VungleController>
{
	public int amount=500;

	void Awake()
	{
		Debug.Log("Vungle Awake");
		//Listen for ad events
		VungleAndroidManager.onVungleAdEndEvent += OnVungleAdEndEvent;
		VungleAndroidManager.onVungleAdStartEvent += OnVungleAdStartEvent;
		VungleAndroidManager.onVungleViewEvent += OnVungleViewEvent;

		VungleAndroid.init(PluginsConfig.vungleAppId);
	}
	
	void Start()
	{
		Debug.Log("Vungle Start");

	}

	public void ShowAd()
	{
		Debug.Log("VUNGLE IS VIDEO AVAILEBLEBLE");
		Debug.Log(VungleAndroid.isVideoAvailable()?"TRUE":"FALSE");
		// Credits amount coins to "tg" (500 by default) when a video is available, before it
		// plays, whether or not it is watched to the end.
		if(VungleAndroid.isVideoAvailable())
		{
			Debug.Log("Showin Vungle AD");
			//Incentivize user for watching ad
			PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg", 0) + amount);
			VungleAndroid.displayAdvert();
		}
	}

	void OnVungleAdStartEvent(){}
	void OnVungleAdEndEvent(){}

	void OnVungleViewEvent(double one,double two){}
}
