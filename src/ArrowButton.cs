/*
 * While pressed, this sets PlayerInput's button direction to this arrow's; releasing resets it to
 * 0.
 */
using UnityEngine;

public class ArrowButton : MonoBehaviour {

	public int direction;

	void OnPress(bool isDown){

		PlayerInput.instance.buttonDirection = isDown ? direction : 0;

	}
}
