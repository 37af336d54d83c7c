/*
 * Runs a boss that moves through BossMovement until x passes 1.77, then attacks in a loop of
 * delayed DetermineAction calls. Arrival is checked by a Movement action that re-polls every 0.01
 * s. Start queues Derp and Movement. Derp is the recovery step: every 3 s it restarts movement or
 * attacking, depending on the flags arrived, movementStarted and atk. Push, Pause, BarrierUp and
 * the gear in Activate change those flags, and BuffDelayTimer reverses each gear effect once its
 * time runs out.
 */
using UnityEngine;
using System.Collections;
using MasterConstList;
using MasterConstList.BossStatConstants;

public class MasterVoidMinion : BossMainAI
{
	private bool isPaused;
	private bool gotHit;
	private bool isDead;
	private bool arrived;
	private bool movementStarted;
	private bool atk;

	private string bossName = "Master Void Minion";

	private string[] animations;
	private enum anims
	{
		Idle = 0, Walk = 1, Attack = 2, Hit = 3, Death = 4
	}

	public AudioClip clip;

	//--------------------------------------------
	private const float BOSS_WIDTH = 3f;
	/// <summary>
	/// BOSS_WIDTH and EXTRA are returned as-is by GetBossWidth and GetExtra.
	/// </summary>
	private const float EXTRA = 35f; //width under

	/// <summary>
	/// When assigned, this effect is spawned repeatedly while the attack animation plays.
	/// </summary>
	public GameObject atkPE;
	//--------------------------------------------

	private BossMovement bossMove;
	private BossAttackTarget bossAttack;

	/// <summary>
	/// movementStarted is set before Derp runs, so the first Derp skips its start branch and only
	/// reschedules itself 3 s later, while Movement starts polling.
	/// </summary>
	void Start()
	{
		animations = new string[]{"MasterVoidMinion@Idle", "MasterVoidMinion@Walk", "MasterVoidMinion@Attack", "MasterVoidMinion@Hit", "MasterVoidMinion@Death"};
		bossStats stats = BossStats.GetStatsByName(bossName);
		bossMove = (BossMovement)gameObject.GetComponent("BossMovement");
		bossAttack = (BossAttackTarget)gameObject.GetComponent("BossAttackTarget");

		//set health
		BossHealth health = (BossHealth)gameObject.GetComponent("BossHealth");
		health.SetupHealth(stats.MaxHealth);

		//set communications
		BossCommunications bco = (BossCommunications)gameObject.GetComponent("BossCommunications");
		bco.Setup(bossName);

		//set movement
		bossMove.Setup(stats.MovementSpeed, animations[1]);
		bossMove.MainHalt(false);
		movementStarted = true;

		//set melee attack
		bossAttack.Setup(stats.AttackSpeed, animations[2]);
		bossAttack.SetDamageStats(stats.DamageNSpread[0], stats.DamageNSpread[1]);

		DetermineAction("Derp");
		DetermineAction("Movement");

		if(gotHit){} 
	}

	void DetermineAction(string action)
	{
		if(isDead) //all async waits that call this have to return if something has died in the meantime
		{
			return;
		}
		if(isPaused)
		{
			// While paused, the same action is retried every second so the chain survives the
			// pause.
			StartCoroutine(ActionDelay(1f, action));
		}
		else
		{
			AnimationTimer at = (AnimationTimer)gameObject.GetComponent("AnimationTimer");

			BossCallout bc = (BossCallout)gameObject.GetComponent("BossCallout");
			bc.Callout();

			// Polls every 0.01 s until past the stop point, then halts the movement component and
			// marks the boss as arrived.
			if(action == "Movement")
			{
				if(!DoneMoving())
				{
					StartCoroutine(ActionDelay(0.01f, "Movement"));
				}
				else
				{
					//at spot
					BossMovement bm = (BossMovement)gameObject.GetComponent("BossMovement");
					bm.MainHalt(true);
					arrived = true;
					movementStarted = false;
				}
			}
			else if(action == "Attack")
			{
				// An AttackSpeed of exactly zero means the boss idles and checks again each
				// second.
				if(bossAttack.AttackSpeed == 0f)
				{
					//idle
					if(!animation.IsPlaying(animations[0]))
					{
						at.PlayLoopAnimation(animations[0]);
					}
					StartCoroutine(ActionDelay(1f, "Attack"));
				}
				else
				{
					if(!atk)
					{
						StartCoroutine(ActionDelay(0.1f, "Derp"));
					}
					else
					{
						if(!bossAttack.CoolingDown())
						{	
							float atkDuration = bossAttack.Attack();

							//attack animations
							if(atkPE != null && animation.IsPlaying(animations[2]))
							{
								Transform tr = transform;
								Instantiate(atkPE, new Vector3(tr.position.x+2f, tr.position.y+1.5f, 6f), Quaternion.Euler(270, 270, 0));
								StartCoroutine(AttackPEDelay(0.5f));
							}

							//keep on attackin'
							StartCoroutine(ActionDelay(atkDuration, "Attack"));
						}
						else
						{
							// Cooling down: it tries again after 1 s.
							StartCoroutine(ActionDelay(1f, "Attack"));
						}
					}
				}
			}
			else if(action == "Derp")
			{
				// Runs only when not arrived and not moving, as after Push or Pause. The boss
				// attacks unless its target is "Tower", then movement restarts.
				if(!arrived && !movementStarted)
				{
					if(bossAttack.TargetStr() != "Tower") //dont go chasing after gears, derp not first action to prevent this
					{
						atk = true;
						DetermineAction("Attack");
					}
					movementStarted = true;
					DetermineAction("Movement");
					
				}
				else if(arrived)
				{
					// Once arrived, attacking takes over and returning stops the 3 s Derp chain.
					DetermineAction("Attack");
					atk = true;
					return;	
				}
				StartCoroutine(ActionDelay(3f, "Derp"));
			}
		}
	}
	
	private bool DoneMoving()
	{
		float arrivedX = 1.77f;
		if(transform.position.x > arrivedX)
		{
			//at spot
			return true;
		}

		//continue moving
		return false;
	}
	
	/// <summary>
	/// Clears arrived, atk and movementStarted. The attack loop then hits the !atk branch,
	/// schedules Derp, and Derp restarts Movement toward the stop point.
	/// </summary>
	public override void Push()
	{
		BossLinearMovement blm = (BossLinearMovement)gameObject.GetComponent("BossLinearMovement");
		blm.Push();

		arrived = false;
		atk = false;
		movementStarted = false;
	}
	public override void Pause(bool pause)
	{
		isPaused = pause;
		// Once arrived, movement stays halted even when the pause ends, and movementStarted is
		// read back from the movement component.
		bossMove.MainHalt(pause || arrived);
		movementStarted = bossMove.IsMoving();
		atk = !pause;
	}

	public override void HitAnimation()
	{
		if(isDead){return;}

		// After the hit animation the walk resumes if the boss is moving, otherwise idle.
		string resume = animations[0];
		if(bossMove.IsMoving())
		{
			resume = animations[1];
		}

		AnimationTimer at = (AnimationTimer)gameObject.GetComponent("AnimationTimer");
		at.StartTimer(animations[3], resume);

		gotHit = true;
	}

	/// <summary>
	/// isDead is set first so pending delayed calls return. Scroll or gold drops follow the same
	/// difficulty odds (Easy 10, Normal 20, Uber 50, else 40), and the movement, attack and
	/// collider components are then removed.
	/// </summary>
	public override void DeathAnimation()
	{
		//play animation, shrink, fade, ash
		GameSettings gameSettings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
		isDead = true;
		atk = false;

		Transform tr = transform;
		if(Treasure.RandomRoll(100))
		{
			string diff = gameSettings.userSettings.difficulty;
			int rareChance = 40;
			if(diff == "Easy"){rareChance = 10;}
			else if(diff == "Normal"){rareChance = 20;}
			else if(diff == "Uber"){rareChance = 50;}

			if(Treasure.RandomRoll(rareChance))
			{
				//scroll drop
				gameSettings.scrollsDropped_ELS++;

				Vector3 scrollPos = new Vector3(tr.position.x-0.5f, tr.position.y, tr.position.z+0.01f);
				GameObject messageScroll = (GameObject)Instantiate(Resources.Load(ResourcePaths.ScrollPrefab), scrollPos, Quaternion.Euler(-21, 64, 12));
				Scroll s = (Scroll)messageScroll.GetComponent("Scroll");
				s.SetScroll(bossName);
			}
			else
			{
				//drop stack
				int[] goldInfo = Treasure.TreasureDropped("Boss", 10);

				gameSettings.goldSeen_ELS++;
				gameSettings.userSettings.goldStacksSeen++;

				Vector3 goldPos = new Vector3(tr.position.x-0.5f, tr.position.y, tr.position.z+0.01f);
				string goldPath = ResourcePaths.GetGoldPrefabByType(goldInfo[0]);
				GameObject goldStack = (GameObject)Instantiate(Resources.Load(goldPath), goldPos, Quaternion.Euler(15,0,0));
				Gold g = (Gold)goldStack.GetComponent("Gold");
				g.SetGold(goldInfo[1], goldInfo[0]);
			}
		}

		gameSettings.MobDied("Void Boss", "Boss", bossName, 200);

		SFXControl sfxc = (SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl");
		sfxc.PlaySound("Boss Death", clip, 0f);

		AnimationTimer am = (AnimationTimer)gameObject.GetComponent("AnimationTimer");
		am.StartTimer(animations[4], "destroy");

		Destroy(collider);	
		Destroy(bossMove);
		Destroy(bossAttack);
	}
	public override void BarrierUp(bool barrierUp)
	{
		// With the barrier up, the boss attacks instead of walking; without it, the reverse.
		movementStarted = !barrierUp; //walk if barrier is not up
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

	public override void YourTurn(string action)
	{
		//does nothing
	}
	//--------- Gear Vars -------------
	IEnumerator BuffDelayTimer(float time, string buffName, GameObject PE)
	{
		yield return new WaitForSeconds(time);

		if(PE != null)
		{
			Destroy(PE);
		}

		switch(buffName)
		{
			case("Fishing Net"):
				bossMove.Halt(false);
				break;
			case("Web"):
				bossMove.Halt(false);
				break;
			case("Frost Wand"):
				bossMove.MovementSpeed = bossMove.MovementSpeed*2;
				bossAttack.AttackSpeed = bossAttack.AttackSpeed*2;
				break;
		}
	}
	IEnumerator ActionDelay(float time, string action)
	{
		yield return new WaitForSeconds(time);
		DetermineAction(action);
	}

	/// <summary>
	/// Re-spawns the attack effect every time seconds for as long as the attack animation keeps
	/// playing, and stops on the first check where it does not.
	/// </summary>
	IEnumerator AttackPEDelay(float time)
	{
		yield return new WaitForSeconds(time);
		if(animation.IsPlaying(animations[2]))
		{
			Transform tr = transform;
			Instantiate(atkPE, new Vector3(tr.position.x+2f, tr.position.y+1.5f, 6f), Quaternion.Euler(270, 270, 0));
			StartCoroutine(AttackPEDelay(time));
		}
	}

	/*****HITTING******/
	public override void Activate(string name)
	{
		Transform tr = transform;

		Vector3 wep = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		string path; //resource
		float effDuration;

		//sound controlled in ToolbarScript

		BossHealth health = (BossHealth)gameObject.GetComponent("BossHealth");
		ToolbarScript ts = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
		//weapon PEs come from get damaged in MobHealth
		switch(name)
		{
			case("Shortsword"):
				ts.GearUsed();
				health.OnDamage(1);
				gotHit = true;

				path = ResourcePaths.GetGearPrefabByName("Sword PE");
				Instantiate(Resources.Load(path), wep, Quaternion.Euler(305,90,270));
				break;
			case("Bone Longsword"):
				ts.GearUsed();
				health.OnDamage(3);
				gotHit = true;

				path = ResourcePaths.GetGearPrefabByName("Bone Sword PE");
				Instantiate(Resources.Load(path), wep, Quaternion.Euler(305,90,270));
				break;
			case("Silver Longsword"):
				ts.GearUsed();
				health.OnDamage(8);
				gotHit = true;

				path = ResourcePaths.GetGearPrefabByName("Silver Sword PE");
				Instantiate(Resources.Load(path), wep, Quaternion.Euler(305,90,270));
				break;
			/*********DEBUFFS*********/
			case("Fishing Net"):
				ts.GearUsed();
				effDuration = 3;

				//original mouse coordinates to place PE
				wep = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// The net is placed at z 5.5 and parented to the boss so it moves with it.
				wep.z = 5.5f;

				path = ResourcePaths.GetGearPrefabByName("Fishing Net PE");
				GameObject net = (GameObject)Instantiate(Resources.Load(path), wep, Quaternion.Euler(270,0,0));
				net.transform.parent = tr;

				bossMove.Halt(true);
				StartCoroutine(BuffDelayTimer(effDuration, name, net));
				break;
			case("Web"):
				ts.GearUsed();
				effDuration = 7;

				wep = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				wep.z = 5.5f;

				path = ResourcePaths.GetGearPrefabByName("Web PE"); 
				GameObject web = (GameObject)Instantiate(Resources.Load(path), wep, Quaternion.Euler(270,0,0));
				web.transform.parent = tr;

				bossMove.Halt(true);
				StartCoroutine(BuffDelayTimer(effDuration, name, web));
				break;
			case("Frost Wand"):
				ts.GearUsed();
				effDuration = 8;
				health.OnDamage(5);
				gotHit = true;

				path = ResourcePaths.GetGearPrefabByName("Frost Wand Burst PE"); 
				Instantiate(Resources.Load(path), wep, Quaternion.Euler(270,0,0));
				
				wep = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				wep.z = 4.5f;
				path = ResourcePaths.GetGearPrefabByName("Frost Wand PE"); 
				GameObject frost = (GameObject)Instantiate(Resources.Load(path), wep, Quaternion.identity); //encapsulates trail y=90
				frost.transform.parent = tr;

				// Both speeds are halved here, and BuffDelayTimer doubles them back after 8 s.
				bossMove.MovementSpeed = bossMove.MovementSpeed/2;
				bossAttack.AttackSpeed = bossAttack.AttackSpeed/2;

				StartCoroutine(BuffDelayTimer(effDuration, name, frost));
				break;
			default:
				break;
		}
	}
}
