/*
 * Runs a boss that waits three seconds, walks right each frame until it passes x = -9.61, then
 * attacks in a loop of delayed calls. Each delayed call comes back to DetermineAction with an
 * action string, and each branch schedules the next one. After atksPerJump attacks, Jump teleports
 * the boss to a random spot, resets the counter and restarts attacking. The flags isPaused, atk,
 * arrived, caughtInNet and isDead gate every step. Pause, BarrierUp, Activate (gear hits) and
 * DeathAnimation set these flags from outside, and BuffDelayTimer undoes each gear debuff once its
 * time runs out.
 */
using UnityEngine;
using System.Collections;
using MasterConstList;
using MasterConstList.BossStatConstants;

public class GoblinWizard : BossMainAI
{
	public bool isPaused; //set by ElapsedTime (true) and this script (!atk) f() Pause()
	private bool gotHit;
	private bool isDead;
	private bool arrived;
	private bool movementStarted;
	/// <summary>
	/// When false, the Attack action falls back to Derp polling. Derp, Pause, BarrierUp and
	/// DeathAnimation all write this flag.
	/// </summary>
	private bool atk;
	private bool startWalking;

	private string bossClass = "Goblin";
	private string bossName = "Goblin Wizard";

	/// <summary>
	/// The entries are indexed by the numbers of the anims enum: 0 idle, 1 walk, 2 attack, 3 hit, 4
	/// death.
	/// </summary>
	private string[] animations;
	private enum anims
	{
		Idle = 0, Walk = 1, Attack = 2, Hit = 3, Death = 4
	}

	/// <summary>
	/// Index 0 is the death sound and index 1 the attack sound, so the array needs at least two
	/// clips before either plays.
	/// </summary>
	public AudioClip[] clip = new AudioClip[0];

	//--------------------------------------------
	private const float BOSS_WIDTH = 3f;
	private const float EXTRA = 35f;

	/// <summary>
	/// atksSinceJump counts attacks since the last teleport; Jump sets it back to 0.
	/// </summary>
	public int atksPerJump = 5;
	public int atksSinceJump = 0;

	public GameObject teleportPE;
	/// <summary>
	/// Set by Fishing Net and Web in Activate and cleared by BuffDelayTimer. While it is true,
	/// attacks skip animation, damage and sound but still count toward a jump, and Jump skips the
	/// teleport.
	/// </summary>
	private bool caughtInNet;
	//--------------------------------------------

	private BossAttackTarget bossAttack;

	/// <summary>
	/// Stats are looked up by bossName, and health and attack are set up before walking.
	/// StartWalking sets startWalking three seconds later, and Update does nothing until then.
	/// </summary>
	void Start()
	{
		animations = new string[]{"GoblinTutor@Idle", "GoblinTutor@Walk", "GoblinTutor@Attack", "GoblinTutor@Hit", "GoblinTutor@Death"};
		bossStats stats = BossStats.GetStatsByName(bossName);
		bossAttack = (BossAttackTarget)gameObject.GetComponent("BossAttackTarget");

		//set health
		BossHealth health = (BossHealth)gameObject.GetComponent("BossHealth");
		health.SetupHealth(stats.MaxHealth);

		//set melee attack
		bossAttack.Setup(stats.AttackSpeed, animations[2]);
		bossAttack.SetDamageStats(stats.DamageNSpread[0], stats.DamageNSpread[1]);

		StartCoroutine(StartWalking());

		BossCallout bc = (BossCallout)gameObject.GetComponent("BossCallout");
		bc.Callout();

		if(gotHit){}
		if(movementStarted){}
		if(bossClass != string.Empty){}
	}

	/// <summary>
	/// Moves the boss right at one world unit per second until DoneMoving. Then it switches to
	/// idle, sets arrived and schedules Derp after 1 s, which starts the attack loop. Because
	/// arrived stays true, the arrival branch runs only once.
	/// </summary>
	void Update()
	{
		if(startWalking && !arrived && !isPaused)
		{
			if(!DoneMoving())
			{
			 	//continue moving
				if(!animation.IsPlaying(animations[1])) //move animation not going
				{
					AnimationTimer at = (AnimationTimer)gameObject.GetComponent("AnimationTimer");
					at.PlayLoopAnimation(animations[1]);
				}
				Transform tr = transform;
				tr.Translate(Vector3.right * Time.deltaTime, Space.World);
				arrived = false;
			}
			else if(!arrived)
			{
				//idle animation
				AnimationTimer at = (AnimationTimer)gameObject.GetComponent("AnimationTimer");
				at.PlayLoopAnimation(animations[0]);
				arrived = true;
				StartCoroutine(ActionDelay(1f, "Derp"));
			}
		}
	}

	/// <summary>
	/// Every delayed path re-enters here, so a branch that schedules nothing ends the loop.
	/// Example: Derp with arrived true calls Attack while atk is still false, which schedules Derp
	/// 0.1 s later; by then atk is true and the attack runs.
	/// </summary>
	void DetermineAction(string action)
	{
		if(isDead) //all async waits that call this have to return if something has died in the meantime
		{
			return;
		}
		if(isPaused)
		{
			// While paused, the same action is retried every 0.1 s, so the chain resumes once the
			// pause ends.
			StartCoroutine(ActionDelay(0.1f, action));
		}
		else
		{
			AnimationTimer at = (AnimationTimer)gameObject.GetComponent("AnimationTimer");

			BossCallout bc = (BossCallout)gameObject.GetComponent("BossCallout");
			bc.Callout();

			if(action == "Attack")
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
					if(atk)
					{
						if(!bossAttack.CoolingDown())
						{
							if(atksSinceJump <= atksPerJump)
							{
								// Stays 0.5 s when netted; otherwise the value returned by Attack
								// sets the delay before the next try.
								float atkDuration = 0.5f;
								if(!caughtInNet)
								{
									//attack animations
									at.PlayLoopAnimation(animations[2]);

									at.PlayQueued(animations[0]);

									atkDuration = bossAttack.Attack();

									SFXControl sfx = (SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl");
				    				sfx.PlaySound("Goblin Wizard Attack", clip[1], 0.6f);
								}

								// The count goes up even when netted. With atksPerJump = 5, the
								// fifth increment makes it 5, so Jump starts after 1 s and no
								// further Attack is scheduled until Jump resumes the loop.
								atksSinceJump++;
								if(atksSinceJump == atksPerJump)
								{
									StartCoroutine(Jump(1f));
								}
								else if(atksSinceJump < atksPerJump)
								{
									//keep on attackin'
									StartCoroutine(ActionDelay(atkDuration, "Attack"));
								}
							}
						}
						else
						{
							// Still cooling down, so it checks again in 0.1 s.
							StartCoroutine(ActionDelay(0.1f, "Attack"));
						}
					}
					else
					{
						StartCoroutine(ActionDelay(0.1f, "Derp"));
					}
				}
			}
			else if(action == "Derp")
			{
				if(!arrived)
				{
					StartCoroutine(ActionDelay(1f, "Derp"));
				}
				else
				{
					DetermineAction("Attack");
					atk = true;
				}
			}
		}
	}

	/// <summary>
	/// Returns true once x exceeds -9.61; the boss walks in the +x direction toward that point.
	/// </summary>
	private bool DoneMoving()
	{
		float arrivedX = -9.61f;
		if(transform.position.x > arrivedX)
		{
			//at spot
			return true;
		}

		return false;
	}

	/// <summary>
	/// Spawns the teleport effect 1.5 above the boss, rotated 270 degrees on x, then parks the boss
	/// at (-25, 0, 5) until JumpBack.
	/// </summary>
	void JumpOut()
	{
		Vector3 effRot = new Vector3(270, 0, 0);
		Vector3 pos = transform.position;
		pos.y += 1.5f;
		Instantiate(teleportPE, pos, Quaternion.Euler(effRot));

		transform.position = new Vector3(-25, 0, 5f); //far away
	}

	void JumpBack(Vector3 pos)
	{
		Vector3 effRot = new Vector3(270, 0, 0);
		Vector3 effPos = pos;
		effPos.y += 1.5f; //because of pivot offset
		Instantiate(teleportPE, effPos, Quaternion.Euler(effRot));

		// Depth is derived from the y row through SizeConstants, so the boss lands on the depth
		// plane for that row.
		pos.z = SizeConstants.GetZPlaneByY(pos.y);
		transform.position = pos;
	}
	public override void Push()
	{
		//does nothing because wizard can't be pushed
	}
	/// <summary>
	/// Passes the pause to the ranged attack component and to every object tagged BSProjectile; atk
	/// = !pause stops the attack loop. A failure on one projectile is caught, so the loop still
	/// reaches the rest.
	/// </summary>
	public override void Pause(bool pause)
	{
		isPaused = pause;
		atk = !pause;
		BossRangedAttack range = (BossRangedAttack)gameObject.GetComponent("BossRangedAttack");
		range.Pause(pause);

		GameObject[] wandWaves = GameObject.FindGameObjectsWithTag("BSProjectile");
		foreach(GameObject wand in wandWaves)
		{
			try
			{
				BossProjectile bp = (BossProjectile)wand.GetComponent("BossProjectile");
				bp.Pause(pause);
			}
			catch(System.Exception e)
			{
				if(e.Message==string.Empty){}
			}
		}
	}

	/// <summary>
	/// The hit animation plays only while the walk animation is running, and idle follows it.
	/// </summary>
	public override void HitAnimation()
	{
		if(isDead){return;}

		string resume = animations[0];
		if(!animation.IsPlaying(animations[1])){return;}

		AnimationTimer at = (AnimationTimer)gameObject.GetComponent("AnimationTimer");
		at.StartTimer(animations[3], resume);

		gotHit = true;
	}

	/// <summary>
	/// isDead is set first so that pending delayed DetermineAction calls return. A successful
	/// RandomRoll(100) then picks a scroll or gold, with the rare chance set by difficulty: Easy
	/// 10, Normal 20, Uber 50, anything else 40.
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
				// Drops appear 0.5 left of the boss and 0.01 further in z.
				GameObject messageScroll = (GameObject)Instantiate(Resources.Load(ResourcePaths.ScrollPrefab), scrollPos, Quaternion.Euler(-21, 64, 12));
				Scroll s = (Scroll)messageScroll.GetComponent("Scroll");
				s.SetScroll(bossName);
			}
			else
			{
				//drop stack
				int[] goldInfo = Treasure.TreasureDropped("Boss", 40);

				gameSettings.goldSeen_ELS++;
				gameSettings.userSettings.goldStacksSeen++;

				Vector3 goldPos = new Vector3(tr.position.x-0.5f, tr.position.y, tr.position.z+0.01f);
				string goldPath = ResourcePaths.GetGoldPrefabByType(goldInfo[0]);
				GameObject goldStack = (GameObject)Instantiate(Resources.Load(goldPath), goldPos, Quaternion.Euler(15,0,0));
				Gold g = (Gold)goldStack.GetComponent("Gold");
				// goldInfo[0] is the gold type that selects the prefab, and goldInfo[1] is the
				// amount.
				g.SetGold(goldInfo[1], goldInfo[0]);
			}
		}

		gameSettings.MobDied("Goblin", "Boss", bossName, 400);

		AnimationTimer am = (AnimationTimer)gameObject.GetComponent("AnimationTimer");
		// The death animation runs with "destroy" as its follow-up, and the collider and attack
		// component are removed right after.
		am.StartTimer(animations[4], "destroy");

		SFXControl sfxc = (SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl");
		sfxc.PlaySound("Boss Death", clip[0], 1.2f);

		Destroy(collider);	
		Destroy(bossAttack);
	}
	public override void BarrierUp(bool barrierUp)
	{
		// atk follows the barrier flag directly.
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

	//---------- Gear Vars ------------
	IEnumerator BuffDelayTimer(float time, string buffName, GameObject PE)
	{
		yield return new WaitForSeconds(time);

		if(PE != null)
		{
			Destroy(PE);
		}

		switch(buffName)
		{
			case("Frost Wand"):
				bossAttack.AttackSpeed = bossAttack.AttackSpeed*2;
				break;
			case("Web"): case("Fishing Net"):
				caughtInNet = false;
				break;
		}
	}
	/// <summary>
	/// Waits, then dispatches; DetermineAction's isDead check covers a death during the wait.
	/// </summary>
	IEnumerator ActionDelay(float time, string action)
	{
		yield return new WaitForSeconds(time);
		DetermineAction(action);
	}

	IEnumerator StartWalking()
	{
		yield return new WaitForSeconds(3f);
		startWalking = true;
	}

	/// <summary>
	/// After the wait, the boss either teleports out, returns 0.5 s later to a random x between
	/// -10.62 and -5.32 and y between -7.91 and 2.47, and waits 0.5 s more, or it waits 1 s. In
	/// both cases the counter resets and attacking resumes.
	/// </summary>
	IEnumerator Jump(float time)
	{
		yield return new WaitForSeconds(time);

		// The teleport is skipped when netted, paused or dead.
		if(!(caughtInNet||isPaused||isDead))
		{
			JumpOut();
			yield return new WaitForSeconds(0.5f);
		
			//jump in
			Vector3 jumpTo = new Vector3(Random.Range(-5.32f, -10.62f), Random.Range(-7.91f, 2.47f), 5f);
			JumpBack(jumpTo);
			yield return new WaitForSeconds(0.5f);
		}
		else
		{
			yield return new WaitForSeconds(1f);
		}
		atksSinceJump = 0;
		// If the boss died meanwhile, this call returns at once.
		DetermineAction("Attack");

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

				path = ResourcePaths.GetGearPrefabByName("Silver Sword PE"); //silver shine PE
				Instantiate(Resources.Load(path), wep, Quaternion.Euler(305,90,270));
				break;
			/*********DEBUFFS*********/
			case("Fishing Net"):
				caughtInNet = true;
				ts.GearUsed();
				effDuration = 3;

				//original mouse coordinates to place PE
				wep = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// The net effect is pushed to z 15.5 and parented to the boss, so it follows the
				// boss when it teleports.
				wep.z = 15.5f;

				path = ResourcePaths.GetGearPrefabByName("Fishing Net PE");
				GameObject net = (GameObject)Instantiate(Resources.Load(path), wep, Quaternion.Euler(270,0,0));
				net.transform.parent = tr;

				StartCoroutine(BuffDelayTimer(effDuration, name, net));
				break;
			case("Web"):
				caughtInNet = true;
				ts.GearUsed();
				effDuration = 7;

				wep = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				wep.z = 15.5f;

				path = ResourcePaths.GetGearPrefabByName("Web PE"); 
				GameObject web = (GameObject)Instantiate(Resources.Load(path), wep, Quaternion.Euler(270,0,0));
				web.transform.parent = tr;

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

				// BuffDelayTimer doubles this back after effDuration.
				bossAttack.AttackSpeed = bossAttack.AttackSpeed/2;

				StartCoroutine(BuffDelayTimer(effDuration, name, frost));
				break;
			default:
				break;
		}
	}
}
