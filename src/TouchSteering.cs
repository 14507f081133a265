using UnityEngine;

public class TouchSteering : SingletonBehaviour<TouchSteering> {

	// PlayerInput steers against its sign, so dragging right lowers it.
	public float steerValue;

	public float sensitivity = 0.01f;

	void OnDrag(Vector2 delta){

		steerValue = Mathf.Clamp(steerValue - delta.x * sensitivity, -1, 1);

	}

	void OnPress(bool isDown){

		if(!isDown) steerValue = 0;

	}

}
