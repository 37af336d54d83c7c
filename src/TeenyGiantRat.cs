/*
 * Drives a tutorial rat. It wraps a level-one BaseMob built in Awake and copies that mob's stats
 * into its own fields through UpdateStats. Outside the first level it ignores damage until
 * GustUsed is called. When it dies it drops a tutorial scroll or gold, removes its movement
 * component, advances the tutorial through Waves and reports the death to GameSettings. Update
 * destroys the object if its animation stays stopped.
 */
using UnityEngine;

public class TeenyGiantRat : MonoBehaviour {
	public string mobClass;
	public string mobType;
	public bool firstLevel;
	
	public string mobName;
	private Vector3 mousePos;
	
	public bool gustUsed;
	
	private GameSettings gameSettings;
	private AnimationTimer animationTimer;
	
	private float movementSpeed;
	public string animationNaming;
	
	public int currHealth;
	private int maxHealth;
	
	private int goldDrop;
	private int expGain;
	
	private int framesWithoutAnimation;
	
    private BaseMob _mob;
   	
   	public void Awake() {
    	_mob = new BaseMob();
    	_mob.Level = 1;
    	_mob.Name = "Teeny Giant Rat";
    	// mobClass is a serialized field, so its inspector value is already set when Awake builds
    	// the class from it.
    	_mob.Class = new MobClass(mobClass);
    	_mob.SetupHealth();
    	_mob.SetupDamage();
    	_mob.Range = _mob.Class.Range;
    	_mob.SetupSpeed();
    	_mob.SetupExpGain();
    }
	
	public void Start() {
		GameObject gameSettingsGO = GameObject.FindWithTag("GameSettings");
		gameSettings = (GameSettings)gameSettingsGO.GetComponent("GameSettings");
		
		UpdateStats();
		
		animationTimer = (AnimationTimer)this.gameObject.GetComponent("AnimationTimer");
	}
	void Update() {
		//for some reason the rats sometimes disappear without ever calling MobDied, which ruins the tutorial.
		if (!this.animation.isPlaying) {
			// The counter reaches 5 after five idle frames, and the sixth frame in a row without
			// animation destroys the rat; any playing frame resets it.
			if (framesWithoutAnimation < 5) {
				framesWithoutAnimation++;
			} else {
				print ("animation not playing, destroying gameobject");
				Destroy(this.gameObject);
			}
		}
		else if (framesWithoutAnimation > 0) {
			framesWithoutAnimation = 0;
		}
	}
	
	public int CurrHealth{get{return currHealth;}}
	public int MaxHealth{get{return maxHealth;}}
	public int ExpGain{get{return expGain;}}
	public float MovementSpeed{get{return movementSpeed;}}
	
	public void UpdateStats(){
		mobName = _mob.Name;
		currHealth = _mob.CurrHealth;
		maxHealth = _mob.MaxHealth;
		expGain = _mob.ExpGain;
		movementSpeed = _mob.MovementSpeed;
	}
	
	public void OnDamage(int amount){
		
		if(_mob.Invincible) return;
		if(_mob.Dead) return;
		if(amount < 1) return;
		
		// On later levels the rat only flinches and takes no damage until a gust has been used on
		// it.
		if(!firstLevel && !gustUsed){
			animationTimer.StartTimer("Rat@Hit", "Rat@Walk");
			return;
		}
		
		Transform tr = transform;
		
		//***DAMAGE MOB START***//
		_mob.CurrHealth -= amount;
		// Re-copies the BaseMob stats so that CurrHealth and the other fields reflect the damage
		// just taken.
		UpdateStats();
		
		if(_mob.Dead) {
			if(Treasure.RandomRoll(100)) {
					//This is tutorial, so 100% chance
					if(!firstLevel) {
						gameSettings.scrollsDropped_ELS++;
						Vector3 vec = new Vector3(tr.position.x - 0.5f, tr.position.y, tr.position.z + 0.01f);
						GameObject g = (GameObject)Instantiate(Resources.Load(MasterConstList.ResourcePaths.ScrollPrefab), vec, Quaternion.Euler(-21.0f, 64.0f, 12.0f));
						Scroll s = (Scroll)g.GetComponent("Scroll");
						s.SetScroll(mobName);
						s.running = false;
						s.tutorialScroll = true;
						
					}
					else {
						gameSettings.goldSeen_ELS++;
						gameSettings.userSettings.goldStacksSeen++;
						Vector3 vec = new Vector3(tr.position.x - 0.5f, tr.position.y, tr.position.z + 0.01f);
						string prefab = MasterConstList.ResourcePaths.GetGoldPrefabByType(1);
						GameObject g = (GameObject)Instantiate(Resources.Load(prefab), vec, Quaternion.Euler(15.0f, 0.0f, 0.0f));
						Gold s = (Gold)g.GetComponent("Gold");
						s.SetGold(50, 1);
						s.running = false;
						s.tutorialGold = true;
					}
				}
			
			Destroy(transform.FindChild("Prefab_ShadowPlane").gameObject);
			// Removes the movement component so the dying rat stops walking and no longer switches
			// its animation.
			Destroy(this.gameObject.GetComponent("TeenyGiantRatMovement"));
			
			Waves waves = (Waves)GameObject.FindWithTag("Waves").GetComponent("Waves");
			// The pre-increment stores the new progression first, so Tutorial receives the
			// advanced step.
			waves.Tutorial(++gameSettings.tutorialProgression);
			
			gameSettings.MobDied(mobClass, mobType, mobName, 25);
			
			gameSettings.PlayDeathSoundFX(mobClass);
			animationTimer.StartTimer("Rat@Death", "destroy");
		}
	}
	
	public void GustUsed(){
		gustUsed = true;
	}
}
