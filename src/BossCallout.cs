using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Summons a wave of minions into lanes, spaced evenly over spawnLength, with a cooldown before the
/// next wave.
/// </summary>
public class BossCallout : MonoBehaviour {
	
	public int spawnCount = 10;
	public float spawnLength = 5;
	public string bossClass;
	public int minimumCalloutCooldown = 20;
	
	private int level;						// Value from GameSettings, this determines mob level
	private int left2Spawn;					// When called out this is the count for all mobs that need to be spawned
	private float cooldownLeft;				// The time left before the boss can call out again
	private float timeBetweenSpawn;
	private bool isPaused;
	
	void Start() {
		level = ((GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings")).userSettings.level;
	}
	
	void Update() {
		if(isPaused) {
			return;
		}
		if(cooldownLeft > 0) {
			cooldownLeft -= Time.deltaTime;
		}
		// Clamped so cooldownLeft never stays negative and CoolingDown reads false once time runs
		// out.
		if(cooldownLeft <= 0)
		{
			cooldownLeft = 0;
		}
	}
	
	// Check if there are any more mobs left to spawn
	public bool CurrentlySpawning() {
		if(left2Spawn > 0) {
			return true;
		}
		return false;
	}
	
	// Check if this boss is in cool down
	public bool CoolingDown() {
		if(cooldownLeft > 0) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Ignored while a wave is still spawning or cooling down. The cooldown starts now and runs
	/// during the wave. For example, spawnCount 10 and spawnLength 5 give one minion every 0.5 s.
	/// </summary>
	public void Callout() {
		if(CurrentlySpawning() || cooldownLeft > 0) {
			return;
		}
		left2Spawn = spawnCount;	// Set a class level int to track progress of spawning
		cooldownLeft = minimumCalloutCooldown;
		timeBetweenSpawn = spawnLength / spawnCount;	// Get time between spawn based off of count and specified length of total spawning time
		StartCoroutine(Spawn (timeBetweenSpawn));
	}
	
	public void Pause(bool pause) {
		isPaused = pause;
	}
	
	IEnumerator Spawn(float timeDelay) {
		yield return new WaitForSeconds(timeDelay);
		// While paused, it keeps waiting one more interval, so the pending minion spawns on the
		// first check after unpausing.
		while(isPaused) {
			yield return new WaitForSeconds(timeDelay);
		}
		SpawnMinion();
	}
	
	void SpawnMinion() {
		left2Spawn--;	// Group to spawn deincrement
		int rand;
		if(bossClass == "Flying")
		{
			// Integer Random.Range excludes the maximum, so Flying bosses use rows 0 to 2 and
			// others rows 3 to 14.
			rand = Random.Range(0, 3);
		}
		else
		{
			rand = Random.Range(3, 15);
		}
		bool isSpawnable = true;
		switch (bossClass) {
		case "Void":
		case "Turtoom":
			if(rand == 6 || rand == 7) {
				isSpawnable = false;
			}
			break;
		case "Slemor":
			if(rand == 8 || rand == 7) {
				isSpawnable = false;
			}
			break;
		}
		
		if(!laneClear(rand)) {
			isSpawnable = false;
		}
		if(!isSpawnable) {
			// A rejected or blocked row restores the count and retries after another interval. The
			// wave still reaches spawnCount, only later.
			left2Spawn++;
			StartCoroutine(Spawn(timeBetweenSpawn));
			return;
		}
		float zVal = MasterConstList.SizeConstants.GetZPlaneByRow(rand);
		Vector3 nextPosition = new Vector3(-12.5f, 6 - rand, zVal);
		MobName mobName = new MobName();
		int min = 1;
		// Plus one because the integer maximum is exclusive, which lets the picked mob index reach
		// level.
		int max = level + 1;
		switch (bossClass) {
		case "Turtoom":
			min = 21;
			break;
		case "Void":
			min = 11;
			break;
		}
		string name = mobName.GetMobName(bossClass, Random.Range(min, max));
		// Base 6 gives Normal 12, Hard 24 and Uber 30. Any other difficulty stays 6.
		int mobLevel = 6;
		string diff = GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>().userSettings.difficulty;
		if(diff == "Normal") {
			mobLevel *= 2;
		}
		else if(diff == "Hard") {
			mobLevel *= 4;
		}
		else if(diff == "Uber") {
			mobLevel *= 5;
		}
		string prefab = MasterConstList.ResourcePaths.GetMobPrefabByName(name);
		Vector3 rot = new Vector3(0, 65, 0);
		if(bossClass == "Turtoom") {
			rot.z = 8.809998f;
		}
		GameObject tempmob = (GameObject)Instantiate(Resources.Load(prefab), nextPosition, Quaternion.Euler(rot));
		Mob tempscript = (Mob)tempmob.GetComponent("Mob");
		tempscript.Setup(mobLevel, bossClass, name);
		if(left2Spawn > 0) {
			StartCoroutine(Spawn(timeBetweenSpawn));
		}
	}
	
	/// <summary>
	/// A row counts as blocked only if a "Mob" collider within 2 units has exactly the spawn
	/// point's y, which is 6 - row. Row 3 is y 3.
	/// </summary>
	bool laneClear(int row) {
		Vector3 position = new Vector3(-12.5f, 6 - row, MasterConstList.SizeConstants.GetZPlaneByRow(row));
		Collider[] mobs = Physics.OverlapSphere(position, 2f);
		if(mobs.Length > 0) {
			foreach(Collider obj in mobs) {
				if(obj.tag == "Mob") {
					if(obj.transform.position.y == position.y) {
						return false;
					}
				}
			}
		}
		return true;
	}
}
