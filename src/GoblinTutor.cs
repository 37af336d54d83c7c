using UnityEngine;
using System;

// The basic data structure that holds whatever information is necessary to monsters
public class GoblinTutor : MonoBehaviour
{

	private Vector3 mousePos;


	#region Data Members

	// Just a class name such as Goblin, Ogre, Fangblade
	public string mobClass;
	
    // The name/type of this monster
    public string mobType;
	
	public bool firstLevel;

    public bool projHit;
	
	// A temporary name that should be set when we have resource art
	public string mobName;

	// Any game settings we need
	GameSettings gameSettings;

	// Handles animation events
	AnimationTimer animationTimer;

	ToolbarScript tb;

	// Basic Stats
	float movementSpeed;


	public string animationNaming;

	// The current health of the mob
	public int currHealth;

	// The maximum amount of health this mob can attain
	int maxHealth;
    int goldDrop;
	int expGain;
	
	private int framesWithoutAnimation = 0;
	#endregion
	
	#region Private Members

	private BaseMob _mob;

	#endregion
	
	
	public void Awake()
	{
		// init work done here
		_mob = new BaseMob();
		_mob.Level = 1;
		_mob.Name = "Goblin Tutor";
		// Built from mobClass as set on the prefab, before Start runs.
		_mob.Class = new MobClass(mobClass);
		_mob.SetupHealth();
		_mob.SetupDamage();
		_mob.Range = _mob.Class.Range;
		_mob.SetupSpeed();
		_mob.SetupExpGain();
		
        
	}
	
	// Use this for initialization
	public void Start() 
	{
		GameObject go = GameObject.FindWithTag("GameSettings");
		gameSettings = (GameSettings)go.GetComponent("GameSettings");

		go = GameObject.FindWithTag("Toolbar");
		tb = (ToolbarScript)go.GetComponent("ToolbarScript");

		UpdateStats();
		
		animationTimer = (AnimationTimer)gameObject.GetComponent("AnimationTimer");

		// Until a sword hit clears this, a damage call only plays the hit reaction.
		projHit = true;
	}

	void Update()
	{
		if ( !animation.isPlaying )
		{
			// Five idle frames in a row with no animation playing destroy the goblin; this also
			// removes it after the death animation ends.
			if (framesWithoutAnimation < 5)
				framesWithoutAnimation++;
			else
			{
				print ("animation not playing, destroying gameobject");
				Destroy(gameObject);
			}
		}
		else
		{
			if (framesWithoutAnimation > 0)
				framesWithoutAnimation = 0;
		}
		
		
		
	}
	
	
	public int CurrHealth
	{
		get { return currHealth; }
	}
	
	
	public int MaxHealth
	{
		get { return maxHealth; }
	}
	
	
	  
	public int ExpGain
	{
		get { return expGain; }
	}
	
	public float MovementSpeed
	{
		get { return movementSpeed; }
	}

	public void UpdateStats()
	{
		mobName = _mob.Name;
		currHealth = _mob.CurrHealth;
		maxHealth = _mob.MaxHealth;
		expGain = _mob.ExpGain;
		movementSpeed = _mob.MovementSpeed;
		
	}

	public void OnDamage(int amount)
	{
		if(_mob.Invincible)
		{
		    return;
		}
		
		// Already dead, no need to take damage
		if (_mob.Dead)
		{
		    return;
		}
        
        // No damage, just move on
        if (amount < 1) { return; }

        // Outside the first level only a sword strike does damage; other hits play the hit
        // animation and are ignored.
        if (!firstLevel && projHit)
        {
			animationTimer.StartTimer("GoblinTutor@Hit","GoblinTutor@Walk");
			return;
        }

		Transform goblinTrans = gameObject.transform;

        // Apply Damage
		_mob.CurrHealth -= amount;

		UpdateStats();
		
		if (_mob.Dead)
		{
            // Drop roll with 100 as its argument.
            if(Treasure.RandomRoll(100))
            {
				// The first level drops gold; later levels drop a scroll named after this mob.
				if(!firstLevel)
                {
                    gameSettings.scrollsDropped_ELS++;
                    Vector3 pos = new Vector3(goblinTrans.position.x - 0.5f, goblinTrans.position.y, goblinTrans.position.z + 0.01f);
                    GameObject scroll = (GameObject)Instantiate(Resources.Load(MasterConstList.ResourcePaths.ScrollPrefab), pos, Quaternion.Euler(-21,64,12));
                    Scroll scrollpiece = (Scroll)scroll.GetComponent("Scroll");
                    scrollpiece.SetScroll(mobName);
                    // Tutorial drops start with running off and the tutorial flag set.
                    scrollpiece.running = false;

					scrollpiece.tutorialScroll = true;
                }
                else
                {
                    // Display Gold
                    gameSettings.goldSeen_ELS++;
                    gameSettings.userSettings.goldStacksSeen++;
                    
                    
					Vector3 pos = new Vector3(goblinTrans.position.x - 0.5f, goblinTrans.position.y, goblinTrans.position.z + 0.01f);
					string goldRP = MasterConstList.ResourcePaths.GetGoldPrefabByType(1);
					GameObject gold = (GameObject)Instantiate(Resources.Load(goldRP), pos, Quaternion.Euler(15,0,0));
					Gold goldPiece = (Gold)gold.GetComponent("Gold");
					goldPiece.SetGold(100, 1);
					goldPiece.running = false;
					
					goldPiece.tutorialGold = true;
                }
            }
			
			// Removing the movement component stops walking during the death animation.
			Destroy(gameObject.GetComponent("GoblinTutorMovement"));
			
			((Waves)GameObject.FindWithTag("Waves").GetComponent("Waves")).Tutorial(++gameSettings.tutorialProgression);
        
			// Passes 25 to the death bookkeeping with this mob's class, type and name.
			gameSettings.MobDied(mobClass, mobType, mobName, 25);
			gameSettings.PlayDeathSoundFX(mobClass);

			animationTimer.StartTimer("GoblinTutor@Death","destroy");
		}
	}
	
	#region Mouse Methods

 	#region OnMouseX

	private void OnMouseEnter ()
	{
		if(tb.activeGear == "Shortsword")
			tb.SetCrosshairs(true, "Ready");
	}

	private void OnMouseExit()
	{
		if(tb.activeGear == "Shortsword")
			tb.SetCrosshairs(true, "Waiting");
	}
	
	private void OnMouseDown() 
	{
		mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition); // Capture our mouse position
		// Fixed z so the sword effect spawns above the ground.
		mousePos.z = 5.5f; // Make sure our weapon is spawned above the ground
		//Used to check for if an item is currently assigned to the toolbar
		if (tb.activeGear != string.Empty)
		{
			//player uses toolbar item on selected monster
			Activate(tb.activeGear);          
			// Gear is single use: it is cleared and the cursor restored after any use.
			tb.activeGear = string.Empty;
			Screen.showCursor = true;
			tb.SetCrosshairs(false, string.Empty);
		}
	}
	#endregion
	 
	/*
	 * Here are all our different attacks
	 */
	private void Activate(string name)
	{
		switch(name)
		{
			case("Shortsword"):
				// Cleared before OnDamage so this strike gets past the hit-only branch.
				projHit = false;
				tb.GearUsed();
				// One point of damage; whether this kills depends on the health BaseMob sets up.
				OnDamage(1);
				// Grab Explosion prefab by name
				string rp = MasterConstList.ResourcePaths.GetGearPrefabByName("Sword PE");
				// Instantiate prefab
				Instantiate(Resources.Load(rp), mousePos, Quaternion.Euler(305,90,270));
				break;
			default:
				break;
		}
	}	
	
	#endregion
}
