/*
 * A boss AI that runs a loop of string-named actions through DetermineAction, where each action
 * either calls the next one directly, schedules it with the ActionDelay coroutine, or hands a
 * destination and follow-up action to BossMovement.SetNextMove. The loop recruits a ShieldMinion
 * leader, waits until EventTrigger reports the shield regenerated, moves to a random spot, waits
 * for the shield to arrive, pauses to "Derp", then either attacks or moves again. Outside code
 * feeds it through YourTurn, EventTrigger (shield and hit events), Pause and Activate (player
 * gear, whose timed debuffs BuffDelayTimer undoes).
 */
using UnityEngine;
using System.Collections;

///<summary>Besos vs Elsinore Level BOSS TIER: 1</summary>
public class Thargor : BossMainAI {
	private const float BOSS_WIDTH = 3f;
	private const float EXTRA = 35f;
	/// <summary>
	/// Events handled by EventTrigger; the three shield events set the shieldOn and shieldArrived
	/// flags that the action loop polls.
	/// </summary>
	public enum Trigger{OnHit, ShieldDepleated, ShieldRegenerated, ShieldArrived}
	private enum anims{Idle, Walk, Attack, Hit, Death}
	private string bossName = "Thargor";	//should be the same name used to store boss stats in MasterConstList for easy finding
	
	private BossMovement bossMove;
	private BossAttackTarget bossAttack;

	/// <summary>
	/// While true, DetermineAction re-schedules the same action every second instead of dropping
	/// it, so the loop resumes where it stopped.
	/// </summary>
	public bool isPaused = false;
	
	private bool isDead = false;
	
	/// <summary>
	/// Changed only through ShieldOn, from EventTrigger; read by "Move Shield", "Regenerate Shield"
	/// and "Wait For Shield" to decide whether to recruit, wait or move.
	/// </summary>
	private bool shieldOn = false;
	public AudioClip clip;

	/// <summary>
	/// Extra seconds added to the next Derp thinking time and then reset to 0; OnHit currently adds
	/// 0 on every difficulty.
	/// </summary>
	public float derpExtension = 0f;
	private bool shieldArrived = false;
	
	/// <summary>
	/// Percentage points added to the Derp attack rolls; OnHit raises it and a landed attack resets
	/// it to 0.
	/// </summary>
	public float increasedChangeToAttack = 0f;
	
	//shield stuff
	public GameObject shieldLeader;//first shield on the right
	public GameObject shieldMinionPrefab;
	
	/// <summary>
	/// Records every action passed to DetermineAction, even when dead or paused.
	/// </summary>
	public string currentAction = string.Empty;
	
	private string[] animations;
	
	/// <summary>
	/// Components are fetched before any Setup call, and the first action waits 3 seconds before
	/// the loop starts.
	/// </summary>
	void Start(){					//setup
		this.animations = new string[]{"Thargor@Idle", "Thargor@Walk", "Thargor@Attack", "Thargor@Hit", "Thargor@Death"};
		MasterConstList.BossStatConstants.bossStats stats = MasterConstList.BossStatConstants.BossStats.GetStatsByName(this.bossName); //getting boss info
		this.bossMove = (BossMovement)gameObject.GetComponent("BossMovement");				//setting movement speed
		this.bossAttack = (BossAttackTarget)gameObject.GetComponent("BossAttackTarget");		//setting attack speed
		((BossHealth)gameObject.GetComponent("BossHealth")).SetupHealth(stats.MaxHealth,0);	//setting health
		this.bossMove.Setup(stats.MovementSpeed, this.animations[(int)anims.Walk]);
		this.bossMove.MainHalt(false);	//not main-halted until paused, so a net or web lets him go when it ends
		this.bossAttack.Setup(stats.AttackSpeed, this.animations[(int)anims.Attack]);	//setting the bosses movement anim to 'walking during setup to reduce load
		this.bossAttack.SetDamageStats(stats.DamageNSpread[0], stats.DamageNSpread[1]);	//set the boss damage now that its setup here
		
		StartCoroutine(ActionDelay(3f, "Start"));
	}
	/// <summary>
	/// Central dispatcher; an action string matching no branch does nothing and ends the chain.
	/// </summary>
	private void DetermineAction(string action){
		currentAction = action;
		if(!isDead){
			if(!isPaused){
				AnimationTimer myAT = (AnimationTimer)gameObject.GetComponent("AnimationTimer");
				Transform t = transform;
				
				if(action == "Start"){
					// The opening move walks 7 units right on x, then continues with "Move
					// Shield".
					bossMove.SetNextMove(new Vector3(t.position.x + 7, t.position.y, t.position.z), "Move Shield");
				}
				else if(action == "Attack"){
					// Out of range, "Setup Attack" moves him to a valid attack spot and retries
					// "Attack" from there.
					if(CloseEnoughToAttack()){
						increasedChangeToAttack = 0f;	//reset increased chance because i thought it was a grand idea for the boss to be able to never go back to normal after being hit
						bossAttack.Attack ();
						myAT.PlayQueued(animations[(int)anims.Idle]);
						StartCoroutine(ActionDelay(0.5f, "Move"));
					}
					else{
						DetermineAction("Setup Attack");
					}
				}
				else if(action == "Derp"){
					float thinkingTime = 1.0f;
					myAT.PlayLoopAnimation(animations[(int)anims.Idle]);
					string newAction = "Move";
					// Example: at y >= -1 with a bonus of 20, the first roll (1..100) wins on 50
					// or less, a 50% chance; if it fails, a second roll against the bonus alone
					// wins 20%, so the total is 60%. Below y = -1, only the second roll applies,
					// giving 20%.
					if(t.position.y >= -1.0f && Random.Range(1,101) <= (30+increasedChangeToAttack)){
						newAction = "Attack";
					}else if(Random.Range(1,101) <= increasedChangeToAttack){
						newAction = "Attack";
					}
					StartCoroutine(ActionDelay(thinkingTime + derpExtension, newAction));	//seconds
					derpExtension = 0f;
				}
				else if(action == "Move"){
					// The random destination is followed by "Move Shield", so the shield is
					// repositioned after every move.
					Vector3 newPos = DetermineDestination();
					bossMove.SetNextMove(newPos, "Move Shield");
				}
				else if(action == "Setup Attack"){
					string newAction = "Attack";
					// The target is x = 0.1 with y between -1 and 2, which always passes
					// CloseEnoughToAttack; z is derived from y.
					Vector3 newPos = new Vector3();
					newPos.x = 0.1f;
					newPos.y = Random.Range(-1f,2f);
					newPos.z = MasterConstList.SizeConstants.GetZPlaneByY(newPos.y);
					bossMove.SetNextMove(newPos, newAction);
				}
				else if(action == "Move Shield"){
					myAT.PlayLoopAnimation(animations[(int)anims.Idle]);
					// Cleared so "Wait For Shield" waits for a fresh ShieldArrived event rather
					// than an earlier one.
					shieldArrived = false;
					if(!shieldOn){
						//recruit new shield
						DetermineAction ("Recruit Shield");
					}
					else{
						//tell shield to move there
						shieldLeader.GetComponent<ShieldMinion>().MoveShield();
						
						//wait for determine action of shield movement
						DetermineAction("Wait For Shield");
					}
				}
				else if(action == "Recruit Shield"){
					// New shields always spawn off to the left at x = -13, y = 0.
					Vector3 shieldPos = new Vector3(-13, 0, MasterConstList.SizeConstants.GetZPlaneByY(0));
					//Spawn new shields!
					shieldLeader = null;
					// The previous leader reference is simply dropped here, not destroyed.
					shieldLeader = (GameObject)Instantiate(shieldMinionPrefab, shieldPos, Quaternion.Euler(0f, 65f, 0f));
					shieldLeader.GetComponent<ShieldMinion>().Birth(this.gameObject, "ShieldLeader");
					shieldLeader.GetComponent<ShieldMinion>().LeaderRecruit(shieldMinionPrefab);
					shieldArrived = false;//not needed really
					// Polls each second until ShieldRegenerated sets shieldOn, recruiting again if
					// the leader has been destroyed in the meantime, then moves.
					DetermineAction("Regenerate Shield");
				}
				else if(action == "Regenerate Shield"){
					if(!shieldOn){
						if(shieldLeader == null){
							DetermineAction("Recruit Shield");
						}else{
							StartCoroutine(ActionDelay(1f, "Regenerate Shield"));	//seconds
						}
					}else{
						DetermineAction("Move");
					}
				}
				else if(action == "Wait For Shield"){
					// Polls each second; if the shield is depleted while waiting, a new one is
					// recruited after 1 second.
					if(shieldArrived){
						DetermineAction("Derp");
					}
					else{
						if(!shieldOn){
							StartCoroutine(ActionDelay(1f, "Recruit Shield"));	//seconds
						}else{
							StartCoroutine(ActionDelay(1f, "Wait For Shield"));	//seconds
						}
					}
				}
			}else{
				StartCoroutine(ActionDelay(1f, action));	//seconds
			}
		}
	}
	
	/// <summary>
	/// True only when x is in [-11, 0] and y is in [-8, 2].
	/// </summary>
	private bool CheckBounds(Vector3 position){
		if(position.y > 2 || position.x < -11|| position.y < -8|| position.x > 0){
			return false;
		}
		return true;
	}
	/// <summary>
	/// In range only when y &gt;= -1 and x &gt;= 0.
	/// </summary>
	private bool CloseEnoughToAttack(){
		Transform t = transform;
		//is the boss close enough in Y?
		if(t.position.y < -1.0f){
			return false;
		}
		//is the boss close enough in X?
		if(t.position.x < 0){
			return false;
		}
		//close enough! :D
		return true;
	}
	/// <summary>
	/// Integer Random.Range excludes its maximum, so x is -11..-1 and y is -8..1, always inside
	/// CheckBounds; z follows from y.
	/// </summary>
	private Vector3 DetermineDestination(){
		Vector3 newPos = transform.position;
		newPos.x = Random.Range(-11, 0);
		newPos.y = Random.Range(-8, 2);
		newPos.z =  MasterConstList.SizeConstants.GetZPlaneByY(newPos.y);
		return newPos;
	}
	
	public override void Push(){}
	
	/// <summary>
	/// Pause spreads to movement, special movement and the shield leader.
	/// </summary>
	public override void Pause (bool pause){
		this.isPaused = pause;
		bossMove.MainHalt(pause);
		gameObject.GetComponent<BossSpecialMovement>().Pause(pause);
		// shieldLeader is only assigned after "Recruit Shield" has run, and is gone once the
		// shield is depleted.
		if(shieldLeader != null) shieldLeader.GetComponent<ShieldMinion>().Pause(pause);
	}
	
	/// <summary>
	/// Hits register only while alive and standing still; the Hit animation plays, then idle, and
	/// OnHit raises the attack bonus.
	/// </summary>
	public override void HitAnimation(){
		if(!isDead && !bossMove.IsMoving()){
			string nextAnim = animations[(int)anims.Idle];
			if(bossMove.IsMoving()){
				nextAnim = animations[(int)anims.Walk];
			}
			else{
				nextAnim = animations[(int)anims.Idle];
			}
			((AnimationTimer)gameObject.GetComponent("AnimationTimer")).StartTimer(animations[(int)anims.Hit], nextAnim);
			
			//EventTracker
			EventTrigger(Trigger.OnHit);
		}
	}
	
	/// <summary>
	/// isDead is set first so every pending ActionDelay finds the boss dead and stops. The scroll
	/// chance passed to RandomRoll is Easy 10, Normal 20, Uber 50, and 40 for any other setting;
	/// otherwise gold drops, with goldPicked[0] as its type and goldPicked[1] as its amount.
	/// </summary>
	public override void DeathAnimation(){
		//announce death to game settings
		GameSettings gameSettings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
		this.isDead = true;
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
		gameSettings.MobDied("Thargor", "Boss", bossName, 300);
		//play sound
		((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound("Boss Death", clip);
		
		((AnimationTimer)gameObject.GetComponent("AnimationTimer")).StartTimer(animations[(int)anims.Death], "destroy");
		// Removing the collider, movement and attack components stops further hits, moves and
		// attacks while the death animation runs.
		Destroy(collider);
		Destroy(bossMove);
		Destroy(bossAttack);
	}
	public override void BarrierUp(bool barrierUp){}
	public override bool IsDead(){return this.isDead;}
	public override float GetBossWidth(){return 0;}
	public override float GetExtra(){return 0;}
	
	/// <summary>
	/// Entry point for outside callers into the action loop.
	/// </summary>
	public override void YourTurn(string action){
		DetermineAction(action);
	}
	public void ShieldOn(bool on){
		this.shieldOn = on;
	}
	
	///<summary>Use this to do stuff when Events occur</summary>
	public void EventTrigger(Trigger trigger){
		//getDifficultySetting
		string difficulty = GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>().userSettings.difficulty;
		switch(trigger){
		case Trigger.OnHit:
			float alteredDerp = 0;
			float alteredAtk = 10;
			
			//increase for the difficulty setting
			if(difficulty == "Easy"){
				alteredDerp = 0f;
				alteredAtk = 5f;
			}else if(difficulty == "Hard"){
				alteredDerp = 0f;
				alteredAtk = 20f;
			}else if(difficulty == "Uber"){
				alteredDerp = 0f;
				alteredAtk = 30f;
			}
			derpExtension += alteredDerp;
			increasedChangeToAttack += alteredAtk;
			break;
		case Trigger.ShieldDepleated:
			ShieldOn(false);
			break;
		case Trigger.ShieldRegenerated:
			ShieldOn(true);
			break;
		case Trigger.ShieldArrived:
			shieldArrived = true;
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// After the time limit, removes the effect object and undoes the debuff: Net and Web un-halt
	/// movement, and Frost doubles the speeds back, e.g. 2 to 4.
	/// </summary>
	private IEnumerator BuffDelayTimer(float time, string buffName, GameObject PE){
		yield return new WaitForSeconds(time);
		if(PE != null){Destroy(PE);}
		switch(buffName){
		case "Fishing Net":
			bossMove.Halt(false);
			break;
		case "Web":
			bossMove.Halt(false);
			break;
		case "Frost Wand":
			bossMove.MovementSpeed *= 2;
			bossAttack.AttackSpeed *= 2;
			break;
		}
	}
	private IEnumerator ActionDelay(float time, string action){
		yield return new WaitForSeconds(time);
		DetermineAction(action);
	}
	
	/// <summary>
	/// Gear strikes at the mouse's world position. Swords deal 1, 3 or 8 damage; Net halts him for
	/// 3 seconds and Web for 7; Frost deals 5 damage and halves movement and attack speed for 8
	/// seconds. The effect objects are parented to him so they follow him.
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
			// The net is placed at a fixed depth of 15.5 instead of the camera-derived z.
			spawnPos.z = 15.5f;
			prefabPath = MasterConstList.ResourcePaths.GetGearPrefabByName("Fishing Net PE");
			GameObject netVfx = (GameObject)Instantiate(Resources.Load(prefabPath), spawnPos, Quaternion.Euler(270, 0, 0));
			netVfx.transform.parent = t;
			bossMove.Halt(true);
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
			bossMove.Halt(true);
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
			bossMove.MovementSpeed /= 2;
			bossAttack.AttackSpeed /= 2;
			StartCoroutine(BuffDelayTimer(timeLimit, name, frostVfx));
			break;
		default:
			break;
		}
	}
}
