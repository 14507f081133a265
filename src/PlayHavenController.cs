/*
 * Requests PlayHaven content for the "more_games" placement at start and again each time scene 0
 * loads. It skips the request when the "ra" flag is 1. The content callbacks only log.
 */
using UnityEngine;

public class PlayHavenController : SingletonBehaviour<PlayHavenController>
{
	string placement = "more_games";

	public void Start()
	{
		PlayHavenManager.Instance.OnDidDisplayContent += DidDisplayed;
		PlayHavenManager.Instance.OnErrorContentRequest += ContentError;
		PlayHavenManager.Instance.OnErrorOpenRequest += RequestError;
		ShowAd();
	}

	public void ShowAd()
	{
		if (PlayerPrefs.GetInt("ra", 0) == 1)
			return;
		
		Debug.Log("showing ad");
		PlayHavenManager.Instance.ContentRequest(placement);
		
	}

	public void OnLevelWasLoaded(int level)
	{
		// Unity calls this after a scene loads. Only a return to scene 0 shows another ad.
		if (level == 0)
			ShowAd();
	}

	void DidDisplayed(int request)
	{
		Debug.Log("Playhaven did displayed content");
	}

	void ContentError(int request, PlayHaven.Error error)
	{
		Debug.Log("playhaven content error => " + error);
	}

	void RequestError(int request, PlayHaven.Error error)
	{
		Debug.Log("Playhaven request error => " + error);
	}
}
