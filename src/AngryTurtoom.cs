using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Turtle boss. Its behaviour runs as a loop of delayed DetermineAction calls: Movement until the
/// defence line, then Derp and Attack cycles.
/// </summary>
public class AngryTurtoom : BossMainAI//ThoughtTree
{
	//consts
	//how close to center of map
	private const float BOSS_WIDTH = 3f; //depends on width from your character model's center and your z plane
	/// <summary>
	/// This value is returned through GetExtra for the base class to use.
	/// </summary>
	private const float EXTRA = 35f; //add extra for collider
	
	//animations
	private enum anims {Idle, Walk, Attack, Hit, Death}
	private string[] animations;
	
	//structs
	private bool isPaused = false;
	private bool gotHit = false;
	private bool isDead = false;
	private bool arrived = false;
	private bool movementStarted = false; //used to restart movement if pause occurs
	private bool atk = false;
	public AudioClip clip; // boss death sound
	
	//components
	private BossMovement bossMove;
	private BossAttackTarget bossAttack;
	
	//dynamic members
	private string bossName = "Angry Turtoom";
	
	// Used for initialization
	private void Start()
	{
		animations = new string[]{"Turtoom@Idle", 
			"Turtoom@Walk", 
			"Turtoom@Attack",
			"Turtoom@Hit",
			"Turtoom@Death"};
		
		MasterConstList.BossStatConstants.bossStats stats = MasterConstList.BossStatConstants.BossStats.GetStatsByName(bossName);
		bossMove = (BossMovement)gameObject.GetComponent("BossMovement");
		bossAttack = (BossAttackTarget)gameObject.GetComponent("BossAttackTarget");
		
		//health component
		BossHealth bossHealth = (BossHealth)gameObject.GetComponent("BossHealth");
		bossHealth.SetupHealth(stats.MaxHealth, 0); // speed doesn't matter
		
		//movement component
		bossMove.Setup(stats.MovementSpeed, animations[(int)anims.Walk]);
		bossMove.MainHalt(false);
		// Setting this first makes the first Derp skip its resume-movement branch while Start is
		// already moving.
		movementStarted = true; //so doesnt call derp()
		
		//attack component
		bossAttack.Setup(stats.AttackSpeed, animations[(int)anims.Attack]);
		bossAttack.SetDamageStats(stats.DamageNSpread[0], stats.DamageNSpread[1]);
		
		//start action pattern
		DetermineAction("Derp"); //enough time to finish movement
		DetermineAction("Movement");
	}
	
	private void DetermineAction(string action)
	{
		// Delayed calls can land after death, so a dead boss stops the loop here.
		if (isDead) return; //if died during action delay
		if (isPaused)
		{
			// While paused, the same action is retried every second, so the loop survives the
			// pause.
			StartCoroutine(ActionDelay(1f, action));
			return;
		}
		AnimationTimer anim = (AnimationTimer)gameObject.GetComponent("AnimationTimer");
		
		//make boss callout
		BossCallout callout = (BossCallout)gameObject.GetComponent("BossCallout");
		callout.Callout();
		
		if (action == "Movement")
		{
			// It polls every 0.01 s until x passes 1.77, then halts and marks the boss as arrived.
			if (DoneMoving())
			{
				((BossMovement)gameObject.GetComponent("BossMovement")).MainHalt(true);
				arrived = true;
				movementStarted = false;
			}
			else
			{
				StartCoroutine(ActionDelay(0.01f, "Movement")); //check again in 1/100 seconds
			}
		}
		else if (action == "Attack")
		{
			//attack normally if facing defenses
			if (bossAttack.AttackSpeed == 0) //if stationary attack
			{
				if(!animation.IsPlaying(animations[(int)anims.Idle])) anim.PlayLoopAnimation(animations[(int)anims.Idle]);
				// "attack" other targets or wait until attack finishes, coroutine not necessary
				StartCoroutine(ActionDelay(1f, "Attack"));
				return;
			}
			
			// Without atk set, control goes back to Derp, which decides whether the barrier or
			// target permits attacking.
			if (!atk) //activate barrier first
			{
				StartCoroutine(ActionDelay(0.1f, "Derp"));
				return;
			}
			
			if (bossAttack.CoolingDown()) //if still cooling down
			{
				StartCoroutine(ActionDelay(1f, "Attack"));
			}
			else
			{
				// Attack returns its own delay until the next swing, which is 5 minus speed.
				float ret = bossAttack.Attack();
				StartCoroutine (ActionDelay(ret, "Attack"));
			}
		}
		else if (action == "Derp") //raise barrier, choose what to attack
		{
			// This path is for a boss that has stopped but not arrived, such as one halted by a
			// barrier or a net. A non-Tower target means a barrier, which gets attacked. Movement
			// resumes in every case.
			if (!arrived && !movementStarted)
			{
				if (bossAttack.TargetStr() != "Tower") //if fishing net or web, only state where movement is still called so doesn't attack Tower
				{
					atk = true;
					DetermineAction("Attack"); //cancel web from trapped units
				}
				movementStarted = true;
				DetermineAction("Movement"); //resume moving
			}
			else if (arrived) //go straight to attack
			{
				DetermineAction("Attack");
				atk = true; //attack barrier
				return;
			}
			StartCoroutine(ActionDelay(3f, "Derp"));
		}
	}
	
	
	
	private bool DoneMoving()
	{
		float defenseLine = 1.77f;
		if (transform.position.x > defenseLine) return true;
		
		return false;
	}
	
	public void AttackEffect()
	{
		//make some sounds
		SFXControl sounds = (SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl");
		sounds.PlaySound("Turtoom Attack");
		
		//cam shake
		Hashtable camArgs = new Hashtable();
		camArgs.Add("x", 0.1f);
		camArgs.Add("y", 0.1f);
		camArgs.Add("time", 0.4f);
		// iTween shakes the camera by 0.1 on x and y for 0.4 s.
		iTween.ShakePosition(Camera.mainCamera.gameObject, camArgs);
	}
	
	public override void Push()
	{
		((BossLinearMovement)gameObject.GetComponent("BossLinearMovement")).Push();
		// Being pushed back resets the state, so the Derp and Movement logic can restart the
		// approach.
		arrived = false;
		atk = false;
		movementStarted = false;
	}

	public override void Pause(bool pause)
	{
		isPaused = pause;
		bossMove.MainHalt(pause || arrived);
		movementStarted = bossMove.IsMoving();
		// Attacking is turned off while paused and back on when resumed, whatever it was before.
		atk = !pause;
	}

	// Animation is dependent on state, so they are both in here
	public override void HitAnimation()
	{
		//play turtoom hit animation on top of state
		if (isDead) return;
		
		string stateAnim = animations[(int)anims.Idle];
		if (bossMove.IsMoving())
		{
			stateAnim = animations[(int)anims.Walk];
		}
		else if (animation.IsPlaying(animations[(int)anims.Attack]))
		{
			stateAnim = animations[(int)anims.Attack];
		}
		
		((AnimationTimer)gameObject.GetComponent("AnimationTimer")).StartTimer(animations[(int)anims.Hit], stateAnim);
		// gotHit is set here, and in Activate, but never read.
		gotHit = true;
	}
	
	// kill boss animation
	public override void DeathAnimation()
	{
		GameSettings game = ((GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings"));
		isDead = true;
		atk = false;
		Transform t = transform;
		
		//check for treasure
		if (Treasure.RandomRoll(100))
		{
			string difficulty = game.userSettings.difficulty;
			// The boss always passes the outer roll of 100, then a difficulty-based roll picks a
			// scroll over gold. Example: Normal uses 20.
			int scrollDropValue = 40;
			
			if (difficulty == "Easy") scrollDropValue = 10;
			else if (difficulty == "Normal") scrollDropValue = 20;
			else if (difficulty == "Uber") scrollDropValue = 50;
			//check if scroll dropped
			if(Treasure.RandomRoll(scrollDropValue))
			{
				game.scrollsDropped_ELS++;
				
				Vector3 location = new Vector3(t.position.x-0.5f, t.position.y, t.position.z+0.01f);
				GameObject scroll = (GameObject)Instantiate(Resources.Load(MasterConstList.ResourcePaths.ScrollPrefab), 
				                                            location, Quaternion.Euler(-21,64,12));
				Scroll s = (Scroll)scroll.GetComponent("Scroll");
				s.SetScroll(bossName);
			}
			else
			{
				// drop gold
				int[] treasure = Treasure.TreasureDropped("Boss", 10);
				game.goldSeen_ELS++;
				game.userSettings.goldStacksSeen++;
				
				Vector3 location = new Vector3(t.position.x-0.5f, t.position.y, t.position.z+0.01f);
				string prefabName = MasterConstList.ResourcePaths.GetGoldPrefabByType(treasure[0]);
				GameObject gold = (GameObject)Instantiate(Resources.Load(prefabName),
				                                          location, Quaternion.Euler(15,0,0));
				Gold g = (Gold)gold.GetComponent("Gold");
				g.SetGold(treasure[1],treasure[0]);
			}
		}
		
		game.MobDied("Turtoom Boss", "Boss", bossName, 300);
		
		//play a sound
		SFXControl sounds = (SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl");
		sounds.PlaySound("Boss Death", clip, 1.7f);
		
		((AnimationTimer)gameObject.GetComponent("AnimationTimer")).StartTimer(animations[(int)anims.Death], "destroy");
		// The collider, movement and attack are removed at once, so nothing else moves or strikes
		// during the death animation.
		Destroy(collider);
		Destroy(bossMove);
		Destroy(bossAttack);
	}
	
	public override void BarrierUp(bool barrierUp)
	{
		// A raised barrier stops movement and enables attacks. Lowering it does the reverse.
		movementStarted = !barrierUp;
		atk = barrierUp;
	}
	
	public override float GetBossWidth()
	{
		return BOSS_WIDTH;
	}
	
	public override float GetExtra()
	{
		return EXTRA;
	}
	
	public override bool IsDead()
	{
		return isDead;
	}
	
	// Your Turn to reign, from outside
	public override void YourTurn(string action)
	{
		//nothing
	}
	
	private IEnumerator BuffDelayTimer(float time, string buffName, GameObject PE)
	{
		yield return new WaitForSeconds(time);
		
		if (PE != null)
		{
			Destroy (PE);
		}
		
		//perform buff
		switch (buffName)
		{
		case "Fishing Net":
			bossMove.Halt(false);
			break;
		case "Web":
			bossMove.Halt(false);
			break;
		case "Frost Wand":
			
			// Undoes the Frost Wand halving. The original speed comes back only if nothing changed
			// it during the 8 seconds.
			bossMove.MovementSpeed *= 2;
			bossAttack.AttackSpeed *= 2;
			break;
		}
	}
	
	private IEnumerator ActionDelay(float time, string action)
	{
		yield return new WaitForSeconds(time);
		DetermineAction(action);
	}
	
	public override void Activate(string name)
	{
		Transform t = transform;
		Vector3 gearLocation = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		string prefab;
		float delayTime;
		BossHealth health = (BossHealth)gameObject.GetComponent("BossHealth");
		ToolbarScript toolbar = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
		
		//only one buff per "frame"
		switch (name)
		{
		case "Shortsword": // considered item #1, no other items can follow
			toolbar.GearUsed();
			health.OnDamage(1);
			gotHit = true;
			prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Sword PE");
			Instantiate(Resources.Load(prefab), gearLocation, Quaternion.Euler(305,90,270));
			break;
			
		case "Bone Longsword": // considered item # 1, no other items can follow
			toolbar.GearUsed();
			health.OnDamage(3);
			gotHit = true;
			prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Bone Sword PE");
			Instantiate(Resources.Load(prefab), gearLocation, Quaternion.Euler(305,90,270));
			break;
			
		case "Silver Longsword": // considered item # 1, no other items can follow
			toolbar.GearUsed();
			health.OnDamage(8);
			gotHit = true;
			prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Silver Sword PE");
			Instantiate(Resources.Load(prefab), gearLocation, Quaternion.Euler(305,90,270));
			break;
			
		case "Fishing Net": // considered item #2, no other items can follow
			toolbar.GearUsed();
			delayTime = 3f;
			gearLocation = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			gearLocation.z = 15.5f;
			prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Fishing Net PE");
			GameObject FN = (GameObject)Instantiate(Resources.Load(prefab), gearLocation, Quaternion.Euler(270,0,0));
			FN.transform.parent = t;
			// A net halts the boss for 3 s and a web for 7 s. BuffDelayTimer then removes the
			// effect and resumes.
			bossMove.Halt(true);
			StartCoroutine(BuffDelayTimer(delayTime, name, FN));
			break;
			
		case "Web": // considered item #2, no other items can follow
			toolbar.GearUsed();
			delayTime = 7f;
			gearLocation = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			gearLocation.z = 15.5f;
			prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Web PE");
			GameObject web = (GameObject)Instantiate(Resources.Load(prefab), gearLocation, Quaternion.Euler(270,0,0));
			web.transform.parent = t;
			bossMove.Halt(true);
			StartCoroutine(BuffDelayTimer(delayTime, name, web));
			break;
			
		case "Frost Wand": // considered item # 2, no other items can follow
			toolbar.GearUsed();
			delayTime = 8f;
			health.OnDamage(5);
			gotHit = true;
			prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Frost Wand Burst PE");
			Instantiate(Resources.Load(prefab), gearLocation, Quaternion.Euler(270,0,0));
			
			gearLocation = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			gearLocation.z = 4.5f;
			prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Frost Wand PE");
			GameObject FW = (GameObject)Instantiate(Resources.Load(prefab), gearLocation, Quaternion.identity);
			FW.transform.parent = t;
			// These speeds are halved for 8 s. BuffDelayTimer doubles them back afterwards.
			bossMove.MovementSpeed /= 2;
			bossAttack.AttackSpeed /= 2;
			StartCoroutine(BuffDelayTimer(delayTime, name, FW));
			break;
			
		default:
			break;
		}
	}
}
