// Stand-in for the UI widget plug-in: a label's text, a button sound's volume, and a button that
// sends its click to a method, as a scene wires it. It draws and plays nothing.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UIPlaySound : MonoBehaviour {
	public float volume = 1;
}

public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick(){
		target.SendMessage(functionName, null);
	}
}
