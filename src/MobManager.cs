/*
 * Spawns traffic ahead of the player. Once the point 40 ahead of the player passes the last spawn
 * mark by generationSpaceStep, it picks one to three distinct lanes of four and places a
 * weight-chosen car 70 ahead in each, with an "exp" explosion child and speed from game speed, the
 * lane's ratio and direction. DelayGeneration skips that many waves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MobManager : SingletonBehaviour<MobManager> {
	
	public Action killMobs;

	public GameObject explosion;

	public GameObject coinPrefab;

    public float interval = 1.5f;

    public float[] ratios = new float[4];

	int lastStep;

	[System.Serializable]
	public class Mob{
	
		public GameObject mobPrefab;

		public float length;

		[Range(0f,1f)]
		public float probabilityWeight;

	}

    public Dictionary<GameObject, int> mobTrackInfo = new Dictionary<GameObject, int>();
    public float generationSpaceStep = 2.5f;

	public Mob[] mobs;
	
	float totalWeight;

	float lastGenerationSpacestamp;

	Queue<int> chosenLanes = new Queue<int>();

	Vector3 mobPos;

	int sign_;

	float acceleration{get{return GameManager.instance.acceleration;}}
	float speed{get{return GameManager.instance.speed;}}

    System.Random random{get{return GnatMisc.random;}}

    void Awake(){

        MobBehaviour.activeMobs = new List<GameObject>();
    }

    void Start(){

        // With the mark 50 ahead, the first wave waits until the player moves 12.5 forward (50 +
        // 2.5 − 40).
        lastGenerationSpacestamp = GameManager.instance.playerTransform.position.z+50;

        transform.position = Vector3.zero;
        transform.rotation = Quaternion.identity;


        foreach(Mob mob in mobs){

            totalWeight += mob.probabilityWeight;

        }

    }

    public static float TrackToX(int track){

        switch (track)
        {
            // Lane centre x values; any other index maps to lane 0.
            case 0: return -2.75f;
            case 1: return -0.95f;
            case 2: return 0.95f;
            case 3: return 2.75f;
            default: return -2.75f;
        }

    }

	Mob GetRandomMob(){

		Mob chosen = null;



		// Weights 0.5, 0.3, 0.2 with r = 0.6: r drops to 0.1 after the first, which is below 0.3,
		// so the second is chosen.
		float r = UnityEngine.Random.Range(0,totalWeight);

		foreach(Mob mob in mobs){

			if(r<mob.probabilityWeight)
			{chosen = mob;break;}

			r -= mob.probabilityWeight;

		}


		return chosen;

	}

	public void ClearMobs(){

		if(killMobs!=null) killMobs();

	}

    int wavesWithoutCars = 0;

    public void DelayGeneration(int n = 4)
    {

        wavesWithoutCars = n;

    }

	void FixedUpdate () {

		if(GameManager.instance.pause) return;

		if(lastGenerationSpacestamp+generationSpaceStep < GameManager.instance.playerTransform.position.z + 40)
        {

			lastGenerationSpacestamp = GameManager.instance.playerTransform.position.z + 40;

            chosenLanes.Enqueue(GnatMisc.random.Next(4));
            for (int i = 0, n = GnatMisc.random.Next(2) + (GnatMisc.random.Next(10)<3?1:0); i < n; i++)
            {
                // Passing the queue excludes every lane already picked this wave.
                chosenLanes.Enqueue(GnatMisc.NextExcluding(GnatMisc.random, 4, chosenLanes));
            }

            for(;chosenLanes.Count != 0;){
            
				// Lanes 0 and 1 get sign -1: the car is turned 180 degrees and drives toward
				// negative z.
				int sign = chosenLanes.Peek()<2 ? -1 : 1;

			    int track = chosenLanes.Peek();

                Vector3 position = new Vector3(TrackToX(chosenLanes.Dequeue()) + (float) (random.NextDouble() * 0.8f - 0.4f), 0,
                    GameManager.instance.playerTransform.position.z + 70);

                    if (wavesWithoutCars == 0)
                    {
                        GameObject newMob = (GameObject) Instantiate(GetRandomMob().mobPrefab, position, Quaternion.Euler(0, 90 * (1 - sign), 0));
                        newMob.AddComponent<MobBehaviour>().speed = GameManager.instance.speed * MobManager.instance.ratios[track] * sign;

						GameObject go = (GameObject)Instantiate (explosion, position, Quaternion.identity);
						go.transform.parent = newMob.transform;
						go.name = "exp";
                    }
                    else
                    {
                        // Counted once per wave, after its last lane is dequeued.
                        if (chosenLanes.Count == 0) wavesWithoutCars--;
                    }
            
            }

        }

	}
}
