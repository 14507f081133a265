/*
 * Shows only the icon whose index equals BonusManager's current bonus, at Start and on each
 * UpdatePowerupIcon call. Any other value hides them all.
 */
using UnityEngine;

public class HUD : SingletonBehaviour<HUD> {

	public GameObject reviveButton;

	public UILabel reviveText;

	public GameObject pause;

	public GameObject hud;

	// life, nuke, nitro: as BonusManager.currentBonus counts them
	public GameObject[] powerupIcons;

	void Start(){

		UpdatePowerupIcon();

	}

	public void UpdatePowerupIcon(){

		for(int i=0;i<powerupIcons.Length;i++){

			powerupIcons[i].SetActive(i == BonusManager.instance.currentBonus);

		}

	}

}
