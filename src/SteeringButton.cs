/*
 * On press, this stores the button's steering mode under the key steering.
 */
using UnityEngine;

public class SteeringButton : MonoBehaviour {

	// 0 tilt, 1 arrows, 2 wheel
	public int steering;

	void OnPress(bool isDown){

		if(isDown){

			PlayerPrefs.SetInt("steering", steering);

		}
	}
}
