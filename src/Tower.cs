/*
 * Keeps the player's tower stats on a scene object, wrapping a BaseTower that holds the actual
 * health, power and buff values. Awake finds the settings and grid through tags, and Start looks
 * up the battlefield UI. Start then sets level, health and damage from the user settings and adds
 * the passive-spell health bonus as a permanent buff. Damage, heals and buff changes all go
 * through BaseTower, then copy the results into the public fields, the UI and the grid. Those
 * pushes use mainCam, which is only set in Start, so Start must run before damage, heals or buffs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tower : MonoBehaviour
{
    //External variables
    private GameSettings gameSettings;
    private TowerGrid grid;
    private NGUIBattleFieldUIScript mainCam;

    //Debug variables
    public int maxHealth;
    public int currHealth;
    public int damage;

    //Private variables
    private BaseTower _tower;
    /// <summary>
    /// Every active buff in the order it was added; UpdateBuffs rebuilds the totals from this list,
    /// and that order matters for "*" 0 buffs.
    /// </summary>
    private List<Buff> _buffs;
    /// <summary>
    /// Static, so all Tower instances draw ids from the same generator.
    /// </summary>
    private static System.Random buffIds = new System.Random();

    private struct Buff
    {
        public int id;
        public string opp;
        public int amount;
        public string stat;
    }

    //Functions
    public void Awake()
    {
        GameObject settings = GameObject.FindWithTag("GameSettings");
        gameSettings = (GameSettings)settings.GetComponent("GameSettings");

        GameObject towerGrid = GameObject.FindWithTag("TowerGrid");
        grid = (TowerGrid)towerGrid.GetComponent("TowerGrid");

        _tower = new BaseTower();
        _buffs = new List<Buff>(0);

    }

    void Start()
    {
        _tower.Level = gameSettings.userSettings.level;
        _tower.SetupHealth(gameSettings.userSettings.difficulty);
        _tower.SetupDamage(gameSettings.userSettings.difficulty);

        GameObject cam = GameObject.FindWithTag("MainCamera");
        mainCam = (NGUIBattleFieldUIScript)(cam.GetComponent("NGUIBattleFieldUIScript"));

        //health buff calculation
        float[] healthbuffs = new float[2];
        float healthBonus;
        // Slots 0 to 3 are counted as excellency spells and slots 4 to 7 as mastery spells.
        for (int i = 0; i < 4; i++)
        {
            healthbuffs[0] += gameSettings.userSettings.passiveSpellsObtained[i];
            healthbuffs[1] += gameSettings.userSettings.passiveSpellsObtained[i + 4];
        }
        int divisor = 1;
        if (gameSettings.userSettings.difficulty == "Hard")
            divisor = 2;
        // With a excellency and b mastery spells, the bonus is (a*Excellency + b*Mastery) *
        // MaxHealth, halved on Hard, and then truncated by the int cast.
        healthBonus = ((healthbuffs[0] * MasterConstList.SizeConstants.Passive_Excellency_Health_Boost * _tower.MaxHealth) + (healthbuffs[1] * MasterConstList.SizeConstants.Passive_Mastery_Health_Boost * _tower.MaxHealth))/divisor;
        // Kept as a buff that is never removed, so later buffs add to it.
        OnBuff("MaxHealth", "+", (int)healthBonus);

        UpdateStats();
    }

    //Getters
    public int CurrHealth
    {
        get { return currHealth; }
    }

    public int Damage
    {
        get { return damage; }
    }

    public int MaxHealth
    {
        get { return maxHealth; }
    }

    private void UpdateStats()
    {
        UpdateHealth();
        UpdateDamage();
    }

    private void UpdateHealth()
    {
        maxHealth = _tower.MaxHealth;
        currHealth = _tower.CurrHealth;
        mainCam.SetTowerHealth(currHealth, maxHealth);
    }

    private void UpdateDamage()
    {
        damage = _tower.Power;
        grid.SetDamage(damage);
    }

    /// <summary>
    /// Invincibility and death are checked first, so while either holds, nothing is recorded in the
    /// end-level stats.
    /// </summary>
    public void OnDamage(int amount)
    {
        if (_tower.Invincible)
            return;

        if (_tower.Dead)
            return;

        if (amount < 1) //make sure damage is an actual value
            return;

        //keep track of damage taken at end of level
        gameSettings.IncreaseEndLevelStatsByName("Damage Taken", amount);

        _tower.CurrHealth -= amount;
        UpdateHealth();

        // The death sequence first clears the game data, then tells Waves, turns on the glow,
        // spawns the fire effect and shakes the camera.
        if (_tower.Dead)
        {
            //Clear the GameSettings
            gameSettings.ClearGameData("GameOver");

            //IsDead() in Waves.cs
            GameObject waves = GameObject.FindWithTag("Waves");
            Waves w = (Waves)waves.GetComponent("Waves");
            w.IsDead();


            Hashtable ioHash = new Hashtable();
            // Passed to iTween.ShakePosition as the shake amount on x and y and its duration in
            // seconds.
            ioHash.Add("x", 2.0f);
            ioHash.Add("y", 2.0f);
            ioHash.Add("time", 1.5f);

            // turn on camera cull done for glow effect
            GlowEffect gEffect = (GlowEffect)(Camera.mainCamera.gameObject.GetComponent("GlowEffect"));
            gEffect.enabled = true;

            // add crown effect on the camera here
            Instantiate(Resources.Load("PE_GameOverFire"));

            iTween.ShakePosition(Camera.mainCamera.gameObject, ioHash);
        }
    }

    /// <summary>
    /// Heals are not blocked by invincibility; only a dead tower or an amount below 1 is ignored.
    /// </summary>
    public void OnHeal(int amount)
    {
        if (_tower.Dead)
            return;

        if (amount < 1) // make sure heal is an actual value
            return;

        _tower.CurrHealth += amount;
        UpdateHealth();
    }

    void ScaleComplete(GameObject text)
    {
        Destroy(text);
    }

    public int BuffMaxHealth
    {
        // A value written here lasts only until the next OnBuff or RemoveBuff, because UpdateBuffs
        // overwrites it with the recomputed total.
        get { return _tower.BuffMaxHealth; }
        set { _tower.BuffMaxHealth = value; }
    }

    public int BuffDamage
    {
        get { return _tower.BuffDamage; }
        set { _tower.BuffDamage = value; }
    }

    /// <summary>
    /// An unknown stat still adds a buff with amount 0 and returns its id, but it has no effect on
    /// the totals.
    /// </summary>
    public int OnBuff(string stat, string opp, int amount)
    {
        Buff b = new Buff();

        b.stat = stat;
        b.opp = opp;
        // One generator for all buffs, so buffs added in the same tick get different ids.
        b.id = buffIds.Next();

        switch (stat)
        {
            case "Damage":
                // A "*" amount is worked out from the base value at the moment the buff is added
                // and stored as a fixed delta. A later change to the base does not update it.
                b.amount = GetBuff(_tower.BasePower, opp, amount);
                break;
            case "MaxHealth":
                b.amount = GetBuff(_tower.BaseMaxHealth, opp, amount);
                break;
            default:
                break;
        }

        _buffs.Add(b);
        UpdateBuffs();

        return b.id;
    }

    /// <summary>
    /// Only the first entry with a matching id is removed; the loop breaks right after Remove, so
    /// the list is not touched again during enumeration. With an unknown id, nothing is removed,
    /// but the totals are still recomputed.
    /// </summary>
    public void RemoveBuff(int id)
    {
        Buff b = new Buff();
        b.id = id; //if we can't find buff with this id, can't remove anything
        foreach(Buff c in _buffs)
        {
            if (c.id == id)
            {
                b.stat = c.stat;
                b.amount = c.amount;
                _buffs.Remove(c);
                break;
            }
        }

        UpdateBuffs();
    }

    private int GetBuff(int Base, string opp, int amount)
    {
        int delta = 0;
        switch (opp)
        {
            case "+":
                delta = amount;
                break;
            case "-":
                delta = amount * -1;
                break;
            case "*":
                // Stores only the increase over Base. Example: Base 10, amount 2 gives 10, and
                // amount 0 gives -10.
                delta = Base * amount - Base;
                break;
            case "/":
                delta = Base - (Base / amount);
                break;
            default:
                break;
        }

        return delta;
    }

    private void UpdateBuffs()
    {
        // Only slots 2 (damage) and 3 (max health) are used.
        int[] amounts = new int[4];
        bool[] stopBuff = new bool[4] { false, false, false, false };

        for (int i = 0; i < _buffs.Count; i++)
        {
            switch (_buffs[i].stat)
            {
                case "Damage":
                    // Only a "*" buff can trigger the hold at 0. A "+" or "-" buff that happens to
                    // equal -Base is simply added to the total.
                    if (_buffs[i].opp == "*")
                    {
                        // Once a "*" 0 buff (stored as -Base) is seen, this stat's total is set
                        // to it and every later buff for it is skipped, holding the stat at 0.
                        if (_buffs[i].amount == -_tower.BasePower)
                        {
                            stopBuff[2] = true;
                            amounts[2] = _buffs[i].amount;
                            break;
                        }
                    }
                    if (stopBuff[2])
                        break;
                    amounts[2] += _buffs[i].amount;
                    break;
                case "MaxHealth":
                    if (_buffs[i].opp == "*")
                    {
                        if (_buffs[i].amount == -_tower.BaseMaxHealth)
                        {
                            stopBuff[3] = true;
                            amounts[3] = _buffs[i].amount;
                            break;
                        }
                    }
                    if (stopBuff[3])
                        break;
                    amounts[3] += _buffs[i].amount;
                    break;
                default:
                    break;
            }

        }

        // These totals include the passive health bonus, which Start adds as a buff.
        _tower.BuffDamage = amounts[2];
        _tower.BuffMaxHealth = amounts[3];
        UpdateStats();
    }

    /// <summary>
    /// Each call flips invincibility. While it is on, OnDamage ignores all damage.
    /// </summary>
    public void SpecialTowerAwesomenessFunction()
    {
        if (_tower.Invincible == false)
            _tower.Invincible = true;
        else
            _tower.Invincible = false;
    }

}
