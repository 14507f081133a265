/*
 * Shop UI state. Start marks car 0 and powerups 0 to 2 as owned, then hides the panel. Each time
 * the panel is enabled, the saved car is selected again. Selecting a car shows only that car's
 * model, and shows the buy button and price only if its "c_u" flag is not set. Each powerup entry
 * needs "ON" and "OFF" children.
 */
using UnityEngine;

public class ShopPanel : SingletonBehaviour<ShopPanel> {
	public GameObject[] carSelection;
	public GameObject buyButton;
	public UILabel priceTag;
	
	//Powerup State: On or Off
	public GameObject[] powerups;

	public int selectedCar;
	public int selectedPowerup = -1;
	
	void Start(){
		PlayerPrefs.SetInt("c_u0", 1);
		PlayerPrefs.SetInt("p_u0", 1);
		PlayerPrefs.SetInt("p_u1", 1);
		PlayerPrefs.SetInt("p_u2", 1);
		gameObject.SetActive(false);
	}
	
	void OnEnable(){
		SelectCar(PlayerPrefs.GetInt("car"));
	}
	
	public void SelectCar(int n){
		selectedCar = n;
		// Expects carSelection to hold at least four entries, one per car button.
		for(int i=0; i<4; i++){
			carSelection[i].SetActive(i==n);
		}
		if(PlayerPrefs.GetInt("c_u"+n.ToString(), 0)==0)
		{
			buyButton.SetActive(true);
			priceTag.gameObject.SetActive(true);
		}
		else
		{
			buyButton.SetActive(false);
			priceTag.gameObject.SetActive(false);
		}
	}
	
	public void SelectPowerup(int n){
		// Tapping the selected powerup again turns them all off and sets selectedPowerup back to
		// -1.
		if(selectedPowerup != n)
		{
			for(int i=0;i<3;i++){
				
				powerups[i].transform.FindChild("ON").gameObject.SetActive(n==i);
				powerups[i].transform.FindChild("OFF").gameObject.SetActive(!(n==i));
			}
			
			selectedPowerup = n;
		} else {
			for(int i=0;i<3;i++){
				
				powerups[i].transform.FindChild("ON").gameObject.SetActive(false);
				powerups[i].transform.FindChild("OFF").gameObject.SetActive(true);
			}
			
			selectedPowerup = -1;
		}
	}

	public void UpdatePowerupSelection()
	{
		// Because Start unlocks p_u0 to p_u2, any choice from 0 to 2 is saved to "p". For -1 the
		// key "p_u-1" is read, which defaults to 0, so "p" is reset to -1.
		if(PlayerPrefs.GetInt("p_u"+selectedPowerup.ToString(), 0)==1)
		{
			PlayerPrefs.SetInt("p", selectedPowerup);
		}
		else 
		{
			for(int i=0;i<3;i++){
				
				powerups[i].transform.FindChild("ON").gameObject.SetActive(false);
				powerups[i].transform.FindChild("OFF").gameObject.SetActive(true);
			}
			selectedPowerup = -1;
			PlayerPrefs.SetInt("p", -1);
			
		}
	}
	
	void Update(){

	}
}
