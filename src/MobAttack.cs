using UnityEngine;

/// <summary>
/// Mob attack.
/// </summary>
public class MobAttack : MonoBehaviour {
    private GameObject target;
    private float attackTimer;
    private float coolDown;
    private Mob mob;
    private string mobClass;    

    private int range;
    private int damage;
    private int spread;
    public int attackSpeed;
    
    private bool mobPaused;

    public GameObject barrierTarget;
    public bool atBarrier;

    private string animationNaming;
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
        attackTimer = 0;
        this.mob = (Mob)gameObject.GetComponent("Mob");
        this.UpdateStats();
        this.mobClass = this.mob.mobClass;
        this.target = GameObject.FindWithTag("Player");
        this.mobPaused = false;

        MasterConstList.AnimationNaming.GetAnimationName(this.mobClass, mob.mobName);
	}
	
	// Update is called once per frame
	void Update () {
        // After each attack the timer is reset to coolDown = 5 - attackSpeed. Example: speed 3
        // attacks every 2 seconds. An attackSpeed of 0 or less never attacks.
        if (attackTimer > 0) {
            attackTimer -= Time.deltaTime;
        } else {
            if (attackSpeed > 0) {
                Attack();
                attackTimer = coolDown;
            }
        }

        if (this.target == null) {
            this.target = GameObject.FindWithTag("Player");
        }
	}

    /// <summary>
    /// Attacks your target.
    /// </summary>
    private void Attack() {
        if (mobPaused) { return; }

        if (atBarrier) {
            int multiplier = 1;
            // Every 10th player level doubles the damage dealt to the barrier.
            if (((GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings")).userSettings.level % 10 == 0) {
                multiplier = 2;
            }

            try {
                Barrier barrier = (Barrier)barrierTarget.GetComponent("Barrier");                
                barrier.TakeDamage(CalculateDamage(damage, spread) * multiplier);
            } catch (System.Exception) {
                this.target = null;
                this.atBarrier = false;
            }

            return;
        }

        // Melee
        if (range == 1) {
            Tower t = (Tower)target.GetComponent("Tower");
            int power = CalculateDamage(damage, spread);
            t.OnDamage(power);
            GameSettings gs = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
            gs.DamageDelt(mob.mobName, power);
        } else {
            print("Ranged Unit");
        }
    }

    /// <summary>
    /// Calculates the level of power of an attack by given same stats/spread as params 
    /// (same stats because BaseMob class updates those).
    /// </summary>
    /// <returns>The damage.</returns>
    /// <param name="dmg">Dmg.</param>
    /// <param name="sprd">Sprd.</param>
    private int CalculateDamage(int dmg, int sprd) {
        // Random.Range with int arguments excludes the upper bound. Example: dmg 10, sprd 2 gives
        // 8..11; a hit does at least 1, even when the spread is larger than the damage.
        int roll = Random.Range(dmg - sprd, dmg + sprd);
        return Mathf.Max(1, roll);
    }

    /// <summary>
    /// Updates the stats.
    /// </summary>
    private void UpdateStats() {
        range = mob.Range;
        damage = mob.Damage;
        spread = mob.DamageSpread;
        attackSpeed = mob.AttackSpeed;
        // Stats are cached once at Start, so later buffs to attack speed do not reach this
        // component.
        coolDown = 5 - attackSpeed;
    }

    public void PauseMob(bool isPaused) {
        this.mobPaused = isPaused;
    }
}
