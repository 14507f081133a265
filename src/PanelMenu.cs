/*
 * Shows a banner at Start. UpdateButtons shows the sound marker that matches the stored setting,
 * which defaults to on.
 */
using UnityEngine;

public class PanelMenu : SingletonBehaviour<PanelMenu> {

	public GameObject soundOn, soundOff;

	void Start(){

		AdMobController.ShowBanner();

	}

	public void UpdateButtons(){

		soundOn.SetActive(PlayerPrefs.GetInt("sound",1)==1);
		soundOff.SetActive(PlayerPrefs.GetInt("sound",1)==0);

	}

}
