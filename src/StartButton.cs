/*
 * On press down, shows panel 5 through PanelSwitcher.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {

	void OnPress(bool isDown){

		if(isDown){

			PanelSwitcher.instance.ShowPanel(5);
			
		}
	}
}
