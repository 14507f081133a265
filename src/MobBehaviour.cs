/*
 * Moves a traffic car along z at constant speed through its rigidbody, listing it in the static
 * activeMobs while it exists and destroying it once 15 behind the player. DestroyMe plays its
 * "exp" child, hides and disables it, then removes it five seconds later; NukeMobs does this to
 * every car ahead of the player, with delays growing with distance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]

public class MobBehaviour : MonoBehaviour {

	public static List<GameObject> activeMobs = new List<GameObject>();

	public float speed;

	Vector3 position, targetPosition;
	float x;

	float startTime,time;
    Color color;
	
	void Start () {
		activeMobs.Add(gameObject);
	}



	void OnDestroy(){

		activeMobs.Remove(gameObject);

	}

	public void BeThereInTime(float z, float time){

	    color = new Color(Random.Range(0.5f, 1f), Random.Range(0.5f, 1f), Random.Range(0.5f, 1f));

        startTime = Time.time;
		this.time = time;
		x = Random.Range (-0.2f,0.2f);
		position = transform.position;
		targetPosition = position;

		targetPosition.z = z;
		targetPosition.x += x;

		// Starts the car speed·time before z so it arrives on time: speed 10 and time 2 start it
		// 20 back.
		position.z = z-speed*time;

		transform.position = position;

	}

	void OnDrawGizmos(){

		if(Time.time < startTime + time){

			Gizmos.color = color;

			Gizmos.DrawLine(transform.position + Vector3.right*x, targetPosition);

		}

	}
	
	void FixedUpdate () {

        if (GameManager.instance.pause) return;

        position = rigidbody.position;

		position.z += speed*Time.fixedDeltaTime;

		rigidbody.MovePosition(position);

		if(transform.position.z < GameManager.instance.playerTransform.position.z - 15){
				
			Destroy(gameObject);
				
		}

	}

	public void DestroyMe(float t = 0){

		StartCoroutine(DelayedDestroy(t));

	}

	IEnumerator DelayedDestroy(float t){

		yield return new WaitForSeconds(t);

		// Disabling stops FixedUpdate, so the wreck stays still.
		enabled = false;
		transform.FindChild("exp").particleSystem.Play();

		if(SoundManager.instance.sound)
		GetComponent<AudioSource>().Play();

		foreach(MeshRenderer mr in transform.GetComponentsInChildren<MeshRenderer>()){

			mr.enabled = false;

		}

		foreach(Collider c in transform.GetComponentsInChildren<Collider>()){
			
			c.enabled = false;
			
		}
		
		yield return new WaitForSeconds(5f);
		
		Destroy(gameObject);

	}

	public static void NukeMobs(){

		MobManager.instance.DelayGeneration(10);

		foreach(GameObject g in activeMobs){

			if(g.transform.position.z > GameManager.instance.playerTransform.position.z){

				// Delay is 0.005 s per unit for cars at negative x and 0.02 s otherwise: 40 units
				// away gives 0.2 s or 0.8 s.
				g.GetComponent<MobBehaviour>().DestroyMe(Vector3.Distance(g.transform.position, GameManager.instance.playerTransform.position) * (g.transform.position.x < 0 ? 0.005f :0.02f));

			}

		}

	}

}
