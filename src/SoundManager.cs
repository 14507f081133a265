/*
 * Reads the sound setting once, in Awake, and plays the death, hit or coin source only if it was
 * on.
 */
using UnityEngine;

public class SoundManager : SingletonBehaviour<SoundManager> {

	public bool sound;

	public AudioSource deathSound, hitSound, coinSound;

	void Awake(){

		sound = PlayerPrefs.GetInt("sound",1)==1;

	}

	public void PlayDeathSound(){

		Play(deathSound);

	}

	public void PlayHitSound(){

		Play(hitSound);

	}

	public void CoinPickUp(){

		Play(coinSound);

	}

	void Play(AudioSource source){

		if(sound) source.Play();

	}

}
