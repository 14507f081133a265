/*
 * On press, flips the saved "sound" flag and applies it to every UIPlaySound under this root,
 * inactive ones included, then refreshes menu buttons and music. OnEnable reapplies the saved
 * state.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour {

	UIPlaySound[] uiPlaySounds;

	void OnEnable () {

		// Gathered only here; OnPress reuses this list.
		uiPlaySounds = transform.root.GetComponentsInChildren<UIPlaySound>(true);

		if(PlayerPrefs.GetInt("sound",1)==1) {

			foreach(UIPlaySound s in uiPlaySounds){
			
				s.volume = 1;

			}

		}
		else{

			foreach(UIPlaySound s in uiPlaySounds){
				
				s.volume = 0;
				
			}

		}
		
		PanelMenu.instance.UpdateButtons();
		MusicManager.instance.Refresh();
	}

	void OnPress(bool isDown){
		
		if(isDown){

			if(PlayerPrefs.GetInt("sound",1)==1){
				
				PlayerPrefs.SetInt("sound",0);

				foreach(UIPlaySound s in uiPlaySounds){

					s.volume = 0;

				}

			}
			else if(PlayerPrefs.GetInt("sound",1)==0){
				
				PlayerPrefs.SetInt("sound",1);

				foreach(UIPlaySound s in uiPlaySounds){
					
					s.volume = 1;
					
				}

			}

			PanelMenu.instance.UpdateButtons();
			MusicManager.instance.Refresh();
		}
	}
}
