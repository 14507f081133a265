/*
 * Spawns a coin 0.05 above each child of one randomly chosen preset, parented to that child.
 */
using UnityEngine;

public class GenerateMobs : MonoBehaviour {
    
	public Transform[] coinGenerationPresets;
	
	public GameObject coinPrefab;

	void Start () {

		foreach(Transform t in coinGenerationPresets[GnatMisc.random.Next(coinGenerationPresets.Length)]){
			
			GameObject g = (GameObject)Instantiate(coinPrefab,t.transform.position + Vector3.up*0.05f,Quaternion.identity);

			g.transform.parent = t.transform;

		}

	}
	
}
