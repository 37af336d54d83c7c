/*
 * Drives one boss from setup to death. Start looks up stats by name, configures the health,
 * movement and attack components, starts walking and begins a loop. That loop runs through
 * DetermineAction, which handles "Movement", "Attack" and "Derp" and reschedules itself through
 * the ActionDelay coroutine until isDead is set. The flags arrived, movementStarted, atk and
 * isPaused are shared between the loop and the overrides called from outside (Push, Pause,
 * BarrierUp, DeathAnimation); those overrides change the flags to steer the next pass. Separately,
 * Update chips damage off the tower every frame, and Activate applies player gear, whose timed
 * effects BuffDelayTimer undoes.
 */
using System.Collections;
using UnityEngine;

public class Murgie : BossMainAI
{

    //STATS
    private string bossName = "Murgie";
    /// <summary>
    /// Returned as-is by GetBossWidth.
    /// </summary>
    private const float BOSS_WIDTH = 3f;
    private const float EXTRA = 35f; //Roughly 1 second at Murgie's md = 35
    /// <summary>
    /// Each value indexes the animations array built in Start, so the order here must match that
    /// array's order.
    /// </summary>
    private enum anims { Idle, Walk, Attack, Hit, Death };

    //Variables
    private bool isPaused = false; //To allow for time duration actions
    private bool gotHit = false;
    private bool isDead = false;
    /// <summary>
    /// Set when DoneMoving first reports the endpoint and cleared by Push; once set, Derp hands
    /// control to the Attack chain.
    /// </summary>
    private bool arrived = false; //To determine whether Murgie has arrived
    /// <summary>
    /// Keeps Derp from starting a second Movement chain while one is already polling; Pause and
    /// BarrierUp also rewrite it.
    /// </summary>
    private bool movementStarted = false;
    private bool atk = false;  //To determine whether his attack should be timed for a barrier throw
    private float damageOwed = 0f; //Chip damage not yet dealt, below one point

    //Related game objects
    public AudioClip clip;
    /// <summary>
    /// Found in Start by the "Player" tag; Update damages it every frame.
    /// </summary>
    private Tower tower;

    //Related components
    private string[] animations;
    private BossMovement bossMove;
    private BossAttackTarget bossAttack;

    /// <summary>
    /// The animations array must exist before the Setup calls, which take animation names from it.
    /// </summary>
    private void Start()
    {
        //Animations and setup
        animations = new string[] {
			"Murgie@Idle", "Murgie@Walk", "Murgie@Attack", "Murgie@Hit", "Murgie@Death"	//0-4
		};
        // DamageNSpread is read at indices 0 and 1, so the stats entry for this name needs at
        // least two values there.
        var stats = MasterConstList.BossStatConstants.BossStats.GetStatsByName(this.bossName);
        this.bossMove = (BossMovement)this.gameObject.GetComponent("BossMovement");
        this.bossAttack = (BossAttackTarget)this.gameObject.GetComponent("BossAttackTarget");
        ((BossHealth)this.gameObject.GetComponent("BossHealth")).SetupHealth(stats.MaxHealth, 0);
        this.bossMove.Setup(stats.MovementSpeed, animations[(int)anims.Walk]);
        // Movement is released at once and movementStarted is set to match, so the first Derp pass
        // does not start a second movement.
        this.bossMove.MainHalt(false);
        this.movementStarted = true;
        this.bossAttack.Setup(stats.AttackSpeed, animations[(int)anims.Attack]);
        this.bossAttack.SetDamageStats(stats.DamageNSpread[0], stats.DamageNSpread[1]);

        //Setup external game objects
        this.tower = (Tower)GameObject.FindWithTag("Player").GetComponent("Tower");

        //Start loop
        DetermineAction("Derp");
        // The Derp pass above finds movementStarted already true and arrived false, so it only
        // schedules another Derp in 3 seconds; this call begins Movement polling.
        DetermineAction("Movement");
    }

    private void Update()
    {
        // Chip damage to the tower runs every frame while alive and not paused, independent of
        // arrival, attack state or the attack cooldown.
        if (!this.isPaused && !this.isDead)
        {
            // Whole points are dealt; the fraction left over is kept for the next frame, so the
            // rate stays 100 per second at any frame rate.
            int damagePerSecond = 100;
            this.damageOwed += damagePerSecond * Time.deltaTime;
            // The cast truncates the owed amount. At 60 fps, deltaTime is about 0.0167, adding
            // about 1.67 per frame: frame one deals 1 and keeps 0.67, frame two reaches 2.33,
            // deals 2 and keeps 0.33.
            int damage = (int)this.damageOwed;
            this.damageOwed -= damage;
            // On frames where less than one point is owed, damage is 0, and both calls still run
            // with 0.
            this.tower.OnDamage(damage);
            ((GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings")).DamageDelt(this.bossName, damage);
        }
    }

    #region Action methods
    /// <summary>
    /// Each branch either ends the chain, hands off to another action, or schedules a follow-up
    /// through ActionDelay. Derp calls Attack and Movement directly, so those run within the same
    /// frame.
    /// </summary>
    private void DetermineAction(string action)
    {
        if (this.isDead)
        {
            // Returning without scheduling anything ends the loop for good, and so does any
            // pending ActionDelay that resumes after death.
            return;
        }
        if (this.isPaused)
        {
            // The action is kept, so the same step resumes once Pause(false) clears the flag.
            StartCoroutine(ActionDelay(1f, action));
            return;
        }

        //Setup
        AnimationTimer animTimer = (AnimationTimer)this.gameObject.GetComponent("AnimationTimer");

        //Change Callout
        ((BossCallout)this.gameObject.GetComponent("BossCallout")).Callout();

        // While moving, this polls DoneMoving every 0.01 seconds. On arrival it halts and stops
        // the chain without scheduling Attack; the next 3-second Derp pass sees arrived and starts
        // attacking.
        if (action == "Movement") //Move
        {
            if (DoneMoving())
            {
                ((BossMovement)this.gameObject.GetComponent("BossMovement")).MainHalt(true);
                arrived = true;
                movementStarted = false;
            }
            else
            {
                StartCoroutine(ActionDelay(.01f, "Movement"));
            }

        }
        else if (action == "Attack")
        {
            // An attack speed of 0 holds the boss in a looping idle animation and checks again
            // every second without attacking.
            if (bossAttack.AttackSpeed == 0)
            {
                if (!this.animation.IsPlaying(animations[(int)anims.Idle]))
                {
                    animTimer.PlayLoopAnimation(animations[(int)anims.Idle]);
                }
                StartCoroutine(ActionDelay(1f, "Attack"));
                return;
            }

            if (!atk)
            {
                // Without atk, control goes back to Derp after 0.1 seconds so the next step is
                // chosen again.
                StartCoroutine(ActionDelay(.1f, "Derp"));
                return;
            }

            if (bossAttack.CoolingDown())
            {
                StartCoroutine(ActionDelay(1f, "Attack"));
                return;
            }
            else
            {
                // The value returned by Attack is used as the wait before the next Attack pass, so
                // attacks follow one another for as long as atk stays true.
                float length = bossAttack.Attack();
                StartCoroutine(ActionDelay(length, "Attack"));
                return;
            }
        }
        else if (action == "Derp") //Decide action
        {
            // This case is reached at startup only when movementStarted is false, and also after
            // Push, Pause or BarrierUp clear it. If the attack target is not the tower, an Attack
            // chain starts alongside the restarted movement. Execution then falls through to the
            // 3-second Derp below.
            if (!this.arrived && !this.movementStarted)
            {
                if (bossAttack.TargetStr() != "Tower")
                {
                    this.atk = true;
                    DetermineAction("Attack");
                }
                this.movementStarted = true;
                DetermineAction("Movement"); 
            }
            else if (this.arrived)
            {
                // atk is set only after this call, so the first Attack pass sees its previous
                // value. When that value is false, Attack returns to Derp after 0.1 seconds, and
                // that pass finds atk true. Returning here skips the 3-second Derp, so Derp stays
                // idle until Attack sends control back.
                DetermineAction("Attack");
                this.atk = true;
                return;
            }
            // Reached while movement is still in progress, and after the restart case above; the
            // decision is made again in 3 seconds.
            StartCoroutine(ActionDelay(3f, "Derp"));
        }
    }

    private bool DoneMoving()
    {
        // Arrival is a strict comparison: x = -1.5 counts as arrived, while x = -2 exactly does
        // not.
        float endpoint = -2f;
        if (transform.position.x > endpoint)
        {
            return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// Plays the attack sound and shakes the main camera by up to 1 unit in x and y for half a
    /// second, with arguments passed to iTween as a Hashtable.
    /// </summary>
    public void AttackEffect()
    {
        ((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound("Turtoom Attack");
        Hashtable iTweenArguments = new Hashtable();
        iTweenArguments.Add("x", 1f);
        iTweenArguments.Add("y", 1f);
        iTweenArguments.Add("time", .5f);
        iTween.ShakePosition(Camera.mainCamera.gameObject, iTweenArguments);
    }

    #region Function overrides
    /// <summary>
    /// Clearing all three flags puts the next Derp pass into its restart case, so movement resumes
    /// and atk stays false until reset.
    /// </summary>
    public override void Push()
    {
        ((BossLinearMovement)this.gameObject.GetComponent("BossLinearMovement")).Push();
        this.arrived = false;
        this.atk = false;
        this.movementStarted = false;
    }

    public override void Pause(bool pause)
    {
        this.isPaused = pause;
        // An arrived boss stays halted after unpausing. movementStarted then mirrors whether
        // BossMovement actually moves, so Derp can restart a stopped walk.
        this.bossMove.MainHalt(pause || this.arrived);
        this.movementStarted = bossMove.IsMoving();
        // Pausing clears atk, so a pending Attack pass drops back to Derp. Unpausing sets atk
        // again.
        this.atk = !pause;
    }

    public override void HitAnimation()
    {
        if (isDead)
        {
            return;
        }
        // A hit already playing is not restarted.
        if (this.animation.IsPlaying(animations[(int)anims.Hit]))
        {
            return;
        }
        // This is the animation to return to after the hit: walk if moving; otherwise attack if
        // attack is playing; otherwise idle.
        string anim;
        if (this.bossMove.IsMoving())
        {
            anim = animations[(int)anims.Walk];
        }
        else
        {
            anim = animations[(int)anims.Idle];
            if (this.animation.IsPlaying(animations[(int)anims.Attack]))
            {
                anim = animations[(int)anims.Attack];
            }
        }

        ((AnimationTimer)this.gameObject.GetComponent("AnimationTimer")).StartTimer(animations[(int)anims.Hit], anim);
        this.gotHit = true;
    }

    public override void DeathAnimation()
    {
        GameSettings gameSettings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
        // isDead is set first so that Update and every pending ActionDelay stop at their dead
        // checks.
        this.isDead = true;
        this.atk = false;
        if (Treasure.RandomRoll(100))
        {
            // Scroll chance by difficulty: Easy 10, Normal 20, Uber 50, and 40 for any other
            // value. A drop is either a scroll or gold, never both.
            string difficulty = gameSettings.userSettings.difficulty;
            int scrollChance = 40;
            if (difficulty == "Easy")
            {
                scrollChance = 10;
            }
            else if (difficulty == "Normal")
            {
                scrollChance = 20;
            }
            else if (difficulty == "Uber")
            {
                scrollChance = 50;
            }
            if (Treasure.RandomRoll(scrollChance))
            {
                gameSettings.scrollsDropped_ELS++;
                // Drops appear half a unit left of the boss, at a fixed z of 6.
                Vector3 position = new Vector3(transform.position.x - 0.5f, transform.position.y, 6f);
                GameObject scroll = (GameObject)Object.Instantiate(Resources.Load(MasterConstList.ResourcePaths.ScrollPrefab), position, Quaternion.Euler(-21f, 64f, 12f));
                ((Scroll)scroll.GetComponent("Scroll")).SetScroll(this.bossName);
            }
            else
            {
                // treasure[0] selects the gold prefab and is passed back as SetGold's second
                // argument, with treasure[1] as its first.
                int[] treasure = Treasure.TreasureDropped("Boss", 10);
                gameSettings.goldSeen_ELS++;
                gameSettings.userSettings.goldStacksSeen++;
                Vector3 goldPosition = new Vector3(transform.position.x - 0.5f, transform.position.y, 6f);
                string goldPrefab = MasterConstList.ResourcePaths.GetGoldPrefabByType(treasure[0]);
                GameObject gold = (GameObject)Object.Instantiate(Resources.Load(goldPrefab), goldPosition, Quaternion.Euler(15f, 0f, 0f));
                ((Gold)gold.GetComponent("Gold")).SetGold(treasure[1], treasure[0]);
            }
        }
        gameSettings.MobDied("Turtoom Boss", "Boss", this.bossName, 1000);
        ((AnimationTimer)this.gameObject.GetComponent("AnimationTimer")).StartTimer(animations[(int)anims.Death], "destroy");
        ((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound("Boss Death", this.clip, 0f);
        // The collider and the movement and attack components are removed after the drop and
        // report. The loop no longer reaches bossMove or bossAttack, because isDead stops
        // DetermineAction first.
        Object.Destroy(this.collider);
        Object.Destroy(this.bossMove);
        Object.Destroy(this.bossAttack);
    }

    public override void BarrierUp(bool barrierUp)
    {
        // A raised barrier clears movementStarted and sets atk, so the next Derp pass before
        // arrival restarts movement. Lowering the barrier does the reverse.
        this.movementStarted = !barrierUp;
        this.atk = barrierUp;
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
        //None for now
    }
    #endregion

    #region Timers
    /// <summary>
    /// After the delay, the effect object is destroyed if it still exists, and the gear is undone.
    /// Net and web release the halt. Frost doubles both speeds back; for example, speed 4, halved
    /// to 2, returns to 4. Two overlapping frosts halve twice and later double twice.
    /// </summary>
    IEnumerator BuffDelayTimer(float time, string buffName, GameObject PE)
    {
        yield return new WaitForSeconds(time);
        if (PE != null)
        {
            Destroy(PE);
        }
        switch (buffName)
        {
        case "Fishing Net":
            this.bossMove.Halt(false);
            break;
        case "Web":
            this.bossMove.Halt(false);
            break;
        case "Frost Wand":
            this.bossMove.MovementSpeed *= 2f;
            this.bossAttack.AttackSpeed *= 2f;
            break;
        }
    }

    IEnumerator ActionDelay(float time, string action)
    {
        // Unity resumes this coroutine after the given seconds of scaled time, then runs the
        // stored action.
        yield return new WaitForSeconds(time);
        DetermineAction(action);
    }
    #endregion

    /// <summary>
    /// The effect position comes from the mouse in world space. Each known gear name reports its
    /// use to the toolbar; an unknown name does nothing. Swords deal 1, 3 or 8 damage. Net and web
    /// halt movement for 3 or 7 seconds. Frost deals 5 damage and halves both speeds for 8 seconds.
    /// </summary>
    public override void Activate(string name)
    {
        GameObject snare;
        Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        string prefab;
        float delayTime;
        BossHealth health = (BossHealth)gameObject.GetComponent("BossHealth");
        ToolbarScript toolbar = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
        switch (name)
        {
        case "Shortsword":
            toolbar.GearUsed();
            health.OnDamage(1);
            gotHit = true;
            prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Sword PE");
            Instantiate(Resources.Load(prefab), position, Quaternion.Euler(305f, 90f, 270f));
            break;
        case "Bone Longsword":
            toolbar.GearUsed();
            health.OnDamage(3);
            gotHit = true;
            prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Bone Sword PE");
            Instantiate(Resources.Load(prefab), position, Quaternion.Euler(305f, 90f, 270f));
            break;
        case "Silver Longsword":
            toolbar.GearUsed();
            health.OnDamage(8);
            gotHit = true;
            prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Silver Sword PE");
            Instantiate(Resources.Load(prefab), position, Quaternion.Euler(305f, 90f, 270f));
            break;
        case "Fishing Net":
            toolbar.GearUsed();
            delayTime = 3f;
            position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            position.z = 15.5f;
            prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Fishing Net PE");
            snare = (GameObject)Instantiate(Resources.Load(prefab), position, Quaternion.Euler(270f, 0f, 0f));
            // The snare is parented to the boss, so it follows the boss's transform until
            // BuffDelayTimer removes it.
            snare.transform.parent = transform;
            this.bossMove.Halt(true);
            StartCoroutine(BuffDelayTimer(delayTime, name, snare));
            break;
        case "Web":
            toolbar.GearUsed();
            delayTime = 7f;
            position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            position.z = 15.5f;
            prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Web PE");
            snare = (GameObject)Instantiate(Resources.Load(prefab), position, Quaternion.Euler(270f, 0f, 0f));
            snare.transform.parent = transform;
            this.bossMove.Halt(true);
            StartCoroutine(BuffDelayTimer(delayTime, name, snare));
            break;
        case "Frost Wand":
            toolbar.GearUsed();
            delayTime = 8f;
            health.OnDamage(5);
            gotHit = true;
            prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Frost Wand Burst PE");
            Instantiate(Resources.Load(prefab), position, Quaternion.Euler(270f, 0f, 0f));
            position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            position.z = 4.5f;
            prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Frost Wand PE");
            GameObject frost = (GameObject)Instantiate(Resources.Load(prefab), position, Quaternion.identity);
            frost.transform.parent = transform;
            // This halving is undone by the doubling in BuffDelayTimer once the 8 seconds end.
            this.bossMove.MovementSpeed /= 2f;
            this.bossAttack.AttackSpeed /= 2f;
            StartCoroutine(BuffDelayTimer(delayTime, name, frost));
            break;
        }
    }
}
