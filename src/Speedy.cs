/*
 * Drives one boss that waits before it starts walking. Start looks up stats by name, configures
 * the health, communications, movement and attack components, keeps movement halted, runs one Derp
 * pass and schedules a "Start" action three seconds later that releases movement. From then on,
 * DetermineAction cycles among "Movement", "Attack" and "Derp", each scheduling the next through
 * ActionDelay until isDead is set. The flags arrived, movementStarted, started, atk and isPaused
 * are shared between that loop and the overrides called from outside (Push, Pause, BarrierUp,
 * DeathAnimation). Activate applies player gear, and BuffDelayTimer undoes its halts and slows
 * after their durations.
 */
using System.Collections;
using UnityEngine;

public class Speedy : BossMainAI
{

    //STATS
    private string bossName = "Speedy";
    /// <summary>
    /// Returned as-is by GetBossWidth.
    /// </summary>
    private const float BOSS_WIDTH = 3f;
    private const float EXTRA = 35f; //Roughly 1 second at Speedy's md = 35
    /// <summary>
    /// Each value indexes the animations array built in Start, so the order here must match that
    /// array's order.
    /// </summary>
    private enum anims { Idle, Walk, Attack, Hit, Death };

    //Variables
    private bool isPaused = false; //To allow for time duration actions
    /// <summary>
    /// Once true, DetermineAction returns at its first check, which ends every pending chain.
    /// </summary>
    private bool isDead = false;
    /// <summary>
    /// Set by the Movement branch on reaching the endpoint and cleared by Push; once set, Derp
    /// hands control to Attack.
    /// </summary>
    private bool arrived = false; //To determine whether Speedy has arrived
    private bool movementStarted = false;
    /// <summary>
    /// Until this is true, Pause keeps movement halted whatever the pause value.
    /// </summary>
    private bool started = false; //Set by the delayed "Start" action
    private bool atk = false;  //To determine whether his attack should be timed for a barrier throw

    //Related game objects
    public AudioClip clip;

    //Related components
    private string[] animations;
    private BossMovement bossMove;
    private BossAttackTarget bossAttack;

    /// <summary>
    /// The animations array must exist before the Setup calls, which take animation names from it.
    /// </summary>
    void Start()
    {
        //Animations and setup
        animations = new string[] {
			"Speedy@Idle", "Speedy@Walk", "Speedy@Attack", "Speedy@Hit", "Speedy@Death"	//0-4
		};
        var stats = MasterConstList.BossStatConstants.BossStats.GetStatsByName(this.bossName);
        this.bossMove = (BossMovement)this.gameObject.GetComponent("BossMovement");
        this.bossAttack = (BossAttackTarget)this.gameObject.GetComponent("BossAttackTarget");
        ((BossHealth)this.gameObject.GetComponent("BossHealth")).SetupHealth(stats.MaxHealth, 0);
        ((BossCommunications)this.gameObject.GetComponent("BossCommunications")).Setup(this.bossName);
        this.bossMove.Setup(stats.MovementSpeed, animations[(int)anims.Walk]);
        // The boss stays halted until the delayed "Start" action, and movementStarted is set to
        // match.
        this.bossMove.MainHalt(true);
        this.movementStarted = false;
        this.bossAttack.Setup(stats.AttackSpeed, animations[(int)anims.Attack]);
        this.bossAttack.SetDamageStats(stats.DamageNSpread[0], stats.DamageNSpread[1]);

        //Start loop
        DetermineAction("Derp");
        // The Derp pass just run finds neither arrived nor movementStarted set. It may start
        // attacking, and it begins Movement polling while still halted. Three seconds later,
        // "Start" releases the halt.
        StartCoroutine(ActionDelay(3, "Start"));
    }

    #region Action methods
    private void DetermineAction(string action)
    {
        if (this.isDead)
        {
            return;
        }
        if (this.isPaused)
        {
            StartCoroutine(ActionDelay(1f, action));
            return;
        }

        //Setup
        AnimationTimer animTimer = (AnimationTimer)this.gameObject.GetComponent("AnimationTimer");

        //Change Callout
        ((BossCallout)this.gameObject.GetComponent("BossCallout")).Callout();

        // This releases movement, marks the boss as started, and begins another Movement poll one
        // second later.
        if (action == "Start") //Start
        {
            this.bossMove.MainHalt(false);
            movementStarted = true;
            started = true;
            StartCoroutine(ActionDelay(1f, "Movement"));         
        }
        else if (action == "Movement") //Move
        {
            // While moving, this polls DoneMoving every 0.01 seconds. On arrival it halts and
            // stops the chain; the next 3-second Derp pass sees arrived and starts attacking.
            if (DoneMoving())
            {
                ((BossMovement)this.gameObject.GetComponent("BossMovement")).MainHalt(true);
                arrived = true;
                movementStarted = false;

                //Otherwise Speedy goes into his walk animation between movement and attack
                animTimer.PlayLoopAnimation(animations[(int)anims.Attack]);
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
                // attacks chain back to back while atk holds.
                float length = bossAttack.Attack();
                StartCoroutine(ActionDelay(length, "Attack"));
                return;
            }
        }
        else if (action == "Derp") //Decide action
        {
            // If the attack target is not the tower, an Attack chain runs alongside the restarted
            // movement. Execution then falls through to the 3-second Derp below.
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
                // atk is set only after this call. If it was false, Attack returns to Derp in 0.1
                // seconds, and that pass finds atk true. Returning here keeps Derp idle until
                // Attack sends control back.
                DetermineAction("Attack");
                this.atk = true;
                return;
            }
            StartCoroutine(ActionDelay(3f, "Derp"));
        }
    }

    private bool DoneMoving()
    {
        // Arrival is strict: x = 0.3 counts as arrived, while x = 0.22 exactly does not.
        float endpoint = .22f;
        if (transform.position.x > endpoint)
        {
            return true;
        }
        return false;
    }
    #endregion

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
        // Movement stays halted while paused, after arrival, or before the "Start" action, so
        // unpausing early does not release the boss. movementStarted then mirrors the real motion
        // state.
        this.bossMove.MainHalt(pause || this.arrived || !this.started);
        this.movementStarted = bossMove.IsMoving();
        // Pausing clears atk, so a pending Attack pass drops back to Derp.
        this.atk = !pause;
    }

    /// <summary>
    /// There is no check for a hit already playing, so every call starts the hit timer again. The
    /// animation to return to is walk when moving, otherwise attack if it is playing, otherwise
    /// idle.
    /// </summary>
    public override void HitAnimation()
    {
        if (isDead)
        {
            return;
        }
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
    }

    public override void DeathAnimation()
    {
        GameSettings gameSettings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
        // isDead is set first so every pending ActionDelay stops at its dead check.
        this.isDead = true;
        this.atk = false;
        if (Treasure.RandomRoll(100))
        {
            // Scroll chance by difficulty: Easy 10, Normal 20, Uber 50, and 40 for any other
            // value. A drop is either a scroll or gold.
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
                // Drops appear half a unit left of the boss, at the boss's own z plus 0.01.
                Vector3 position = new Vector3(transform.position.x - 0.5f, transform.position.y, transform.position.z + .01f);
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
                Vector3 goldPosition = new Vector3(transform.position.x - 0.5f, transform.position.y, transform.position.z + .01f);
                string goldPrefab = MasterConstList.ResourcePaths.GetGoldPrefabByType(treasure[0]);
                GameObject gold = (GameObject)Object.Instantiate(Resources.Load(goldPrefab), goldPosition, Quaternion.Euler(15f, 0f, 0f));
                ((Gold)gold.GetComponent("Gold")).SetGold(treasure[1], treasure[0]);
            }
        }
        gameSettings.MobDied("Slemor Boss", "Boss", this.bossName, 600);
        ((AnimationTimer)this.gameObject.GetComponent("AnimationTimer")).StartTimer(animations[(int)anims.Death], "destroy");
        ((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound("Boss Death", this.clip, 0f);
        // The loop no longer reaches bossMove or bossAttack after these are destroyed, because
        // isDead stops DetermineAction first.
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
    /// After the delay, the effect object is destroyed if it still exists. Net and web release the
    /// halt; frost doubles both speeds back. For example, attack speed 2, halved to 1, returns to
    /// 2.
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

    /// <summary>
    /// Resumes after the given seconds of scaled time and runs the stored action, which is how
    /// every step of the loop is spaced.
    /// </summary>
    IEnumerator ActionDelay(float time, string action)
    {
        yield return new WaitForSeconds(time);
        DetermineAction(action);
    }
    #endregion

    /// <summary>
    /// The effect position comes from the mouse in world space. Each known gear name reports its
    /// use to the toolbar, and an unknown name does nothing. Swords deal 1, 3 or 8 damage. Net and
    /// web halt movement for 3 or 7 seconds. Frost deals 5 damage and halves both speeds for 8
    /// seconds.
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
            prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Sword PE");
            Instantiate(Resources.Load(prefab), position, Quaternion.Euler(305f, 90f, 270f));
            break;
        case "Bone Longsword":
            toolbar.GearUsed();
            health.OnDamage(3);
            prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Bone Sword PE");
            Instantiate(Resources.Load(prefab), position, Quaternion.Euler(305f, 90f, 270f));
            break;
        case "Silver Longsword":
            toolbar.GearUsed();
            health.OnDamage(8);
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
            prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Frost Wand Burst PE");
            Instantiate(Resources.Load(prefab), position, Quaternion.Euler(270f, 0f, 0f));
            position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            position.z = 4.5f;
            prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Frost Wand PE");
            GameObject frost = (GameObject)Instantiate(Resources.Load(prefab), position, Quaternion.identity);
            frost.transform.parent = transform;
            // This halving is undone by the doubling in BuffDelayTimer after 8 seconds.
            this.bossMove.MovementSpeed /= 2f;
            this.bossAttack.AttackSpeed /= 2f;
            StartCoroutine(BuffDelayTimer(delayTime, name, frost));
            break;
        }
    }
}
