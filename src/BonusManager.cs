/*
 * Keeps counts of nukes, lives and nitros and saves every change to PlayerPrefs under "nu", "li"
 * and "ni". Start loads the counts and picks a random first bonus. Each Use method spends one item
 * only when its guard passes. Update turns a full bonusPowerCharge into one item of the current
 * bonus type and then rolls the next type.
 */
using UnityEngine;

public class BonusManager : SingletonBehaviour<BonusManager> {
	public int nukesNumber;
	public int livesNumber;
	public int nitrosNumber;
	
	public float bonusPowerCharge = 0;
	public int currentBonus;
	
	public void UseNuke(){
		if(nukesNumber>0){
			nukesNumber--;
			MobBehaviour.NukeMobs();
			PlayerPrefs.SetInt("nu", nukesNumber);
		}
	}
	
	public void UseLife(){
		if(livesNumber>0 && GameManager.instance.respawnReady){
			livesNumber--;
			GameManager.instance.Respawn();
			PlayerPrefs.SetInt("li", livesNumber);
		}
	}
	
	public void UseNitro(){
		if(nitrosNumber > 0 && GameManager.instance.playerCarBehaviour.speedMultipler <= 1){
			nitrosNumber--;
			GameManager.instance.playerCarBehaviour.StartTurbo();
			PlayerPrefs.SetInt("ni", nitrosNumber);
		}
	}
	
	void Update() {
		// Checked every frame, so a charge of 1 or more pays out once and then resets to 0.
		if(bonusPowerCharge >= 1)
		{
			// Incentivize user, set  the value of the bonusPowerCharge and "reward" user
			bonusPowerCharge = 0;
			if(currentBonus == 0)
			{
				livesNumber+=1;
				PlayerPrefs.SetInt("li", livesNumber);
			}
			else if(currentBonus==1)
			{
				nukesNumber+=1;
				PlayerPrefs.SetInt("nu", nukesNumber);
			}
			else
			{
				nitrosNumber+=1;
				PlayerPrefs.SetInt("ni", nitrosNumber);
			}
			
			// Next(6) returns 0 to 5, so 0 gives a life (1 in 6), 1 or 2 a nuke (2 in 6), and 3 to
			// 5 a nitro (3 in 6). Start's Next(3) instead gives each type a 1 in 3 chance.
			int temp = GnatMisc.random.Next(6);
			if(temp == 0)
				currentBonus = 0;
			else if(temp < 3)
				currentBonus = 1;
			else
				currentBonus = 2;
			HUD.instance.UpdatePowerupIcon();
		}
	}
	

	void Start()
	{
		currentBonus = GnatMisc.random.Next(3);
		livesNumber = PlayerPrefs.GetInt("li", 0);
		nitrosNumber = PlayerPrefs.GetInt("ni", 0);
		nukesNumber = PlayerPrefs.GetInt("nu", 0);
	}
}
