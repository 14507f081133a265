// Stand-in for the PlayHaven plug-in: shows nothing. A content request is numbered and reported
// displayed at once. Each call writes one log line of what it was asked.
using System;
using UnityEngine;

namespace PlayHaven {
	public class Error { }
}

public class PlayHavenManager {
	static PlayHavenManager instance = new PlayHavenManager();
	int requests;

	public static PlayHavenManager Instance { get { return instance; } }

	public event Action<int> OnDidDisplayContent;
	public event Action<int, PlayHaven.Error> OnErrorContentRequest;
	public event Action<int, PlayHaven.Error> OnErrorOpenRequest;

	public int ContentRequest(string placement){
		Debug.Log("PlayHavenManager.ContentRequest " + placement);
		requests++;
		if (OnDidDisplayContent != null) OnDidDisplayContent(requests);
		return requests;
	}
}
