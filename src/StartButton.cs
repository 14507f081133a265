using UnityEngine;

public class StartButton : MonoBehaviour {

	void OnPress(bool isDown){

		if(isDown){

			SingletonBehaviour<PanelSwitcher>.instance.ShowPanel(5);
			
		}
	}
}
