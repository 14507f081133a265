/*
 * Holds the run's shared state, such as score, speed, HP, pause, coins and perk flags, as a
 * singleton that other behaviours read. Awake loads the saved car and perk, spawns the car and
 * aims the camera at it. Update adds score every quarter second, times how long XTrack of the
 * player's x stays below 16, and starts End once HP hits zero. End plays a slowed death shot,
 * counts down a revive while lives remain, then saves results and loads the menu; Respawn stops
 * End and resumes play.
 */
using UnityEngine;
using System.Collections;

public class GameManager : SingletonBehaviour<GameManager>{

    private float fScore;

    public CarBehaviour playerCarBehaviour;

    public Transform playerTransform;

    public float speed;

	public float playerHP;

	public GameObject[] carPrefabs;

	public bool pause;

	public int coins;

	public int livesCount{

		get{return BonusManager.instance.livesNumber;}
		set{BonusManager.instance.livesNumber = value;}

	}
	public int nitroCount;
	
	public int nukeCount;

	public bool respawnReady;

	public int carIndex;

    public float speedMultiplier = 1;

	public float acceleration = 0.01f;

	public bool shield;

	public bool nitroboost;

	public bool doublescore;

    public int score
    {
        get { return Mathf.RoundToInt(fScore); }
    }

    public bool oppositeLane
    {
        // Holds after half a second in that zone, while the score bonus in Update needs over one
        // second.
        get { return oppositeLaneDuration > 0.5f; }
    }

    float oppositeLaneDuration = 0;

    public void AddScore(float qty)
    {
        fScore += qty;
    }

	public float gameTime;

	public static bool gameEnded;

	float lastScoreAddTimestamp;

	float lastDamageTimestamp;

	public void Respawn(){

		StartCoroutine("Respawn_");

	}

	IEnumerator Respawn_(){

		playerTransform.collider.enabled = false;

		// Car 0 gets 0.4 and car 3 gets 1.0; higher values are capped by Clamp01 in DamagePlayer
		// on the first hit.
		playerHP = (carIndex + 2) * 0.2f;

		pause = false;

		StraightEndlessCamera.instance.enabled = true;

		// Undoes End's slow motion.
		Time.fixedDeltaTime = 0.02f;
		Time.timeScale = 1f;
		enabled = true;
		
		StopCoroutine("End");
		respawnReady = false;
        HUD.instance.reviveButton.SetActive(false);
		// Twelve toggles 0.1 s apart blink the car for about 1.2 s with its collider off; the even
		// count leaves renderers as they started.
		for(int i = 0;i<12;i++){

			yield return new WaitForSeconds(0.1f);

			foreach(MeshRenderer m in playerTransform.GetComponentsInChildren<MeshRenderer>()){

				m.enabled = !m.enabled;

			}

		}

		StopCoroutine("End");

		playerTransform.collider.enabled = true;

	}
	
	void Awake(){

		carIndex = PlayerPrefs.GetInt("car",0);
		// The saved "p" value turns on at most one perk; the default -1 turns on none.
		doublescore = PlayerPrefs.GetInt("p",-1) == 0;
		shield = PlayerPrefs.GetInt("p",-1) == 1;
		nitroboost = PlayerPrefs.GetInt("p",-1) == 2;

        GameObject prefab = (GameObject)Instantiate(carPrefabs[carIndex], Vector3.back * 4950, Quaternion.identity);
        prefab.name = "player";
        playerCarBehaviour = prefab.GetComponent<CarBehaviour>();
		playerTransform = prefab.transform;

		StraightEndlessCamera.instance.target = prefab.rigidbody;

		speed += carIndex;
		playerHP = (carIndex + 2) * 0.2f;
	}

	void Start(){
		
		StraightEndlessCamera.instance.target = playerCarBehaviour.rigidbody;


		gameEnded = false;

		if(nitroboost) playerCarBehaviour.StartTurbo();

		AdMobController.HideBanner ();
	}

	void Update(){

		if(Input.GetKeyDown(KeyCode.Escape)){

			GameManager.instance.pause = true;
			
			HUD.instance.pause.gameObject.SetActive(true);

			HUD.instance.hud.gameObject.SetActive(false);

		}

		// Zero is reachable because DamagePlayer clamps; disabling stops Update from starting End
		// every frame.
		if(playerHP == 0){

			enabled = false;
			StartCoroutine("End");

		}

        if (StraightEndlessGenerator.XTrack(playerTransform.position.x) < 16)
        {
            if(!pause) oppositeLaneDuration += Time.deltaTime;
        }
        else
        {
            oppositeLaneDuration = 0;
        }

        if (!pause && lastScoreAddTimestamp + 0.25f < Time.time)
        {
            // Example: both multipliers 1, over a second in the zone, double score on: 0.5·2·2 = 2
            // per tick, 8 per second.
            fScore += 0.5f * speedMultiplier * speedMultiplier * playerCarBehaviour.speedMultipler * playerCarBehaviour.speedMultipler * playerCarBehaviour.speedMultipler * (oppositeLaneDuration > 1 ? 2 : 1) * (doublescore ? 2 : 1);
            lastScoreAddTimestamp = Time.time;
        }

		if(!pause) gameTime += Time.deltaTime;

	}
	
	IEnumerator End(){
		Time.timeScale = 0.02f;
		// Keeps physics in step with slowed time: 0.02 becomes 0.0004.
		Time.fixedDeltaTime *= Time.timeScale;
		SoundManager.instance.PlayDeathSound();
		float cameraSpeed = 0.09f;
		
		// The camera advances 0.09, shrinking 4% each fixed step, about 1.8 units over 40 steps.
		for(int m=0;m<40;m++){
            StraightEndlessCamera.instance.enabled = false;
            StraightEndlessCamera.instance.transform.position += Vector3.forward*cameraSpeed;
			cameraSpeed*=0.96f;
			yield return new WaitForFixedUpdate();
		}

		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;
		pause = true;
		respawnReady = true;

		// Shows 3 to 0 one second apart; with no lives left it goes straight to saving.
		for(int m=3;m>=0;m--){
			if(livesCount == 0) break;
			HUD.instance.reviveButton.SetActive(true);
            HUD.instance.reviveText.text = m.ToString();
			yield return new WaitForSeconds(1f*Time.timeScale);
		}

		int hsc = PlayerPrefs.GetInt("hsc",0);
		
		// "hsc" keeps the best score, "tsc" and "tg" running totals, "lsc" and "lg" this run.
		if(hsc<score) PlayerPrefs.SetInt("hsc", score);

		PlayerPrefs.SetInt("tsc", PlayerPrefs.GetInt("tsc", 0) + score);
		PlayerPrefs.SetInt("lsc", score);
		PlayerPrefs.SetInt("lg", coins);
		PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg", 0)+coins);
		gameEnded = true;
		AdMobController.showGameOverAd();
		Application.LoadLevel("main menu");
	}

	public void DamagePlayer(float amount,bool includeResistance){

		// Hits within 0.15 s of the last one are ignored; shield halves damage.
		if(lastDamageTimestamp < Time.time - 0.15f){

			playerHP = Mathf.Clamp01 (playerHP -Mathf.Abs(amount / (shield?2:1)));

			if(playerHP>0)
				SoundManager.instance.PlayHitSound();

			lastDamageTimestamp = Time.time;

		}
		else{
			Debug.Log(lastDamageTimestamp.ToString() + " > " + (Time.time - 0.05f).ToString());
		}
		
	}

	void FixedUpdate(){

		speed += acceleration;

	}
	
}
