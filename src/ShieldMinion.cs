using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shield goblin in a squad beside a Thargor. The leader holds the squad list, recruits up to four
/// mates, and hands leadership to the first living mate when it dies.
/// </summary>
public class ShieldMinion : MonoBehaviour 
{
	public List<GameObject> squad = new List<GameObject>();
	private Vector3 movingTo;
	private bool moving = false;
	public Thargor thargor = null;
	public bool isLeader = false;
	/// <summary>
	/// Rank 0 is the leader. Ranks 1 to 4 are recruits, and each rank also sets the vertical offset
	/// from Thargor in DeterminePositionByRank.
	/// </summary>
	public float squadRank = 0;
	public int currHealth = 0;
	private int maxHealth = 70;
	public bool isDead = false;
	public bool isPaused = false;
	public string CodeName = string.Empty;
	public bool recruiting = false;
	public bool finalRecruit = false;
	public GameObject shadow = null;
	
	private AnimationTimer animationTimer = null;

	// Use this for initialization
	void Awake () 
	{
		currHealth = maxHealth;
	}
	
	void Start()
	{
		animationTimer = gameObject.GetComponent<AnimationTimer>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// If Thargor is gone or was never set, the minion kills itself with exactly its remaining
		// health. It is called every frame, but isDead stops any repeat.
		if (thargor == null)
		{
			OnDamage(currHealth);
			return;
		}

		if (moving && !isPaused)
		{
			Transform t = transform;
			Vector3 direction = movingTo - t.position;
			float moveMag = direction.magnitude;
			// moveMag is zero when the minion already stands on movingTo; it then takes no step.
			// Arrival snaps position to movingTo once the remaining distance drops to zero or below.
			if (moveMag > 0) direction /= moveMag;

			SetLookDirection(movingTo);

			// Move by a fixed speed every Update.
			t.Translate(direction * Time.deltaTime * 2f, Space.World);
			// The shadow is unparented while walking (see GotoThargor), so it has to be moved by
			// the same step to stay under the goblin.
			shadow.transform.Translate (direction * Time.deltaTime * 2f, Space.World);
			// Example: at 60 fps a step is about 0.033 units. A 4 unit walk takes about 120
			// frames.
			moveMag -= (Time.deltaTime * 2f);

			// if close to destination, stop moving
			if (moveMag <= 0)
			{
				t.position = movingTo;
				transform.rotation = Quaternion.Euler(0, 65, 0);
				// Parenting the shadow back makes it follow the goblin again once it stands still.
				shadow.transform.parent = t;
				animationTimer.PlayLoopAnimation("Goblin@Idle");

				// notify Thargor of shield arrival
				if (isLeader && !recruiting)
				{
					thargor.EventTrigger (Thargor.Trigger.ShieldArrived);
				}
				else if (finalRecruit)
				{
					thargor.EventTrigger (Thargor.Trigger.ShieldRegenerated);
					finalRecruit = false;
				}
				else if (isLeader && recruiting)
				{
					recruiting = false;
				}

				moving = false;
			}
		}
	}
	
	public void OnDamage (int amount)
	{
		if (isDead)
		{
			return;
		}

		// A walking leader of a living Thargor cannot be hurt, which keeps the squad from losing
		// its leader in transit.
		if (isLeader && moving && thargor != null)
		{
			return;
		}

		// Left of x = -11, which is where recruits spawn at -13, a living Thargor keeps a lethal
		// hit from landing. Smaller hits still land.
		if (transform.position.x < -11 && amount >= currHealth && thargor != null)
		{
			return;
		}

		GameSettings game = GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>();
		Transform t = transform;

		currHealth -= amount;

		if (currHealth <= 0)
		{
			isDead = true;
		}

		if (isDead)
		{
			moving = false;
			shadow.transform.parent = t;

			// Leadership passes to squad[0] when it is alive, otherwise to the first non-null
			// mate. With nobody left, Thargor is told the shield is depleted.
			if (isLeader && thargor != null)
			{
				thargor.shieldLeader = null;
				isLeader = false;
				if (squad.Count == 0)
				{
					//notify thargor that shield is depleted
					if (thargor != null)
					{
						thargor.EventTrigger (Thargor.Trigger.ShieldDepleated);
					}
				}
				else if (squad[0] != null)
				{
					// choose a new leader from squad
					squad[0].GetComponent<ShieldMinion>().Promote();
					// The new leader removes the dead leader's name from its own list and passes
					// the death on to the others.
					squad[0].GetComponent<ShieldMinion>().SquadMateDied(CodeName);
				}
				else
				{
					bool allDead = true;
					foreach (GameObject mate in squad)
					{
						if (mate != null)
						{
							mate.GetComponent<ShieldMinion>().Promote();
							mate.GetComponent<ShieldMinion>().SquadMateDied(CodeName);
							allDead = false;
							break;
						}
					}
					
					if (allDead && thargor != null)
					{
						//notify thargor that shield is depleted
						thargor.EventTrigger (Thargor.Trigger.ShieldDepleated);
					}
				}
			}
			else if (thargor != null)
			{
				ShieldMinion leader = GetSquadLeader();
				if (leader != null)
				{
					leader.SquadMateDied(CodeName);
				}
			}
			
			// Loot rolls are nested. A 20 roll gates any drop, then a difficulty-based roll picks
			// a scroll over gold. Example: on Easy, a scroll needs the inner roll of 2 to pass.
			if (Treasure.RandomRoll(MasterConstList.SizeConstants.Treasure_Roll_Percent))
			{
				string difficulty = game.userSettings.difficulty;
				int scrollDropValue = 8;
				
				if (difficulty == "Easy") scrollDropValue = 2;
				else if (difficulty == "Normal") scrollDropValue = 4;
				else if (difficulty == "Uber") scrollDropValue = 10;
				
				//check if scroll dropped
				if(Treasure.RandomRoll(scrollDropValue))
				{
					game.scrollsDropped_ELS++;
					
					Vector3 location = new Vector3(t.position.x-0.5f, t.position.y, t.position.z+0.01f);
					GameObject scroll = (GameObject)Instantiate(Resources.Load(MasterConstList.ResourcePaths.ScrollPrefab), 
					                                            location, Quaternion.Euler(-21,64,12));
					Scroll s = (Scroll)scroll.GetComponent("Scroll");
					s.SetScroll("Goblin Warrior");
				}
				else
				{
					// drop gold
					int[] treasure = Treasure.TreasureDropped("Regular", 70);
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
			
			game.MobDied("Goblin","Regular","Goblin Warrior", 100);
			game.PlayDeathSoundFX ("Goblin");
			// The collider is removed right away so the dying goblin takes no more clicks or hits
			// while the death animation plays. The timer's "destroy" then removes the object.
			Destroy(collider);
			animationTimer.StartTimer("Goblin@Death", "destroy");
		}
		else
		{
			// play only a hit animation, on top of any other animation playing
			string stateAnim = "Goblin@Idle";
			if (moving)
			{
				stateAnim = "Goblin@Walk";
			}
			animationTimer.StartTimer ("Goblin@Hit", stateAnim);
		}
	}

	public void Pause(bool pause)
	{
		isPaused = pause;
		if (isLeader)
		{
			// Only the leader fans out the pause. Mates hold no leader flag, so the call does not
			// recurse back.
			foreach (GameObject mate in squad)
			{
				mate.GetComponent<ShieldMinion>().Pause(pause);
			}
		}
	}
	
	public void GotoThargor()
	{
		if (thargor != null)
		{	
			//set parent to shadow
			shadow.transform.parent = thargor.transform.parent;

			DeterminePositionByRank();
			
			gameObject.GetComponent<AnimationTimer>().PlayLoopAnimation("Goblin@Walk");
			moving = true;
		}
	}
	
	// Receive new info from spawner
	public void Birth(GameObject parent, string codeName)
	{
		// A missing parent or a missing Thargor component means the spawn has no boss, so the
		// minion dies at once.
		if (parent == null)
		{
			thargor = null;
			OnDamage(currHealth);
			return;
		}
		
		thargor = parent.GetComponent<Thargor>();
		
		if (thargor == null)
		{
			OnDamage(currHealth);
			return;
		}
		
		CodeName = codeName;
		// Only the leader code name starts walking here. Recruits wait for AssignSquadRank and the
		// delayed GotoThargor in Recruit.
		if (CodeName == "ShieldLeader")
		{
			squadRank = 0;
			isLeader = true;
			GotoThargor();
		}
	}
	
	public void Promote()
	{
		if (thargor == null)
		{
			return;
		}

		// Thargor now points at this minion as its shield leader. The old leader cleared its own
		// reference before promoting.
		thargor.shieldLeader = gameObject;
		squadRank = 0;
		CodeName = "ShieldLeader";
		isLeader = true;
		GotoThargor();
	}
	
	public void SquadMateDied(string codeName)
	{
		// Matches by CodeName. Recruits get unique names for ranks 1 to 4, so a promoted leader's
		// new name "ShieldLeader" can clash only with rank 0.
		foreach (GameObject mate in squad)
		{
			if (mate != null && mate.GetComponent<ShieldMinion>().CodeName == codeName)
			{
				//tell all squadmates about death if leader
				if (isLeader)
				{
					// The leader relays the death to every other living mate. Mates hold no leader
					// flag, so the relay stops after one level.
					foreach (GameObject altMate in squad)
					{
						if (altMate != null && altMate.GetComponent<ShieldMinion>().CodeName != codeName)
						{
							altMate.GetComponent<ShieldMinion>().SquadMateDied(codeName);
						}
					}
				}
				// Removing inside foreach is allowed here only because of the break that follows
				// right after.
				squad.Remove(mate);
				break;
			}
		}
	}
	
	public void RecruitNewSquadMate(GameObject squadMate)
	{
		squad.Add(squadMate);
	}
	
	public void AssignSquadRank(float rank)
	{
		squadRank = rank;
		// Rank 4 is the last of the four recruits, so its arrival signals that the shield is
		// rebuilt.
		if (rank == 4)
		{
			finalRecruit = true;
		}
		DeterminePositionByRank();
	}
	
	public void LeaderRecruit(GameObject prefab)
	{
		StartCoroutine(Recruit(prefab));
	}
	
	public void IntroduceSelfAsLeader(GameObject newMember)
	{
		newMember.GetComponent<ShieldMinion>().RecruitNewSquadMate(gameObject);
	}

	public void MoveShield()
	{
		if (thargor == null)
		{
			return;
		}

		GotoThargor();
		foreach (GameObject mate in squad)
		{
			if (mate != null && thargor != null)
			{
				mate.GetComponent<ShieldMinion>().GotoThargor();
			}
		}
	}

	public void LastRecruitArrived()
	{
		recruiting = false;
	}

	// Delayed recruitments so units come one after another
	private IEnumerator Recruit(GameObject prefab)
	{
		Vector3 startingLocation = new Vector3(-13, 0,
		                                       MasterConstList.SizeConstants.GetZPlaneByY(0));
		recruiting = true;

		// Four recruits get ranks 1 to 4, spaced 0.5 s apart so they do not stack at the spawn
		// point.
		for (float i = 1; i < 5; i++)
		{
			if (thargor != null)
			{
				GameObject shieldmate = (GameObject)Instantiate(prefab, startingLocation, Quaternion.Euler(0, 65, 0));
				squad.Add(shieldmate);

				ShieldMinion SM = shieldmate.GetComponent<ShieldMinion>();
				// Birth must run before AssignSquadRank, because the rank's position reads
				// thargor.
				SM.Birth(thargor.gameObject, GetCodeName(i)); // all minions get same thargor parent
				SM.AssignSquadRank(i);
				IntroduceSelfAsLeader(shieldmate); // let new guy know about leader
				// The new mate is already in squad, so IntroduceToSquad skips it by comparison.
				// Each pair ends up knowing each other.
				IntroduceToSquad(shieldmate); // let all squad members know about new member
				yield return new WaitForSeconds(0.5f);

				// wait while paused, to prevent minions from overlapping each other if recruit is interrupted
				while (isPaused)
				{
					yield return new WaitForSeconds(0.1f);
				}

				// Thargor can die during the wait. The recruit is then dropped and destroyed
				// instead of walking out.
				if (thargor != null)
				{
					SM.GotoThargor();
				}
				else
				{
					// dies as soon as comes out
					squad.Remove(shieldmate);
					Destroy(shieldmate);
				}
			}
			else
			{
				// no more shielding!
				break;
			}
		}
	}
	
	private void IntroduceToSquad(GameObject mate)
	{
		foreach (GameObject squadmate in squad)
		{
			//skip yourself
			if (squadmate != mate)
			{
				squadmate.GetComponent<ShieldMinion>().RecruitNewSquadMate(mate.gameObject);
				mate.GetComponent<ShieldMinion>().RecruitNewSquadMate(squadmate);
			}
		}
	}
	
	private void DeterminePositionByRank()
	{
		Vector3 thargorPos = thargor.transform.position;
		// The squad lines up 4 units to the right of Thargor, one unit higher per rank. Example:
		// Thargor at y = -3 puts rank 2 at y = -1.
		movingTo.x = thargorPos.x + 4f;
		movingTo.y = thargorPos.y + squadRank;
		
		// adjust spawn location so the squad doesn't go off screen
		if (thargorPos.y >= -0.5f)
		{
			movingTo.y = -0.5f + squadRank;
		}
		
		// if thargor at the end of the screen, adjust spawn so it doesn't go off screen
		if (movingTo.x > 0)
		{
			movingTo.x = 0;
		}
		
		// The depth comes from the final y so the sprites layer by row.
		movingTo.z = MasterConstList.SizeConstants.GetZPlaneByY(movingTo.y);
	}
	
	private string GetCodeName(float rank)
	{
		string codeName = string.Empty;
		// The cast truncates the float rank. Values outside 0 to 4 give an empty name.
		switch ((int)rank)
		{
		case 0:
			codeName = "ShieldLeader";
			break;
		case 1:
			codeName = "I'm An Alpha";
			break;
		case 2:
			codeName = "Beta-Max";
			break;
		case 3:
			codeName = "DeltaTime";
			break;
		case 4:
			codeName = "Gamma~Wave";
			break;
		default:
			break;
		}
		
		return codeName;
	}
	
	private ShieldMinion GetSquadLeader()
	{
		foreach (GameObject mate in squad)
		{
			// Leaves out null entries, so a destroyed mate left in the list would throw here.
			if (mate.GetComponent<ShieldMinion>().squadRank == 0)
			{
				return mate.GetComponent<ShieldMinion>();
			}
		}
		return null;
	}
	
	private void SetLookDirection(Vector3 destination)
	{
		// Enemy object
		Transform t = transform;
		
		Vector3 dest = destination;
		// Keeping y flat makes the goblin turn only around the vertical axis.
		dest.y = t.position.y;
		t.LookAt(dest);
	}

	private bool CheckBounds(Vector3 position)
	{
		if (position.y > 2 || position.x < -11 || position.y < -8 || position.x > 0)
			return false;

		return true;
	}

	#region Mouse Events
	void OnMouseEnter()
	{
		ToolbarScript toolbar = GameObject.FindWithTag("Toolbar").GetComponent<ToolbarScript>();
		// Grenado never shows crosshairs over a goblin.
		if (toolbar.activeGear != string.Empty && toolbar.activeGear != "Grenado") toolbar.crosshairsReady = true;
	}
	
	void OnMouseExit()
	{
		ToolbarScript toolbar = GameObject.FindWithTag("Toolbar").GetComponent<ToolbarScript>();
		if (toolbar.activeGear != string.Empty && toolbar.activeGear != "Grenado") toolbar.crosshairsReady = false;
	}

	void OnMouseDown()
	{		
		ToolbarScript toolbar = GameObject.FindWithTag("Toolbar").GetComponent<ToolbarScript>();
		if (toolbar.activeGear != string.Empty)
		{
			// combine effect with SHEILD
			Activate(toolbar.activeGear);
			toolbar.activeGear = string.Empty;
			Screen.showCursor = true;
			toolbar.crosshairsOn = false;
		}
	}
	
	void Activate(string name)
	{
		ToolbarScript toolbar = GameObject.FindWithTag("Toolbar").GetComponent<ToolbarScript>();
		Vector3 gearLocation = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		gearLocation.z = 5.5f;
		string prefab;
		//only one buff per "frame"
		int level = GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>().userSettings.level;
		switch (name)
		{
		case "Shortsword": // considered item #1, no other items can follow
			toolbar.GearUsed();
			// Sword damage grows with level and is truncated. Example: a Shortsword at level 6
			// does 5 + 1.5 = 6.5, which becomes 6.
			float damage = MasterConstList.SizeConstants.Gear_Base_Damage_Shortsword + level*MasterConstList.SizeConstants.Gear_Added_Percent_Damage_Shortsword;
			OnDamage((int)damage);
			prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Sword PE");
			Instantiate(Resources.Load(prefab), gearLocation, Quaternion.Euler(305,90,270));
			break;
			
		case "Bone Longsword": // considered item # 1, no other items can follow
			toolbar.GearUsed();
			damage = MasterConstList.SizeConstants.Gear_Base_Damage_Bone_Longsword + level*MasterConstList.SizeConstants.Gear_Added_Percent_Damage_Bone_Longsword;
			OnDamage((int)damage);
			prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Bone Sword PE");
			Instantiate(Resources.Load(prefab), gearLocation, Quaternion.Euler(305,90,270));
			break;
			
		case "Silver Longsword": // considered item # 1, no other items can follow
			toolbar.GearUsed();
			damage = MasterConstList.SizeConstants.Gear_Base_Damage_Silver_Longsword + level*MasterConstList.SizeConstants.Gear_Added_Percent_Damage_Silver_Longsword;
			OnDamage((int)damage);
			prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Silver Sword PE");
			Instantiate(Resources.Load(prefab), gearLocation, Quaternion.Euler(305,90,270));
			break;
			
		case "Fishing Net": // considered item #2, no other items can follow
			// not needed
			toolbar.activeGear = string.Empty;
			toolbar.crosshairsOn = false;
			Screen.showCursor = true;
			break;
			
		case "Web": // considered item #2, no other items can follow
			// not needed
			toolbar.activeGear = string.Empty;
			toolbar.crosshairsOn = false;
			Screen.showCursor = true;
			break;
			
		case "Frost Wand": // considered item # 2, no other items can follow
			// not needed
			toolbar.activeGear = string.Empty;
			toolbar.crosshairsOn = false;
			Screen.showCursor = true;
			break;
			
		default:
			break;
		}
	}
	#endregion
}
