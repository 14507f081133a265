using UnityEngine;

public class UpgradeCarButton : MonoBehaviour {


	void OnPress(bool isDown){

		if(isDown){
			
			SingletonBehaviour<PanelSwitcher>.instance.ShowPanel("upgrade");
			
		}
		
	}
}
