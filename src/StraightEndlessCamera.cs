/*
 * Keeps the camera at a fixed offset from its target, once a target is set.
 */
using UnityEngine;

public class StraightEndlessCamera : SingletonBehaviour<StraightEndlessCamera> {

	public Rigidbody target;

	public Vector3 offset = new Vector3(0, 2.5f, -5);

	void Update(){

		if(target != null)
			transform.position = target.position + offset;

	}

}
