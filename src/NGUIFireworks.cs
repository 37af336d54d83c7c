/*
 * Spawns firework effect prefabs over and over. Each entry gets its own coroutine that waits a
 * random delay, instantiates the prefab, then restarts with that entry's delay range.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireworksDisplay : MonoBehaviour {

	public FireworkStruct[] fireworks = new FireworkStruct[0];
	
	public float minStartDelay = 0.5f;
	public float maxStartDelay = 1.0f;
	
	// Use this for initialization
	void Start () 
	{
		foreach(FireworkStruct firework in fireworks)
		{
			StartCoroutine(FireworksDelay(UnityEngine.Random.Range(minStartDelay,maxStartDelay),firework));
		}
	}
	
	private IEnumerator FireworksDelay(float time, FireworkStruct firework)
	{
		yield return new WaitForSeconds(time);
		
		UnityEngine.Object.Instantiate(firework.PE);
		
		// Each wait starts a fresh coroutine, so the spawning repeats indefinitely.
		StartCoroutine(FireworksDelay(UnityEngine.Random.Range(firework.minDelay,firework.maxDelay), firework));
	}
}

[Serializable]
public class FireworkStruct
{
	public GameObject PE;
	public float minDelay;
	public float maxDelay;
}
