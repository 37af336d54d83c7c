/*
 * A ranged boss that, 3 seconds after Start, walks right in Update until it passes a stop x, then
 * after a per-instance delay enters an attack loop run by DetermineAction and its coroutines. Each
 * attack waits 1 second in DelayedAttackAnim, fires through BossAttackTarget, and schedules the
 * next "Attack" using the cooldown that Attack returns. The atk flag gates firing; Derp, Pause and
 * BarrierUp set it. There is no movement component, so player gear only deals damage or slows
 * attack speed.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Lesbos vs Elsinore Level BOSS TIER: 3
/// </summary>
public class TheObliterati : BossMainAI {
	private const float BOSS_WIDTH = 3f;
	private const float EXTRA = 35f;
	private enum anims{Idle, Walk, Attack, Hit, Death}
	private string bossName = "The Obliterati";	//should be the same name used to store boss stats in MasterConstList for easy finding
	private bool isPaused = false;
	private bool isDead = false;
	
	/// <summary>
	/// True once the stop x is reached; Update clears it while walking, and Derp waits for it.
	/// </summary>
	private bool arrived = false;
	/// <summary>
	/// Only when true does "Attack" fire; otherwise the loop falls back to "Derp".
	/// </summary>
	private bool atk = false;
	public GameObject deathPE;
	public AudioClip clip;
	private bool startWalking = false;
	private string[] animations;
	private BossAttackTarget bossAttack;
	
	/// <summary>
	/// The callout plays here and again on every DetermineAction call.
	/// </summary>
	void Start(){					//setup
		this.animations = new string[]{"TheObliterator@Idle", "TheObliterator@Walk", "TheObliterator@Attack", "TheObliterator@Hit", "TheObliterator@Death"};
		MasterConstList.BossStatConstants.bossStats stats = MasterConstList.BossStatConstants.BossStats.GetStatsByName(this.bossName); //getting boss info
		this.bossAttack = (BossAttackTarget)gameObject.GetComponent("BossAttackTarget");		//setting attack speed
		((BossHealth)gameObject.GetComponent("BossHealth")).SetupHealth(stats.MaxHealth,0);	//setting health
		this.bossAttack.Setup(stats.AttackSpeed, this.animations[(int)anims.Attack]);	//setting the bosses movement anim to 'walking during setup to reduce load
		this.bossAttack.SetDamageStats(stats.DamageNSpread[0], stats.DamageNSpread[1]);	//set the boss damage now that its setup here
		
		StartCoroutine(StartWalking());
		((BossCallout)gameObject.GetComponent("BossCallout")).Callout();
	}
	/// <summary>
	/// Translate moves him 1 unit per second to the right in local space. On arrival, instances
	/// named _2 wait 4 seconds and _3 wait 5 seconds, while all others wait 0, so their attacks
	/// start at different times.
	/// </summary>
	void Update(){
		if(startWalking && !isPaused){
			if(!DoneMoving()){
				Transform t = transform;
				t.Translate(Vector3.right * Time.deltaTime);
				arrived = false;
			}else if(!arrived){
				arrived = true;
				float delay;
				switch(gameObject.name){
				case "BOSS_Prefab_Enemy_TheObliterati(Clone)_2":
						delay = 4f;
					break;
				case "BOSS_Prefab_Enemy_TheObliterati(Clone)_3":
						delay = 5f;
					break;
				default:
					delay = 0f;
					break;
				}
				StartCoroutine(ActionDelay(delay, "Derp"));	//arbitrary number
			}
		}
	}
	private void DetermineAction(string action){
		if(!isDead){
			if(!isPaused){
				AnimationTimer myAT = (AnimationTimer)gameObject.GetComponent("AnimationTimer");
				
				((BossCallout)gameObject.GetComponent("BossCallout")).Callout();
				
				if(action == "Attack"){
					// At zero attack speed he idles and retries every second.
					if(bossAttack.AttackSpeed == 0){
						if(!animation.IsPlaying(animations[(int)anims.Idle])){
							myAT.PlayLoopAnimation(animations[(int)anims.Idle]);
						}
						StartCoroutine(ActionDelay(1f, "Attack"));	//seconds
					}
					else if(atk){//if he's supposed to attack
						// Polls every 0.1 seconds until the cooldown ends, then begins the
						// wind-up.
						if(bossAttack.CoolingDown()){
							StartCoroutine(ActionDelay(0.1f, "Attack"));	//seconds
						}else{
							StartCoroutine(DelayedAttackAnim(1f));
						}
					}
					else{
						// With atk false, Derp runs again 0.1 seconds later. Because Derp calls
						// "Attack" before setting atk, the first pass after arrival comes back
						// through here once, and the next pass attacks.
						StartCoroutine(ActionDelay(0.1f, "Derp"));	//seconds
					}
				}
				else if(action == "Derp"){
					if(arrived){
						DetermineAction("Attack");
						atk = true;
					}else{
						StartCoroutine(ActionDelay(3f, "Derp"));	//seconds
					}
				}
			}else{
				StartCoroutine(ActionDelay(1f, action));	//seconds
			}
		}
	}
	
	/// <summary>
	/// The stop mark is x = -9.61, or -6.5 for the _3 instance; movement is done once x is past it.
	/// </summary>
	private bool DoneMoving(){
		float toThisX = -9.61f;
		if(gameObject.name == "BOSS_Prefab_Enemy_TheObliterati(Clone)_3"){
			toThisX = -6.5f;
		}
		if(transform.position.x > toThisX){
			return true;
		}	
		return false;
	}
	/// <summary>
	/// The 1-second wind-up before the attack; the cooldown returned by Attack sets when the next
	/// attack starts.
	/// </summary>
	private IEnumerator DelayedAttackAnim(float time){
		AnimationTimer animTime = (AnimationTimer)gameObject.GetComponent("AnimationTimer");
		yield return new WaitForSeconds(time);
		// A pause holds the wind-up, and a death during it ends the attack.
		while(isPaused){ yield return new WaitForSeconds(0.01f); }
		if(isDead){ yield break; }
		animTime.PlayLoopAnimation(animations[(int)anims.Attack]);
		float cooldown = bossAttack.Attack();
		StartCoroutine(ActionDelay(cooldown, "Attack"));	//seconds
	}
	
	public override void Push(){}
	
	/// <summary>
	/// Unpausing sets atk to true whatever BarrierUp last set. Every BProjectile is paused too, and
	/// any exception from one without a BossProjectile component is ignored.
	/// </summary>
	public override void Pause (bool pause){
		this.isPaused = pause;
		this.atk = !pause;
		((BossRangedAttack)gameObject.GetComponent("BossRangedAttack")).Pause(pause);
		GameObject[] projectiles = GameObject.FindGameObjectsWithTag("BProjectile");
		foreach(GameObject projectile in projectiles){
			try{
				BossProjectile bossProjectile = (BossProjectile)projectile.GetComponent("BossProjectile");
				bossProjectile.Pause(pause);
			}
			catch(System.Exception){
			}
		}
	}
	
	/// <summary>
	/// A hit never interrupts a playing attack animation.
	/// </summary>
	public override void HitAnimation(){
		if(!isDead){
			string nextAnim = animations[(int)anims.Idle];
			if(animation.IsPlaying(animations[(int)anims.Attack])){
				return;
			}
			else{
				nextAnim = animations[(int)anims.Idle];
			}
			((AnimationTimer)gameObject.GetComponent("AnimationTimer")).StartTimer(animations[(int)anims.Hit], nextAnim);
		}
	}
	
	/// <summary>
	/// atk is cleared so no pending coroutine fires again. The scroll and gold odds follow the same
	/// difficulty table: Easy 10, Normal 20, Uber 50, and 40 otherwise.
	/// </summary>
	public override void DeathAnimation(){
		//announce death to game settings
		GameSettings gameSettings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
		this.isDead = true;
		this.atk = false;
		Transform t = transform;
		//spawn treasure stuffs here...
		//spawn gold
		if(Treasure.RandomRoll(100)){
			//choose a piece of treasure
			string dif = gameSettings.userSettings.difficulty;
			int chance = 40;
			if(dif == "Easy"){ chance = 10; }
			else if(dif == "Normal"){ chance = 20; }
			else if(dif == "Uber"){ chance = 50; }
			if(Treasure.RandomRoll(chance)){
				//drop a scroll
				gameSettings.scrollsDropped_ELS++;
				Vector3 scrollPos = new Vector3(t.position.x - 0.5f, t.position.y, t.position.z + 0.01f);
				GameObject tempScroll =(GameObject) Instantiate(Resources.Load(MasterConstList.ResourcePaths.ScrollPrefab), scrollPos, Quaternion.Euler(-21, 64, 12));
				
				Scroll scroll = (Scroll)tempScroll.GetComponent("Scroll");
				
				scroll.SetScroll(bossName);
			}else{
				//get a random gold type and amount
				int[] goldPicked = Treasure.TreasureDropped("Boss",10);
				
				gameSettings.goldSeen_ELS++;
				gameSettings.userSettings.goldStacksSeen++;
				Vector3 goldPos = new Vector3(t.position.x - 0.5f, t.position.y, t.position.z + 0.01f);
				
				string goldPrefab = MasterConstList.ResourcePaths.GetGoldPrefabByType(goldPicked[0]);
				
				GameObject tempGold =(GameObject) Instantiate(Resources.Load(goldPrefab), goldPos, Quaternion.Euler(15,0,0));
				Gold goldScript = (Gold)tempGold.GetComponent("Gold");
				goldScript.SetGold(goldPicked[1], goldPicked[0]);
			}
		}
		//END OF TREASURE STUFF
		gameSettings.MobDied("Void", "Boss", bossName, 1000);
		((AnimationTimer)gameObject.GetComponent("AnimationTimer")).StartTimer(animations[(int)anims.Death], "destroy");
		// The death effect is placed 1 unit further along z than the boss.
		Instantiate(deathPE, new Vector3(t.position.x,t.position.y,t.position.z+1), Quaternion.Euler(270,0,0));
		((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound("Boss Death", clip);
		Destroy(collider);
		Destroy(bossAttack);
	}
	public override void BarrierUp(bool barrierUp){this.atk = barrierUp;}
	public override float GetBossWidth(){return BOSS_WIDTH;}
	public override float GetExtra(){return EXTRA;}
	public override bool IsDead(){return this.isDead;}
	/// <summary>
	/// Empty, because Update and the boss's own coroutines drive this loop.
	/// </summary>
	public override void YourTurn(string action){}
	
	/// <summary>
	/// Only Frost needs undoing, by doubling attack speed back; Net and Web only remove their
	/// effect object.
	/// </summary>
	private IEnumerator BuffDelayTimer(float time, string buffName, GameObject PE){
		yield return new WaitForSeconds(time);
		if(PE != null){Destroy(PE);}
		switch(buffName){
		case "Frost Wand":
			bossAttack.AttackSpeed *= 2;
			break;
		}
	}
	private IEnumerator ActionDelay(float time, string action){
		yield return new WaitForSeconds(time);
		DetermineAction(action);
	}
	
	private IEnumerator StartWalking(){
		yield return new WaitForSeconds(3f);
		startWalking = true;
	}
	
	/// <summary>
	/// Net and Web apply no halt here, only a timed effect. Frost deals 5 damage and halves attack
	/// speed for 8 seconds, e.g. from 2 to 1, and back to 2 afterwards.
	/// </summary>
	public override void Activate (string name){		
		Transform t = transform;
		Vector3 spawnPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		string prefabPath;
		float timeLimit;
		BossHealth health = (BossHealth)gameObject.GetComponent("BossHealth");
		GameObject toolbarControl = GameObject.FindWithTag("Toolbar");
		ToolbarScript toolbarScript = (ToolbarScript)toolbarControl.GetComponent("ToolbarScript");
		//IMPLEMENTED GEAR IN HERE
		switch(name){
		case "Shortsword":
			toolbarScript.GearUsed();
			health.OnDamage(1);
			prefabPath = MasterConstList.ResourcePaths.GetGearPrefabByName("Sword PE");
			Instantiate(Resources.Load(prefabPath), spawnPos, Quaternion.Euler(305, 90, 270));
			break;
		case "Bone Longsword":
			toolbarScript.GearUsed();
			health.OnDamage(3);
			prefabPath = MasterConstList.ResourcePaths.GetGearPrefabByName("Bone Sword PE");
			Instantiate(Resources.Load(prefabPath), spawnPos, Quaternion.Euler(305, 90, 270));
			break;
		case "Silver Longsword":
			toolbarScript.GearUsed();
			health.OnDamage(8);
			prefabPath = MasterConstList.ResourcePaths.GetGearPrefabByName("Silver Sword PE");
			Instantiate(Resources.Load(prefabPath), spawnPos, Quaternion.Euler(305, 90, 270));
			break;
		case "Fishing Net":
			toolbarScript.GearUsed();
			timeLimit = 3f; //seconds
			spawnPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			spawnPos.z = 15.5f;
			prefabPath = MasterConstList.ResourcePaths.GetGearPrefabByName("Fishing Net PE");
			GameObject netVfx = (GameObject)Instantiate(Resources.Load(prefabPath), spawnPos, Quaternion.Euler(270, 0, 0));
			netVfx.transform.parent = t;
			StartCoroutine(BuffDelayTimer(timeLimit, name, netVfx));
			break;
		case "Web":
			toolbarScript.GearUsed();
			timeLimit = 7f; //seconds
			spawnPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			spawnPos.z = 15.5f;
			prefabPath = MasterConstList.ResourcePaths.GetGearPrefabByName("Web PE");
			GameObject webVfx = (GameObject)Instantiate(Resources.Load(prefabPath), spawnPos, Quaternion.Euler(270, 0, 0));
			webVfx.transform.parent = t;
			StartCoroutine(BuffDelayTimer(timeLimit, name, webVfx));
			break;
		case "Frost Wand":
			toolbarScript.GearUsed();
			timeLimit = 8f; //seconds
			health.OnDamage(5);
			prefabPath = MasterConstList.ResourcePaths.GetGearPrefabByName("Frost Wand Burst PE");
			Instantiate(Resources.Load(prefabPath), spawnPos, Quaternion.Euler(270, 0, 0));
			spawnPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			spawnPos.z = 4.5f;
			prefabPath = MasterConstList.ResourcePaths.GetGearPrefabByName("Frost Wand PE");
			GameObject frostVfx = (GameObject)Instantiate(Resources.Load(prefabPath), spawnPos, Quaternion.identity);
			frostVfx.transform.parent = t;
			bossAttack.AttackSpeed /= 2;
			StartCoroutine(BuffDelayTimer(timeLimit, name, frostVfx));
			break;
		default:
			break;
		}
	}
}
