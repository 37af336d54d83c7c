/*
 * Runs a boss that loads its stats by name, waits three seconds, then walks right at one unit per
 * second until it passes x = -9.61. From then on DetermineAction and ActionDelay call each other
 * through coroutines. "Derp" waits until the boss has arrived, and "Attack" repeats after a
 * one-second wait or after the attack clip's length. The flags isPaused, atk and isDead gate that
 * loop and are set by Pause, BarrierUp and DeathAnimation. Gear clicks deal fixed damage through
 * BossHealth, and Frost Wand halves attack speed for eight seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The obliterator.
/// </summary>
public class TheObliterator : BossMainAI {

    private const float BOSS_WIDTH = 3.0f;
    private const float EXTRA = 35f;

    /// <summary>
    /// The enum values index the animations array, so their order must match the clip list built in
    /// Start.
    /// </summary>
    enum anims { Idle, Walk, Attack, Hit, Death };

    private bool isPaused;
    private bool isDead;
    /// <summary>
    /// arrived becomes true once the boss passes the stop point. atk must be true for an Attack
    /// action to fire instead of going back to Derp.
    /// </summary>
    private bool arrived;
    private bool atk;

    public GameObject deathPE;
    public AudioClip clip;

    /// <summary>
    /// Set by the StartWalking coroutine three seconds after Start.
    /// </summary>
    private bool startWalking;

    private string[] animations;

    private string bossName = "The Obliterator";

    private BossAttackTarget bossAttack;

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start() {

        animations = new string[] { "TheObliterator@Idle", "TheObliterator@Walk", "TheObliterator@Attack", "TheObliterator@Hit", "TheObliterator@Death" };
        // Stats are looked up by bossName, so that string must match an entry in the stat table.
        // DamageNSpread holds damage at index 0 and spread at index 1.
        MasterConstList.BossStatConstants.bossStats stats = MasterConstList.BossStatConstants.BossStats.GetStatsByName(bossName);

        this.bossAttack = (BossAttackTarget)gameObject.GetComponent("BossAttackTarget");
        ((BossHealth)gameObject.GetComponent("BossHealth")).SetupHealth(stats.MaxHealth);
        this.bossAttack.Setup(stats.AttackSpeed, this.animations[(int)anims.Attack]);
        this.bossAttack.SetDamageStats(stats.DamageNSpread[0], stats.DamageNSpread[1]);

        StartCoroutine(StartWalking());

        ((BossCallout)gameObject.GetComponent("BossCallout")).Callout();

    }

    void Update() {

        // The first frame past the stop point sets arrived and schedules a Derp one second later.
        // Later frames skip that branch, so the action loop starts once per arrival.
        if (startWalking && !isPaused) {
            if (!DoneMoving()) {
                transform.Translate(Vector3.right * Time.deltaTime);

                this.arrived = false;
            } else if (!this.arrived) {
                this.arrived = true;

                StartCoroutine(ActionDelay(1, "Derp"));
            }
        }
    }

    /// <summary>
    /// While paused, the same action is retried every second. After death every call returns at
    /// once and schedules nothing, which ends the loop.
    /// </summary>
    private void DetermineAction(string action) {
        if (isDead) return;
        if (this.isPaused) {
            StartCoroutine(ActionDelay(1, action));
            return;
        }

        AnimationTimer at = (AnimationTimer)gameObject.GetComponent("AnimationTimer");

        ((BossCallout)gameObject.GetComponent("BossCallout")).Callout();

        if (action == "Attack") {
            // determine attack speed        
            if (bossAttack.AttackSpeed == 0) {
                if (!animation.IsPlaying(this.animations[(int)anims.Idle])) {
                    at.PlayLoopAnimation(this.animations[(int)anims.Idle]);
                }

                StartCoroutine(ActionDelay(1, "Attack"));

                return;
            } else if (!this.atk) {
                StartCoroutine(ActionDelay(0.1f, "Derp"));
                return;
            }

            // While the cooldown runs, the attack is retried once a second. Otherwise the attack
            // clip plays and the next Attack waits for the length that Attack() returns.
            if (bossAttack.CoolingDown()) {
                StartCoroutine(ActionDelay(1, "Attack"));
            } else {
                at.PlayLoopAnimation(this.animations[(int)anims.Attack]);
                float animLength = bossAttack.Attack();

                StartCoroutine(ActionDelay(animLength, "Attack"));
            }
        } else if (action == "Derp") {
            // Before arrival, Derp checks again every 3 seconds.
            if (this.arrived) {
                DetermineAction("Attack");

                this.atk = true;

                return;
            }

            StartCoroutine(ActionDelay(3, "Derp"));
        }
    }

    private bool DoneMoving() {
        // Any x greater than -9.61 counts as done, because the boss walks in the +x direction.
        float x = -9.61f; // stop after X position is reached

        if (transform.position.x > x) {
            return true;
        }
        return false;
    }

    public override void Push() {
    }

    /// <summary>
    /// Pausing clears atk and unpausing sets it, which replaces any value BarrierUp left. Every
    /// object tagged BProjectile is paused as well, and the catch skips any that lack a
    /// BossProjectile component.
    /// </summary>
    public override void Pause(bool pause) {
        this.isPaused = pause;
        this.atk = !pause;

        
        ((BossRangedAttack)gameObject.GetComponent("BossRangedAttack")).Pause(pause);

        GameObject[] bossProjs = GameObject.FindGameObjectsWithTag("BProjectile");

        for (int i = 0; i < bossProjs.Length; i++) {
            try {
                BossProjectile b_proj = (BossProjectile)bossProjs[i].GetComponent("BossProjectile");

                b_proj.Pause(pause);
            } catch (System.Exception) {
                continue;
            }
        }
    }

    /// <summary>
    /// Swap out current animation for the hit animation
    /// </summary>
    public override void HitAnimation() {
        // Ignored after death and while the attack clip plays, so a hit does not cut an attack
        // short. After the hit clip, AnimationTimer returns to idle.
        if (isDead) return;

        string lastAnimation = animations[(int)anims.Idle]; //default to idle animation

        // check if attack animation is active
        if (animation.IsPlaying(animations[(int)anims.Attack])) { return; }

        AnimationTimer at = (AnimationTimer)gameObject.GetComponent("AnimationTimer");
        at.StartTimer(animations[(int)anims.Hit], lastAnimation);
    }

    public override void DeathAnimation() {
        GameSettings gs = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");

        this.isDead = true;
        this.atk = false;

        Transform myTransform = transform;

        // The first roll decides whether loot drops at all. The second gives a scroll at 10, 20 or
        // 50 percent for Easy, Normal or Uber, and 40 percent for any other difficulty.
        if (Treasure.RandomRoll(100)) {
            string difficulty = gs.userSettings.difficulty;
            int percDrop = 40;

            if (difficulty == "Easy") {
                percDrop = 10;
            } else if (difficulty == "Normal") {
                percDrop = 20;
            } else if (difficulty == "Uber") {
                percDrop = 50;
            }

            if (Treasure.RandomRoll(percDrop)) {
                gs.scrollsDropped_ELS++;

                Vector3 scrollPos = new Vector3(myTransform.position.x - .5f, myTransform.position.y , myTransform.position.z + .01f);
                GameObject scroll = (GameObject)Instantiate(Resources.Load(MasterConstList.ResourcePaths.ScrollPrefab), scrollPos, Quaternion.Euler(-21, 64, 12));
                Scroll sc = (Scroll)scroll.GetComponent("Scroll");
                sc.SetScroll(bossName);
            } else {
                // Gold uses the Boss type at a fixed level of 10, and the kill is reported with a
                // fixed 700 experience.
                int[] goldInfo = Treasure.TreasureDropped("Boss", 10);
                gs.goldSeen_ELS++;
                gs.userSettings.goldStacksSeen++;

                Vector3 goldPos = new Vector3(myTransform.position.x - .5f, myTransform.position.y, myTransform.position.z + .01f);
                string path = MasterConstList.ResourcePaths.GetGoldPrefabByType(goldInfo[0]);
                GameObject gold = (GameObject)Instantiate(Resources.Load(path), goldPos, Quaternion.Euler(15, 0, 0));
                Gold g = (Gold)gold.GetComponent("Gold");
                g.SetGold(goldInfo[1], goldInfo[0]);
            }
        }

        gs.MobDied("Obliterator", "Boss", bossName, 700);

        AnimationTimer at = (AnimationTimer)gameObject.GetComponent("AnimationTimer");
        // The death clip hands off to "destroy". Removing the collider and the attack component
        // keeps the corpse from taking clicks or attacking while the clip plays.
        at.StartTimer(animations[(int)anims.Death], "destroy");

        Instantiate(deathPE, new Vector3(myTransform.position.x, myTransform.position.y + 2.95f, myTransform.position.z + 1), Quaternion.Euler(270, 0, 0));

        SFXControl sfx = (SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl");
        sfx.PlaySound("Boss Death", this.clip, 0f);

        Destroy(collider);
        Destroy(this.bossAttack);
    }

    public override void BarrierUp(bool barrierUp) {
        this.atk = barrierUp;
    }

    public override float GetBossWidth() {
        return BOSS_WIDTH;
    }

    public override float GetExtra() {
        return EXTRA;
    }

    public override bool IsDead() {
        return isDead;
    }

    public override void YourTurn(string action) {
    }

    /// <summary>
    /// Only Frost Wand changes a stat when its timer ends, doubling the attack speed that Activate
    /// halved. Net and Web only lose their effect object, because Activate changes no stat for
    /// them.
    /// </summary>
    private IEnumerator BuffDelayTimer(float time, string buffName, GameObject PE) {
        yield return new WaitForSeconds(time);

        if (PE != null) {
            Destroy(PE);
        }

        switch (buffName) {
            case "Frost Wand":
                this.bossAttack.AttackSpeed *= 2;
                break;
        }
    }

    private IEnumerator ActionDelay(float time, string action) {
        yield return new WaitForSeconds(time);
        DetermineAction(action);
    }

    private IEnumerator StartWalking() {
        yield return new WaitForSeconds(3);
        this.startWalking = true;
    }

    /// <summary>
    /// Gear damage here is fixed per item: 1, 3, 8 and 5. It does not scale with player level. Net
    /// and Web effects sit at depth 15.5, while the Frost Wand burst keeps the projected depth of
    /// the mouse point.
    /// </summary>
    public override void Activate(string name) {
        Transform myT = transform;

        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        string path;
        float delay;
        BossHealth health = (BossHealth)gameObject.GetComponent("BossHealth");
        ToolbarScript tb = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");

        switch (name) {
            case "Shortsword":
                tb.GearUsed();
                health.OnDamage(1);
                path = MasterConstList.ResourcePaths.GetGearPrefabByName("Sword PE");
                Instantiate(Resources.Load(path), mousePos, Quaternion.Euler(305, 90, 270));
                break;
            case "Bone Longsword":
                tb.GearUsed();
                health.OnDamage(3);
                path = MasterConstList.ResourcePaths.GetGearPrefabByName("Bone Sword PE");
                Instantiate(Resources.Load(path), mousePos, Quaternion.Euler(305, 90, 270));
                break;
            case "Silver Longsword":
                tb.GearUsed();
                health.OnDamage(8);
                path = MasterConstList.ResourcePaths.GetGearPrefabByName("Silver Sword PE");
                Instantiate(Resources.Load(path), mousePos, Quaternion.Euler(305, 90, 270));
                break;

            case "Fishing Net":
                tb.GearUsed();
                delay = 3f;
                mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mousePos.z = 15.5f;
                path = MasterConstList.ResourcePaths.GetGearPrefabByName("Fishing Net PE");
                GameObject net = (GameObject)Instantiate(Resources.Load(path), mousePos, Quaternion.Euler(270, 0, 0));
                net.transform.parent = myT;
                StartCoroutine(BuffDelayTimer(delay, name, net));
                break;
            case "Web":
                tb.GearUsed();
                delay = 7f;
                mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mousePos.z = 15.5f;
                path = MasterConstList.ResourcePaths.GetGearPrefabByName("Web PE");
                GameObject web = (GameObject)Instantiate(Resources.Load(path), mousePos, Quaternion.Euler(270, 0, 0));
                web.transform.parent = myT;
                StartCoroutine(BuffDelayTimer(delay, name, web));
                break;
            case "Frost Wand":
                tb.GearUsed();
                delay = 8f;
                health.OnDamage(5);

                path = MasterConstList.ResourcePaths.GetGearPrefabByName("Frost Wand Burst PE");
                Instantiate(Resources.Load(path), mousePos, Quaternion.Euler(270, 0, 0));

                mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mousePos.z = 4.5f;
                path = MasterConstList.ResourcePaths.GetGearPrefabByName("Frost Wand PE");
                GameObject frost = (GameObject)Instantiate(Resources.Load(path), mousePos, Quaternion.identity);
                frost.transform.parent = myT;
                // Halved here and doubled back by BuffDelayTimer after 8 seconds. A second Frost
                // Wand within that window halves it again, and each timer doubles it once.
                this.bossAttack.AttackSpeed /= 2;

                StartCoroutine(BuffDelayTimer(delay, name, frost));
                break;
        }
    }
}
