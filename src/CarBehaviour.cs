/*
 * Moves a player car along z at the game speed times its own multiplier, sliding it toward its
 * lane centre each fixed step. Turbo and crashes change the multiplier, which recovers toward 1.
 */
using UnityEngine;

public class CarBehaviour : MonoBehaviour {

	public float speedMultipler = 1;

	public float turboMultiplier = 1.5f;

	public float recovery = 0.15f;

	public float sideSpeed = 8;

	public int track;

	/// <summary>
	/// Picks the lane whose centre is nearest the spawn x. On a tie, the higher lane wins.
	/// </summary>
	void Start(){

		for(int i=1;i<4;i++){

			if(Mathf.Abs(transform.position.x - MobManager.TrackToX(i)) <= Mathf.Abs(transform.position.x - MobManager.TrackToX(track)))
				track = i;

		}

	}

	void FixedUpdate(){

		if(GameManager.instance.pause) return;

		Vector3 position = rigidbody.position;

		position.z += GameManager.instance.speed * GameManager.instance.speedMultiplier * speedMultipler * Time.fixedDeltaTime;
		position.x = Mathf.MoveTowards(position.x, MobManager.TrackToX(track), sideSpeed * Time.fixedDeltaTime);

		rigidbody.MovePosition(position);

		// At recovery 0.15, a turbo of 1.5 takes about 3.3 seconds to fall back to 1.
		speedMultipler = Mathf.MoveTowards(speedMultipler, 1, recovery * Time.fixedDeltaTime);

	}

	public void ChangeTrack(int direction, bool force){

		track = Mathf.Clamp(track + direction, 0, 3);

	}

	public void StartTurbo(){

		speedMultipler = turboMultiplier;

	}

	public void BangedOnSomething(float strength){

		speedMultipler = Mathf.Max(speedMultipler - strength, 0);

	}

	void OnCollisionEnter(Collision collision){

		if(collision.gameObject.GetComponent<MobBehaviour>() != null){

			GameManager.instance.DamagePlayer(0.2f, true);
			BangedOnSomething(0.3f);

		}

	}

}
