/*
 * Turns tilt, on-screen arrows or a touch wheel, chosen by the saved "steering" mode, into lane
 * changes on the player car, and sets the game's speed multiplier from forward tilt. Handling, top
 * speed and responsiveness come from the saved car index and its upgrade levels.
 */
using UnityEngine;

public class PlayerInput : SingletonBehaviour<PlayerInput> {
	private Vector3 _touchCoords;
	
	private float _max_Z_Accel = 0.3f;
	private float _min_Y_Accel = 0.05f;
	private float _max_Y_Accel = 0.6f;

	public  float speedChangeResponsiveness = 2.5f;
	private float _horizontal;
	float minTick = 1-0.035f;


	float lastTick;
	
	public int buttonDirection;

	public GameObject[] arrows;
	public GameObject wheel;
	
	int steeringMode;
	
	CarBehaviour carBehaviour
	{
		get{return GameManager.instance.playerCarBehaviour;	}
	}


    float vMax;
    int car;
	
	[Range(0,1)]
	public float steering = 1;	

	void Start () {

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		minTick = steering*0.02f + (1-0.035f);

		steeringMode = PlayerPrefs.GetInt("steering",0);

		if(steeringMode == 1){
		
			foreach(GameObject g in arrows){
			
				g.SetActive(true);
				
				
			}

			wheel.SetActive(false);
		
		}
		else if(steeringMode == 2){

			wheel.SetActive(true);
			
		}
		else if(steeringMode == 0){
		
			wheel.SetActive(false);

		}


        car = PlayerPrefs.GetInt("car",0);
	    // Car 2 with one handling upgrade: steering 0.65, so minTick becomes 0.978.
	    steering = 0.3f + car*0.15f + PlayerPrefs.GetInt("c_uh"+car,0) * 0.05f;
        vMax = 1.1f + car * 0.05f + PlayerPrefs.GetInt("c_us" + car, 0) * 0.025f;
        speedChangeResponsiveness += 0.5f * PlayerPrefs.GetInt("car", 0) + PlayerPrefs.GetInt("c_ub" + car, 0) * 0.075f;
	}
	
	void Update () {

		minTick = steering*0.02f + (1-0.035f);

        if (GameManager.instance.playerCarBehaviour == null) return;

		Vector3 v = Input.acceleration;

		// Swaps axes so the device's x reading drives tilt steering as v.y.
		float temmp = v.x;
		v.x = - v.y;
		v.y = temmp;

        // Eases toward a target between 0.675 and vMax at speedChangeResponsiveness per second.
        GameManager.instance.speedMultiplier = Mathf.Lerp(GameManager.instance.speedMultiplier, Mathf.Clamp(-Input.acceleration.z * 1.5f, 0.675f, vMax), Time.deltaTime * speedChangeResponsiveness);

		if(steeringMode == 0){

			if(v.y < -_min_Y_Accel) {

				float tempo = Mathf.Abs(v.y);
				tempo = Mathf.Clamp(tempo,0,_max_Y_Accel);

				_horizontal = -0.8f*(tempo/_max_Y_Accel);
			
			}
			
			else if(v.y > _min_Y_Accel) {
			
				float tempo = Mathf.Abs(v.y);
				tempo = Mathf.Clamp(tempo,0,_max_Y_Accel);

				_horizontal = 0.6f*(tempo/_max_Y_Accel);
				
			}
			
			else _horizontal = 0;
			
			// Scaled tilt saturates well before the minTick cap, which bounds how fast changes
			// repeat.
			_horizontal = Mathf.Clamp(_horizontal*4.5f,-minTick,minTick);

			// Interval shrinks with tilt: at 0.5 a change fires every 0.5 s; below 0.1 none fire.
			if(Time.time - lastTick > 1f-(Mathf.Abs(_horizontal)) && Mathf.Abs(_horizontal)>0.1f){
				
				carBehaviour.ChangeTrack((int)Mathf.Sign(_horizontal),false);

				lastTick = Time.time;
			} 

		}

		else if(steeringMode == 1){

			// A held arrow repeats every 1 − minTick seconds, about 0.03 s at 0.971.
			if(buttonDirection == 1 && Time.time - lastTick > 1f-minTick){

				lastTick = Time.time;

				carBehaviour.ChangeTrack(1,false);

			}

			if(buttonDirection == -1 && Time.time - lastTick > 1f-minTick){

				lastTick = Time.time;

				carBehaviour.ChangeTrack(-1,false);

			}


		}
		else{


			// Wheel value is negated and capped like tilt.
			_horizontal = -Mathf.Clamp(TouchSteering.instance.steerValue,-minTick,minTick);

			if(Time.time - lastTick > 1f-(Mathf.Abs(_horizontal)) && Mathf.Abs(_horizontal)>0.1f)
			{
				carBehaviour.ChangeTrack((int)Mathf.Sign(_horizontal),false);

				lastTick = Time.time;
			} 
		
		}

	}

}
