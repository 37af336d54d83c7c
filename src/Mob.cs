/*
 * Runs one regular enemy. It builds a BaseMob from the level, name and class fields and copies the
 * computed stats into cached fields that the getters expose. Damage, healing and timed buffs all
 * change BaseMob first and then call UpdateStats, so the cached values are refreshed after each
 * change. A lethal hit may drop a scroll or gold, reports the kill, and removes the mob's
 * movement, attack and collider before the death animation removes it. Update also destroys the
 * object if its animation stops for several frames, and clicking the mob with a toolbar gear
 * selected applies that gear's damage or debuffs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Mob class.
/// </summary>
public class Mob : MonoBehaviour {

    /// <summary>
    /// A timed stat modifier. amount holds the delta GetBuff already computed from the stat's base
    /// value, not the raw argument given to OnBuff. id is the value OnBuff returns and RemoveBuff
    /// matches on.
    /// </summary>
    private struct Buff {
        public int id;
        public string opp;
        public float amount;
        public string stat;
    }

    // constants
    private const string DEATH_ANIMATION = "@Death";

    /// <summary>
    /// World point of the last click, with its depth fixed in OnMouseDown. Activate reads it to
    /// place sword and burst effects.
    /// </summary>
    private Vector3 mousePos;
    private BaseMob _mob;
    /// <summary>
    /// Active modifiers. UpdateBuffs re-sums the whole list after every add or remove instead of
    /// applying single deltas.
    /// </summary>
    private List<Buff> _buffs;
    /// <summary>
    /// Static, so every Mob instance draws its buff ids from one shared generator.
    /// </summary>
    private static System.Random buffIds = new System.Random();

    /// <summary>
    /// Awake reads mobName, level and mobClass to build the BaseMob, and Setup can overwrite them
    /// later. UpdateStats also refreshes level from BaseMob.
    /// </summary>
    public string mobName;

    public int level;

    public string mobClass;
    /// <summary>
    /// mobType is never assigned in this class. It is passed to Treasure.TreasureDropped and to
    /// MobDied.
    /// </summary>
    public string mobType;

    private GameSettings gameSettings;
    private MobMovement mobMove;
    private MobAttack mobAtk;
    private AnimationTimer animationTimer;
    private ToolbarScript tb;

    /// <summary>
    /// The stat fields from here down are copies of BaseMob values written by UpdateStats.
    /// </summary>
    private int damageSpread;
    private int range;
    private int attackSpeed;
    private float movementSpeed;
    public string animationNaming;
    public int currHealth;
    private int maxHealth;
    private int damage;
    private int goldDrop;
    private int expGain;
    /// <summary>
    /// Counts consecutive frames with no clip playing. Update resets it to 0 as soon as any clip
    /// plays.
    /// </summary>
    private int framesWithoutAnimation;

	/// <summary>
	/// Setup Base Mob
	/// </summary>
	public void Awake(){
        // The BaseMob is created here so it exists before any Start or Setup call. Setup
        // dereferences _mob and needs this to have run first.
        _mob = new BaseMob();
        _buffs = new List<Buff>();
        _mob.Level = level;      
        _mob.Name = mobName;      
        _mob.Class = new MobClass(mobClass);

        _mob.SetupHealth();
        _mob.SetupDamage();

        // Range comes straight from the MobClass, not from a BaseMob setup call.
        _mob.Range = _mob.Class.Range;

        _mob.SetupSpeed();
        _mob.SetupExpGain();
	}
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	public void Start () {
        // Precondition: objects tagged GameSettings and Toolbar exist in the scene. Otherwise
        // GetComponent is called on a null result and throws.
        GameObject gs = GameObject.FindWithTag("GameSettings");
        this.gameSettings = (GameSettings)gs.GetComponent("GameSettings");

        GameObject t = GameObject.FindWithTag("Toolbar");
        this.tb = (ToolbarScript)t.GetComponent("ToolbarScript");

        GameObject m = this.gameObject;
        this.mobMove = (MobMovement)m.GetComponent("MobMovement");
        this.mobAtk = (MobAttack)m.GetComponent("MobAttack");
        // Copies the Awake-built BaseMob values into the cached fields that the getters return.
        UpdateStats();

        this.animationTimer = (AnimationTimer)m.GetComponent("AnimationTimer");
	}

    /// <summary>
    /// Trace: each frame with no clip playing raises the counter from 0 up to 5, and the sixth such
    /// frame in a row destroys the object. A single frame with a clip playing resets the count, so
    /// short gaps between clips do not remove the mob.
    /// </summary>
    void Update() {
        //if the mob animation stops playing, then it shouldn't animate and it should be removed.
        if (!animation.isPlaying) {
            if (this.framesWithoutAnimation < 5) {
                this.framesWithoutAnimation++;
            } else {
                print("animation not playing, destroying gameobject");
                Destroy(gameObject);
            }
        } else {
            if (this.framesWithoutAnimation > 0) {
                this.framesWithoutAnimation = 0;
            }
        }
    }

    /// <summary>
    /// These getters return the cached copies, so they lag BaseMob until UpdateStats runs.
    /// </summary>
    public int CurrHealth {
        get { return this.currHealth; }
    }

    public int Damage {
        get { return this.damage; }
    }

    public int MaxHealth {
        get { return this.maxHealth; }
    }

    public int ExpGain {
        get { return this.expGain; }
    }

    public int AttackSpeed {
        get { return this.attackSpeed; }
    }

    public float MovementSpeed {
        get { return this.movementSpeed; }
    }

    public int Range {
        get { return this.range; }
    }

    public int DamageSpread {
        get { return this.damageSpread; }
    }

    /// <summary>
    /// Setup this instance.
    /// </summary>
    public void Setup(int Level, string Class, string Name) {      
        // Re-initialises the mob with a new level, class and name. _buffs is not cleared, so buffs
        // already in the list still count at the next UpdateBuffs.
        _mob.Level = Level;      
        _mob.Class = new MobClass(Class);           

        this.mobClass = Class;
        this.mobName = Name;            

        _mob.SetupHealth();
        _mob.SetupDamage();
        _mob.SetupSpeed();
        _mob.SetupExpGain();

        // Here Range is copied after the setup calls, while Awake copies it between them. Either
        // order gives the same value because it is read from the class.
        _mob.Range = _mob.Class.Range;

        _mob.Name = this.mobName;
        // Setup is where this class derives animationNaming. A mob that never gets Setup keeps
        // whatever value the field already had, and OnDamage uses that value to build the death
        // clip name.
        this.animationNaming = MasterConstList.AnimationNaming.GetAnimationName(this.mobClass, this.mobName);        

        UpdateStats();
    }

    /// <summary>
    /// mobAtk is paused only while it is enabled. After death, OnDamage destroys both components,
    /// so touching them throws. The catch logs that and the call then does nothing.
    /// </summary>
    public void PauseMob(bool isPaused) { 
        try {
            if (this.mobAtk.enabled) {
                this.mobAtk.PauseMob(isPaused);
            }
            this.mobMove.PauseMob(isPaused);
        } catch (System.Exception ex) {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Pulls every derived stat from BaseMob into the cached fields. It must follow any BaseMob
    /// change for the getters to be current. MobAttack copies Range, Damage, DamageSpread and
    /// AttackSpeed once, in its Start, so it does not see later refreshes.
    /// </summary>
    public void UpdateStats() {
        level = _mob.Level;
        currHealth = _mob.CurrHealth;
        damage = _mob.Power;        
        maxHealth = _mob.MaxHealth;
        expGain = _mob.ExpGain;
        attackSpeed = _mob.AttackSpeed;
        movementSpeed = _mob.MovementSpeed;
        range = _mob.Range;
        damageSpread = _mob.Spread;
    }

    /// <summary>
    /// When mob takes damage or dies from damage
    /// </summary>
    /// <param name="amount">Amount.</param>    
    public void OnDamage(int amount) {
        // Invincible mobs, dead mobs and amounts below 1 all return before any drop or death
        // logic. A further hit on a dead mob therefore cannot drop loot twice.
        if (_mob.Invincible) {
            return;
        }

        if (_mob.Dead) {
            return;
        }

        if (amount < 1) {
            return;
        }

        // A lethal hit while the mob is left of x = -11 is ignored completely. Example: with 5
        // health at x = -12, a hit of 5 returns here and health stays 5, while a hit of 4 still
        // lands and leaves 1.
        if (transform.position.x < -11 && amount >= _mob.CurrHealth) {
            return;
        }

        Transform myTransform = transform;

        // apply mob damage
        _mob.CurrHealth -= amount;
        UpdateStats();

        // BaseMob decides death after the subtraction; health is not compared here.
        if (_mob.Dead)
        {
            // There are two rolls. The first decides whether anything drops, and the second,
            // weighted by difficulty, chooses a scroll over gold. Any difficulty other than the
            // three named ones keeps the default of 8 percent.
            if (Treasure.RandomRoll(MasterConstList.SizeConstants.Treasure_Roll_Percent)) {
                string difficulty = this.gameSettings.userSettings.difficulty;
                int percDrop = 8;

                if (difficulty == "Easy") {
                    percDrop = 2;
                } else if (difficulty == "Normal") {
                    percDrop = 4;
                } else if (difficulty == "Uber") {
                    percDrop = 10;
                }

                if (Treasure.RandomRoll(percDrop)) {
                    this.gameSettings.scrollsDropped_ELS++;

                    // Scroll and gold both appear half a unit left of the mob and 0.01 further
                    // along z.
                    Vector3 scrollPos = new Vector3(myTransform.position.x - .5f, myTransform.position.y, myTransform.position.z + .01f);
                    GameObject scroll = (GameObject)Instantiate(Resources.Load(MasterConstList.ResourcePaths.ScrollPrefab), scrollPos, Quaternion.Euler(-21, 64, 12));
                    Scroll sc = (Scroll)scroll.GetComponent("Scroll");
                    sc.SetScroll(this.mobName);
                } else {
                    // goldInfo[0] selects the gold prefab and becomes SetGold's second argument.
                    // goldInfo[1] is the first argument.
                    int[] goldInfo = Treasure.TreasureDropped(this.mobType, this.level);
                    this.gameSettings.goldSeen_ELS++;
                    this.gameSettings.userSettings.goldStacksSeen++;

                    Vector3 goldPos = new Vector3(myTransform.position.x - .5f, myTransform.position.y, myTransform.position.z + .01f);
                    string path = MasterConstList.ResourcePaths.GetGoldPrefabByType(goldInfo[0]);
                    GameObject gold = (GameObject)Instantiate(Resources.Load(path), goldPos, Quaternion.Euler(15, 0, 0));
                    Gold g = (Gold)gold.GetComponent("Gold");
                    g.SetGold(goldInfo[1], goldInfo[0]);
                }
            }

            // The kill is reported with this mob's expGain before its components are removed.
            this.gameSettings.MobDied(this.mobClass, this.mobType, this.mobName, this.expGain);
            this.gameSettings.PlayDeathSoundFX(this.mobClass);

            // With movement, attack and collider removed, the corpse no longer moves or attacks
            // and receives no mouse events. The GameObject itself stays for the death clip, and
            // AnimationTimer is given "destroy" as the step after that clip.
            Destroy(this.mobMove);
            Destroy(this.mobAtk);
            Destroy(gameObject.GetComponent("Collider"));

            this.animationTimer.StartTimer(this.animationNaming + DEATH_ANIMATION, "destroy");

            // "flying" is compared case-insensitively, "Rat" exactly. Flying mobs shrink to 0.3
            // scale and rise to y = 4 over 4 seconds. Rats hide a child named Prefab_ShadowPlane,
            // which must exist under that name.
            if (this.mobClass.ToLower() == "flying") {
                iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(.3f, .3f, .3f), "time", 4));
                iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(gameObject.transform.position.x, 4, gameObject.transform.position.z), "time", 4));
            } else if (this.mobClass == "Rat") {
                transform.FindChild("Prefab_ShadowPlane").renderer.enabled = false;
            }

        } else {
            // Non-lethal hits are passed on to the movement component.
            mobMove.TakeDamage();
        }
    }

    /// <summary>
    /// When mob is healed
    /// </summary>
    /// <param name="amount">Amount.</param>
    public void OnHeal(int amount) {
        // Dead mobs and amounts below 1 are ignored as in OnDamage, but this method has no
        // invincibility check.
        if (_mob.Dead) { return; }

        if (amount < 1) { return; }

        // Healing is not capped here; any cap would come from BaseMob.
        _mob.CurrHealth += amount;
        UpdateStats();
    }

    /// <summary>
    /// When mob gets a buff/debuff.
    /// stat: name of stat to be buffed (point of enum?)
    /// opp: math symbol used [* , /]
    /// amount: what to multiply/divide by
    /// </summary>
    /// <param name="stat">Stat.</param>
    /// <param name="opp">Opp.</param>
    /// <param name="amount">Amount.</param>
    /// <returns>ID reference of buff to remove</returns>
    public int OnBuff(string stat, string opp, float amount) {
        Buff buff = new Buff();

        buff.stat = stat;
        buff.opp = opp;
        // One generator for all buffs, so buffs created in the same tick get different ids.
        buff.id = buffIds.Next();

        // The delta is computed once, against the base stat at call time. Damage buffs use
        // BasePower. A stat name outside these four cases leaves amount at 0, and UpdateBuffs
        // ignores it too, so such a buff only takes up an id.
        switch (stat) {
            case "MovementSpeed":
                buff.amount = GetBuff(_mob.BaseMovementSpeed, opp, amount);
                break;
            case "AttackSpeed":
                buff.amount = GetBuff(_mob.BaseAttackSpeed, opp, amount);
                break;
            case "Damage":
                buff.amount = GetBuff(_mob.BasePower, opp, amount);
                break;
            case "MaxHealth":
                buff.amount = GetBuff(_mob.BaseMaxHealth, opp, amount);
                break;
        }

        // The returned id is the only handle for removing the buff. Activate holds it until its
        // timer ends.
        _buffs.Add(buff);

        UpdateBuffs();

        return buff.id;
    }

    /// <summary>
    /// Removes the first buff whose id matches, and the break stops the foreach right after the
    /// list changes. An unknown id leaves the list as it is but still recomputes the totals.
    /// </summary>
    public void RemoveBuff(int id) {
        Buff buff = new Buff();
        buff.id = id;

        //find the buff
        foreach(Buff _b in _buffs){
            if (_b.id == id) {
                buff.stat = _b.stat;
                buff.amount = _b.amount;
                _buffs.Remove(_b);
                break;
            }
        }

        UpdateBuffs();
    }

    /// <summary>
    /// Turns an operator into an additive delta on Base. With Base 4: "+" 1 gives 1 (stat 5), "-" 1
    /// gives -1 (3), "*" 1.5 gives 2 (6), "/" 2 gives -2 (2). With "/" 3 the delta is -4/3, which
    /// leaves two-thirds of the base. An unrecognised operator gives 0.
    /// </summary>
    private float GetBuff(float Base, string opp, float amount) {
        float delta = 0;

        switch (opp) {
            case "+":
                delta = amount;
                break;
            case "-":
                delta = amount * -1;
                break;
            case "*":
                // For "*", a multiplier of 0 gives exactly -Base, the delta UpdateBuffs checks for
                // to hold the stat at 0.
                delta = (Base * amount) - Base;                
                break;
            case "/":
                delta = 0 - (Base / amount);
                break;
        }

        return delta;
    }

    /// <summary>
    /// Rebuilds all four totals from scratch, in index order MovementSpeed, AttackSpeed, Damage,
    /// MaxHealth. A "*" buff whose delta equals minus the base replaces the total and blocks every
    /// later buff for that stat. Buffs earlier in the list are summed first but then overwritten.
    /// Example: with base speed 4, a +1 buff followed by a multiply-by-0 buff gives a total of -4,
    /// not -3.
    /// </summary>
    private void UpdateBuffs() {
        //values are "MovementSpeed/AttackSpeed/Power/MaxHealth"
        float[] amounts = new float[4];

        //multipliers require the use of a 'stopping' variable
        bool[] stopBuff = new bool[4];

        //combine the amounts of the buffs/debuffs
        for (int i = 0; i < _buffs.Count; i++) {
            switch (_buffs[i].stat) {
                case "MovementSpeed":

                    if (_buffs[i].opp == "*") {
                        if (_buffs[i].amount == -_mob.BaseMovementSpeed) {
                            stopBuff[0] = true;
                            amounts[0] = _buffs[i].amount;
                            // continue here advances the for loop to the next buff and skips the
                            // additive path below.
                            continue;
                        }
                    }

                    if (!stopBuff[0]) {
                        amounts[0] += _buffs[i].amount;
                    }

                    break;
                case "AttackSpeed":

                    if (_buffs[i].opp == "*") {
                        if (_buffs[i].amount == -_mob.BaseAttackSpeed) {
                            stopBuff[1] = true;
                            amounts[1] = _buffs[i].amount;
                            continue;
                        }
                    }

                    if (!stopBuff[1]) {
                        amounts[1] += _buffs[i].amount;
                    }

                    break;
                case "Damage":

                    if (_buffs[i].opp == "*") {
                        if (_buffs[i].amount == -_mob.BasePower) {
                            stopBuff[2] = true;
                            amounts[2] = _buffs[i].amount;
                            continue;
                        }
                    }

                    if (!stopBuff[2]) {
                        amounts[2] += _buffs[i].amount;
                    }

                    break;
                case "MaxHealth":

                    if (_buffs[i].opp == "*") {
                        if (_buffs[i].amount == -_mob.BaseMaxHealth) {
                            stopBuff[3] = true;
                            amounts[3] = _buffs[i].amount;
                            continue;
                        }
                    }

                    if (!stopBuff[3]) {
                        amounts[3] += _buffs[i].amount;
                    }

                    break;
            }
        }

        //apply the buffs
        _mob.BuffMovementSpeed = amounts[0];
        // Three of the totals are truncated toward zero when cast to int, while movement speed
        // keeps its fraction. Example: -2.5 becomes -2.
        _mob.BuffAttackSpeed = (int)amounts[1];
        _mob.BuffDamage = (int)amounts[2];
        _mob.BuffMaxHealth = (int)amounts[3];

        UpdateStats();
    }

    /// <summary>
    /// Ends a gear effect. After the delay it removes each buff id, then destroys the effect object
    /// if it still exists. The null check is also false for an object Unity has already destroyed.
    /// The coroutine runs on this component, so it stops if the mob's GameObject is destroyed
    /// first.
    /// </summary>
    private IEnumerator BuffDelayTimer(float time, int[] IDs, GameObject PE) {
        yield return new WaitForSeconds(time);

        foreach (int id in IDs) {
            this.RemoveBuff(id);
        }

        if (PE != null) {
            Destroy(PE);
        }
    }

    // highlight the mob when hovering
    private void OnMouseEnter() {
        // The crosshair changes only while some gear other than Grenado is selected.
        if (this.tb.activeGear != string.Empty && this.tb.activeGear != "Grenado") {
            this.tb.SetCrosshairs(true, "Ready");
        }
    }

    // unhighlight the mob when leaving hover
    private void OnMouseExit() {
        if (this.tb.activeGear != string.Empty && this.tb.activeGear != "Grenado") {
            this.tb.SetCrosshairs(true, "Waiting");
        }
    }

    // using active gear on the mob
    private void OnMouseDown() {
        // The click is projected from screen to world and its depth set to 5.5 before Activate
        // reads it.
        this.mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 5.5f;

        // Activate runs before the selection is cleared, so each click uses the selected gear once
        // and leaves no gear selected.
        if (this.tb.activeGear != string.Empty) {
            this.Activate(this.tb.activeGear);

            this.tb.activeGear = string.Empty;
            this.tb.SetCrosshairs(false, string.Empty);
        }                
    }

    // logic of gear usage on the mob
    private void Activate(string name) {
        // Dispatches on the gear name. Unknown names do nothing and do not call GearUsed. Damage
        // scales with the player's level from user settings, which hides the mob's level field
        // here. For instance, a base of 10 and an added value of 1.5 at level 3 give 14.5, cast to
        // 14.
        Transform myT = transform;
        int[] IDs = new int[2];

        Vector3 mousePos = this.mousePos;

        string path;
        float delay;

        int level = this.gameSettings.userSettings.level;

        switch (name) {
            case "Shortsword":
                this.tb.GearUsed();

                float amount = MasterConstList.SizeConstants.Gear_Base_Damage_Shortsword + (level * MasterConstList.SizeConstants.Gear_Added_Percent_Damage_Shortsword);
                OnDamage((int)amount);

                path = MasterConstList.ResourcePaths.GetGearPrefabByName("Sword PE");
                Instantiate(Resources.Load(path), mousePos, Quaternion.Euler(305, 90, 270));
                break;
            case "Bone Longsword":
                this.tb.GearUsed();

                amount = MasterConstList.SizeConstants.Gear_Base_Damage_Bone_Longsword + (level * MasterConstList.SizeConstants.Gear_Added_Percent_Damage_Bone_Longsword);
                OnDamage((int)amount);

                path = MasterConstList.ResourcePaths.GetGearPrefabByName("Bone Sword PE");
                Instantiate(Resources.Load(path), mousePos, Quaternion.Euler(305, 90, 270));
                break;
            case "Silver Longsword":
                this.tb.GearUsed();

                amount = MasterConstList.SizeConstants.Gear_Base_Damage_Silver_Longsword + (level * MasterConstList.SizeConstants.Gear_Added_Percent_Damage_Silver_Longsword);
                OnDamage((int)amount);

                path = MasterConstList.ResourcePaths.GetGearPrefabByName("Silver Sword PE");
                Instantiate(Resources.Load(path), mousePos, Quaternion.Euler(305, 90, 270));
                break;
            case "Fishing Net":
                this.tb.GearUsed();

                delay = 3f;
                // Net and Web re-read the mouse position instead of using the stored click point.
                // They set movement and attack speed to zero until the timer removes both buffs,
                // after 3 seconds for Net and 7 for Web.
                mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mousePos.z = 5.5f;

                IDs[0] = this.OnBuff("MovementSpeed", "*", 0);
                IDs[1] = this.OnBuff("AttackSpeed", "*", 0);

                path = MasterConstList.ResourcePaths.GetGearPrefabByName("Fishing Net PE");
                GameObject net = (GameObject)Instantiate(Resources.Load(path), mousePos, Quaternion.Euler(270, 0, 0));
                // Parenting the effect to the mob makes it follow the mob and be destroyed with
                // it.
                net.transform.parent = myT;
                StartCoroutine(this.BuffDelayTimer(delay, IDs, net));
                break;
            case "Web":
                this.tb.GearUsed();

                delay = 7f;
                mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mousePos.z = 5.5f;

                IDs[0] = this.OnBuff("MovementSpeed", "*", 0);
                IDs[1] = this.OnBuff("AttackSpeed", "*", 0);

                path = MasterConstList.ResourcePaths.GetGearPrefabByName("Web PE");
                GameObject web = (GameObject)Instantiate(Resources.Load(path), mousePos, Quaternion.Euler(270, 0, 0));
                web.transform.parent = myT;
                StartCoroutine(this.BuffDelayTimer(delay, IDs, web));
                break;
            case "Frost Wand":
                this.tb.GearUsed();

                delay = 8f;

                amount = MasterConstList.SizeConstants.Gear_Base_Damage_Frost_Wand + (level * MasterConstList.SizeConstants.Gear_Added_Percent_Damage_Frost_Wand);
                // Frost Wand deals its damage first, then halves movement and attack speed for 8
                // seconds. With "/" 2 the delta is minus half the base. The burst appears at the
                // click point, and the lingering effect at depth 4.5 is parented to the mob.
                OnDamage((int)amount);

                IDs[0] = this.OnBuff("MovementSpeed", "/", 2);
                IDs[1] = this.OnBuff("AttackSpeed", "/", 2);

                path = MasterConstList.ResourcePaths.GetGearPrefabByName("Frost Wand Burst PE");
                Instantiate(Resources.Load(path), mousePos, Quaternion.Euler(270, 0, 0));                

                mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mousePos.z = 4.5f;
                path = MasterConstList.ResourcePaths.GetGearPrefabByName("Frost Wand PE");
                GameObject frost = (GameObject)Instantiate(Resources.Load(path), mousePos, Quaternion.identity);
                frost.transform.parent = myT;

                StartCoroutine(this.BuffDelayTimer(delay, IDs, frost));
                break;
        }
    }
    
}
