/*
 * Holds a mob's stats as separate health, damage, experience and speed objects and exposes them
 * through properties. The Setup methods copy base values and modifiers from the assigned MobClass,
 * so Class must be set before any of them is called. Level clamps to at least 1 and is pushed into
 * the health, damage and experience objects but not into the speeds.
 */
using UnityEngine;

public class BaseMob
{
	// Constant to limit range
	private const int MAX_RANGE = 5;
	
	// Member to hold class
	private MobClass _class;
	
	// Member that holds level
	private int _level;
	
	// Holds the mob name
	private string _name;
	
	//Aggregates with Health, Damage, and Level Modifier classes
	private Health _health;
	private Damage _damage;
	/// <summary>
	/// One Speed per SpeedName value; index 0 is read as attack speed and index 1 as movement
	/// speed, so the enum needs at least two values.
	/// </summary>
	private Speed [] _speed;
	private int _range;
	private LevelModifier _expGain;

	// Constructor
	public BaseMob()
	{
		_name = string.Empty;
		_level = 0;
		_class = null;
		_range = 0;
		_health = new Health();
		_damage = new Damage();
		// The array is sized from the enum, then filled by SetupSpeeds so no slot is left null.
		_speed = new Speed[System.Enum.GetValues(typeof(SpeedName)).Length];
		_expGain = new LevelModifier();
		SetupSpeeds();
	}
	
	// Max Health
	public int MaxHealth
	{
		// MaxHealth is the computed value, while BaseMaxHealth is the class base copied in by
		// SetupHealth.
		get{ return this._health.MaxHealth; }
	}
	
	// Base Max Health
	public int BaseMaxHealth
	{
		get{ return this._health.BaseHealth; }
	}
	
	// Current Health
	public int CurrHealth
	{
		get{ return this._health.CurrHealth; }
		set{ this._health.CurrHealth = value;	}
	}

	public bool Invincible
	{
		get{ return this._health.Invincible;	}
		set{ this._health.Invincible = value;		}
	}
	
	public bool Dead
	{
		get{ return this._health.Dead;	}

	}

	public void SetupHealth()
	{
		this._health.Modifier = _class.HealthModifier;
		this._health.BaseHealth = _class.BaseHealth;
		this._health.CalculateModifiedValue();
		// Current health starts full, after the modified maximum has been computed.
		this._health.CurrHealth = this._health.MaxHealth;
	}
	
	
	
	// Power
	public int Power
	{
		get
		{
			return this._damage.Power;
		}
	}
	
	// BasePower
	public int BasePower
	{
		get
		{
			return this._damage.BasePower;
		}
	}
	
	// Spread
	public int Spread
	{
		
		get{ return this._damage.Spread; }
		set{ this._damage.Spread = value; }
	}

	// Range
	public int Range
	{
		get{ return this._range; }
		set{ 
			this._range = value;

			// Clamped to 1..MAX_RANGE: setting 0 gives 1 and setting 9 gives 5.
			if(this._range < 1)
				this._range = 1;

			if(this._range > MAX_RANGE)
				this._range = MAX_RANGE;
		}
	}

	public void SetupDamage()
	{
		this._damage.Modifier = this._class.DamageModifier;
		this._damage.BaseValue = this._class.BaseDamage;
		this._damage.CalculateModifiedValue();
		// Spread is copied straight from the class and is not part of the modified value.
		this._damage.Spread = this._class.DamageSpread;

	}
	

	// Exp Gain
	public int ExpGain
	{
		get
		{
			return this._expGain.CurrValue;
		}
	}

	public void SetupExpGain()
	{
		this._expGain.Modifier = this._class.ExpGainModifier;
		this._expGain.BaseValue = this._class.BaseExpGain;
		this._expGain.CalculateModifiedValue();
	}
	// Speed
	public int AttackSpeed
	{
		get
		{
			return this.GetSpeed(0).AdjustedBaseValue;
		}
	}
	public float MovementSpeed
	{
		get
		{
			return this.GetSpeed(1).AdjustedBaseFloat;
		}
	}

	public int BaseAttackSpeed
	{
		get
		{
			return this.GetSpeed(0).CurrSpeed;
		}
	}
	public float BaseMovementSpeed
	{
		get
		{
			return this.GetSpeed(1).CurrFloatSpeed;
		}
	}
	private void SetupSpeeds()
	{
		for(int i = 0; i < this._speed.Length; i++)
			this._speed[i] = new Speed();
	}
	private Speed GetSpeed(int index)
	{
		return this._speed[index];
	}

	public void SetupSpeed()
	{
		// Only base values are set here; buffs go in through BuffAttackSpeed and
		// BuffMovementSpeed.
		this.GetSpeed(0).BaseSpeed = this._class.AttackSpeed;
		this.GetSpeed(1).BaseFloatSpeed = this._class.MovementSpeed;
	}

	// Level
	public int Level
	{
		get
		{
			return this._level;
		}
		set
		{
			this._level = value;
			
			// Setting 0 or a negative level stores 1.
			if(this._level < 1)
				this._level = 1;

			this._health.Level = this._level;
			this._damage.Level = this._level;
			this._expGain.Level = this._level;
		}
	}

	// Name
	public string Name
	{
		get{ return this._name; }
		set{ this._name = value; }
	}

	public MobClass Class
	{
		get { return this._class; }
		set { this._class = value; }
	}

	public int BuffAttackSpeed
	{
		get { return this.GetSpeed(0).BuffSpeed; }
		set { this.GetSpeed(0).BuffSpeed = value; }
	}
	public float BuffMovementSpeed
	{
		get { return this.GetSpeed(1).BuffFloatSpeed; }
		set { this.GetSpeed(1).BuffFloatSpeed = value; }
	}
	
	public int BuffMaxHealth
	{
		get { return this._health.BuffValue; }
		set { this._health.BuffValue = value; }
	}

	public int BuffDamage
	{
		get { return this._damage.BuffValue; }
		set { this._damage.BuffValue = value; }
	}
}
