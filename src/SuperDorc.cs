/*
 * Runs a scripted boss encounter. After a timed entrance the boss walks right onto the field and
 * laughs, then a decision loop runs every 7.5 seconds and picks a laugh, a charge or nothing.
 * Clicks apply the toolbar's active gear to the boss, and several gear types set gotHit so the
 * next decision forces a charge; HitAnimation sets the same flag. BossHealth holds the health, and
 * DeathAnimation handles loot, bookkeeping, sound and the death animation. isPaused and isDead are
 * the shared flags that stop Update, and isDead also ends the decision loop.
 */
using UnityEngine;
using System.Collections;
using System;

public class SuperDorc : MonoBehaviour {
	
	/// <summary>
	/// Indexed by the voiceClips enum, so entry 0 must be the death clip, entries 1 to 3 the laughs
	/// and entries 4 and 5 the taunts; fewer than six entries makes the lookups throw.
	/// </summary>
	public AudioClip[] clips = new AudioClip[0]; //*MUST BE ALPHABETICAL ORDER*
	
	/// <summary>
	/// Positions must match the order of the animations array built in Start, e.g.
	/// (int)anims.Charge is 4 and selects "SuperDorc@Charge".
	/// </summary>
	private enum anims {Idle, Walk, Hit, Laugh, Charge, Death};
	private enum voiceClips {Death, Laugh1, Laugh2, Laugh3, Taunt1, Taunt2};
	private bool isPaused;
	private string bossName = "Super D'orc";
	
	private bool gotHit;
	private bool isDead;
	private string[] animations;
	
	private bool walking;
	
	/// <summary>
	/// True while a laugh clip is playing, so that Laugh cannot start a second voice line over the
	/// first.
	/// </summary>
	private bool laughCooldown;
	
	// Use this for initialization
	void Start () {
		animations = new string[] {"SuperDorc@Idle", "SuperDorc@Walk", "SuperDorc@Hit", "SuperDorc@Laugh", "SuperDorc@Charge", "SuperDorc@Death"};
		// Starts off to the left; Update walks it to x = -10.66, which is 5.34 units at 1 unit per
		// second, so about 5.3 s.
		transform.position = new Vector3(-16.0f, -1, -2);
		
		((BossHealth)gameObject.GetComponent("BossHealth")).SetupHealth(300, 0);
		
		StartCoroutine(EnterDelay());
	}
	void Update(){
		if(isPaused || isDead) return;
		
		if(walking) {
			Transform tr = transform;
			// Moves at one world unit per second because the vector is not scaled by any speed.
			if(tr.position.x < -10.66f){
				tr.Translate(Vector3.right * Time.deltaTime, Space.World);
			}	
			else{
				walking = false;
				// Arrival is the only place the decision loop is started, so the boss makes no
				// decisions until it has walked in.
				Laugh();
				StartCoroutine(ActionDelay());
			}
		}
	}
	
	public void Pause(bool pause){
		isPaused = pause;
	}
	
	public void HitAnimation(){
		if(isDead) return;
		
		// The hit flinch is skipped while laughing or charging so it doesn't cut those animations,
		// but gotHit is still set below.
		if(!animation.IsPlaying(animations[(int)anims.Laugh]) && !animation.IsPlaying(animations[(int)anims.Charge]))
			((AnimationTimer)gameObject.GetComponent("AnimationTimer")).StartTimer(animations[(int)anims.Hit], animations[(int)anims.Idle]);
		
		gotHit = true;
	}
	
	public void DeathAnimation(){
		GameSettings gameSettings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
		isDead = true;
		
		Transform tr = transform;
		
		if(Treasure.RandomRoll(100)) {
			string difficulty = gameSettings.userSettings.difficulty;
			// 40 is the chance for any difficulty string other than the three named ones.
			int scrollChance = 40;
			
			if(difficulty == "Easy"){
				scrollChance = 10;
			}
			else if(difficulty == "Normal"){
				scrollChance = 20;
			}
			else if(difficulty == "Uber"){
				scrollChance = 50;
			}
			
			if(Treasure.RandomRoll(scrollChance)) {
				//Give Scroll
				gameSettings.scrollsDropped_ELS++;
				Vector3 vec = new Vector3(tr.position.x - 0.5f, tr.position.y, tr.position.z + 0.01f);
				GameObject g = (GameObject)Instantiate(Resources.Load(MasterConstList.ResourcePaths.ScrollPrefab), vec, Quaternion.Euler(-21.0f, 64.0f, 12.0f));
				Scroll s = (Scroll)g.GetComponent("Scroll");
				s.SetScroll(bossName);
			}
			else {
				//Give Gold
				int[] goldValues = Treasure.TreasureDropped("Boss", 10);
				gameSettings.goldSeen_ELS++;
				gameSettings.userSettings.goldStacksSeen++;
				Vector3 vec = new Vector3(tr.position.x - 0.5f, tr.position.y, tr.position.z + 0.01f);
				string prefab = MasterConstList.ResourcePaths.GetGoldPrefabByType(goldValues[0]);
				GameObject g = (GameObject)Instantiate(Resources.Load(prefab), vec, Quaternion.Euler(15.0f, 0.0f, 0.0f));
				Gold s = (Gold)g.GetComponent("Gold");
				s.SetGold(goldValues[1], goldValues[0]);
			}
		}
			
		gameSettings.MobDied("D'orc Boss", "Boss", bossName, 100);
		Transform sounds = GameObject.FindWithTag("SFXControl").transform;
		((SFXControl)sounds.GetComponent("SFXControl")).PlaySound("Boss Death", clips[(int)voiceClips.Death], 2.0f);
		((AnimationTimer)gameObject.GetComponent("AnimationTimer")).StartTimer(animations[(int)anims.Death], "destroy");
		// Removing the collider stops further mouse events and clicks from reaching a boss that is
		// already dead.
		Destroy(collider);
	}
	
	void Charge(){
		if(isDead) return;
		
		//Play Sound
		Transform sounds = GameObject.FindWithTag("SFXControl").transform;
		// Range(1, 101) yields 1 to 100, so each taunt has 50 of the 100 values.
		int random = UnityEngine.Random.Range(1, 101);
		if(random % 2 == 0) ((SFXControl)sounds.GetComponent("SFXControl")).PlayVoiceSound(clips[(int)voiceClips.Taunt1], 0.0f, 1.8f);
		else ((SFXControl)sounds.GetComponent("SFXControl")).PlayVoiceSound(clips[(int)voiceClips.Taunt2], 0.0f, 2.0f);
		
		((AnimationTimer)gameObject.GetComponent("AnimationTimer")).StartTimer(animations[(int)anims.Charge], animations[(int)anims.Idle]);
		((BossCallout)gameObject.GetComponent("BossCallout")).Callout();
	}
	
	void WalkOntoBattlefield() {
		animation.Play(animations[(int)anims.Walk]);
		walking = true;
	}
	
	void Laugh(){
		if(isDead || laughCooldown) return;
		
		float sndDuration = 0.0f;
		// Range gives 1 to 100, so the remainder is 0 on 33 values, 1 on 34 and 2 on 33.
		int verse = UnityEngine.Random.Range(1, 101) % 3;
		switch (verse){
		case (0):
			sndDuration = 3.0f;
			((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlayVoiceSound(clips[(int)voiceClips.Laugh1], 0, sndDuration);
			// The cooldown lasts as long as the sndDuration passed to the sound, so its length has
			// to be kept in step with the clip.
			StartCoroutine(LaughCooldownTimer(sndDuration));
			break;
		case (1):
			sndDuration = 3.2f;
			((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlayVoiceSound(clips[(int)voiceClips.Laugh2], 0, sndDuration);
			StartCoroutine(LaughCooldownTimer(sndDuration));
			break;
		case (2):
			sndDuration = 2.5f;
			((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlayVoiceSound(clips[(int)voiceClips.Laugh3], 0, sndDuration);
			StartCoroutine(LaughCooldownTimer(sndDuration));
			break;	
		}

		animation.Play(animations[(int)anims.Laugh]);
		// Queues Idle after the laugh, and DetermineAction only rolls a random action while Idle
		// is playing.
		animation.PlayQueued(animations[(int)anims.Idle]);
	}
	
	void DetermineAction(){
		if(isDead) return;
		
		//PAUSE
		if(isPaused) {
			StartCoroutine(ActionDelay());
			return;
		}
		
		// A hit always answers with a charge, and the flag is cleared so one hit causes only one
		// charge.
		if(gotHit){
			Charge();
			gotHit = false;
		}
		else if(animation.IsPlaying(animations[(int)anims.Idle])){ 
			// Worked split: 1 to 60 laughs (60%), 96 to 100 charges (5%), and 61 to 95 does
			// nothing this round.
			int act = UnityEngine.Random.Range(1, 101);
			if(act <= 60) Laugh();
			else if(act > 95) Charge();
		}
		
		StartCoroutine(ActionDelay());
	}
	
	//*****CO-ROUTINES*****//
	
	IEnumerator ActionDelay() {
		// Each wait ends in DetermineAction, which starts this coroutine again, so every extra
		// StartCoroutine adds another loop that runs alongside the first.
		yield return new WaitForSeconds(7.5f);
		
		DetermineAction();
	}
	
	IEnumerator EnterDelay() {
		yield return new WaitForSeconds(3.0f);
		((BossCallout)gameObject.GetComponent("BossCallout")).Callout();
		
		// The walk begins 5.5 s after Start: 3 s before the callout and 2.5 s after it.
		yield return new WaitForSeconds(2.5f);
		
		WalkOntoBattlefield();
	}

	IEnumerator BuffDelayTimer(float time, GameObject PE){
		yield return new WaitForSeconds(time);
		
		// Guards against the effect having been destroyed earlier, for example together with the
		// boss it is parented to.
		if(PE != null)
			Destroy(PE);
	}
	
	IEnumerator MobOverlapTimer(float time, Transform mobTR){
		MobMovement mob = (MobMovement)mobTR.GetComponent("MobMovement");
		mob.SetBack(true);
		yield return new WaitForSeconds(time);
		mob.SetBack(false);
	}
	
	IEnumerator LaughCooldownTimer(float time){
		laughCooldown = true;
		yield return new WaitForSeconds(time);
		laughCooldown = false;
	}
	
	//*****MOUSE AND INPUT*****//
	
	void OnMouseEnter() {
		ToolbarScript ts = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
		
		// Crosshairs are left alone when no gear is selected or the gear is "Grenado".
		if(ts.activeGear != string.Empty && ts.activeGear != "Grenado"){
			ts.crosshairsReady = true;
		}
	}
	
	void OnMouseExit() {
		ToolbarScript ts = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
		
		if(ts.activeGear != string.Empty && ts.activeGear != "Grenado"){
			ts.crosshairsReady = false;
		}
	}
	
	void OnMouseDown(){
		ToolbarScript ts = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		mousePos.z = 5.5f;

		// A click with no gear selected does nothing, and the gear is used once and then cleared.
		if(ts.activeGear != string.Empty){
			Activate(ts.activeGear);
			ts.activeGear = string.Empty;
			Screen.showCursor = true;
			ts.crosshairsOn = false;
				
		}
	}

	void Activate(string name){
		Transform tr = transform;
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		// Variables declared in the Shortsword case share the switch's scope and are reused by
		// later cases, so that case's declarations must stay first.
		switch (name){
		case ("Shortsword"):
			BossHealth bossHealth = (BossHealth)gameObject.GetComponent("BossHealth");
			ToolbarScript ts = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
			
			ts.GearUsed();
			// Damage by weapon: Shortsword 1, Bone Longsword 3, Silver Longsword 8, Frost Wand 5;
			// the net and the web do no damage and don't set gotHit.
			bossHealth.OnDamage(1);	
			gotHit = true;
			
			string PE_PF = MasterConstList.ResourcePaths.GetGearPrefabByName("Sword PE");
			Instantiate(Resources.Load(PE_PF), mousePos, Quaternion.Euler(305.0f, 90.0f, 270.0f));
			break;
		case ("Bone Longsword"):
			bossHealth = (BossHealth)gameObject.GetComponent("BossHealth");
			ts = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
			
			ts.GearUsed();
			bossHealth.OnDamage(3);	
			gotHit = true;
			
			PE_PF = MasterConstList.ResourcePaths.GetGearPrefabByName("Bone Sword PE");
			Instantiate(Resources.Load(PE_PF), mousePos, Quaternion.Euler(305.0f, 90.0f, 270.0f));
			break;
		case ("Silver Longsword"):
			bossHealth = (BossHealth)gameObject.GetComponent("BossHealth");
			ts = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
			
			ts.GearUsed();
			bossHealth.OnDamage(8);	
			gotHit = true;
			
			PE_PF = MasterConstList.ResourcePaths.GetGearPrefabByName("Silver Sword PE");
			Instantiate(Resources.Load(PE_PF), mousePos, Quaternion.Euler(305.0f, 90.0f, 270.0f));
			break;
		case ("Fishing Net"):
			ts = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
			ts.GearUsed();
			
			float time = 3.0f;
			
			// The net is placed at the boss and not at the cursor, with z fixed at 5.5.
			mousePos = tr.position;
			mousePos.z = 5.5f;
			
			PE_PF = MasterConstList.ResourcePaths.GetGearPrefabByName("Fishing Net PE");
			GameObject net = (GameObject)Instantiate(Resources.Load(PE_PF), mousePos, Quaternion.Euler(270.0f, 0.0f, 0.0f));
			// Parenting makes the effect follow the boss; BuffDelayTimer removes it after 3 s
			// here, 7 s for the web and 8 s for the frost.
			net.transform.parent = tr;
			
			StartCoroutine(BuffDelayTimer(time, net));
			
			break;
		case ("Web"):
			ts = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
			ts.GearUsed();
			
			time = 7.0f;
			
			mousePos = tr.position;
			mousePos.z = 5.5f;
			
			PE_PF = MasterConstList.ResourcePaths.GetGearPrefabByName("Web PE");
			GameObject web = (GameObject)Instantiate(Resources.Load(PE_PF), mousePos, Quaternion.Euler(270.0f, 0.0f, 0.0f));
			web.transform.parent = tr;
			
			StartCoroutine(BuffDelayTimer(time, web));
			
			break;
		case ("Frost Wand"):
			ts = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
			ts.GearUsed();
			
			time = 8.0f;
			bossHealth = (BossHealth)gameObject.GetComponent("BossHealth");
			bossHealth.OnDamage(5);	
			gotHit = true;
			
			PE_PF = MasterConstList.ResourcePaths.GetGearPrefabByName("Frost Wand Burst PE");
			// The burst appears at the cursor position, while the lasting frost effect below sits
			// on the boss at z 4.5.
			Instantiate(Resources.Load(PE_PF), mousePos, Quaternion.Euler(270.0f, 0.0f, 0.0f));
			
			mousePos = tr.position;
			mousePos.z = 4.5f;
			
			PE_PF = MasterConstList.ResourcePaths.GetGearPrefabByName("Frost Wand PE");
			GameObject frost = (GameObject)Instantiate(Resources.Load(PE_PF), mousePos, Quaternion.identity);
			frost.transform.parent = tr;
			
			
			StartCoroutine(BuffDelayTimer(time, frost));
			
			break;
		}
		
	}
}
