using MasterConstList;

/// <summary>
/// The tower's stats, from its level (1 to SizeConstants.Max_Tower_Level) and the difficulty:
/// health starts at Base_Tower_Max_Health and damage at Base_Tower_Damage, each growing by
/// Tower_Health_Modifier of the base per level. On Hard and Uber the growth is halved, as the
/// tower's passive health bonus is (Tower.Start).
/// </summary>
public class BaseTower
{
	private int _level = 1;
	private Health _health = new Health();
	private Damage _damage = new Damage();

	public int Level
	{
		get{ return this._level; }
		set
		{
			_level = value;
			if (_level < 1)
				_level = 1;
			if (_level > SizeConstants.Max_Tower_Level)
				_level = SizeConstants.Max_Tower_Level;
			_health.Level = _level;
			_damage.Level = _level;
		}
	}

	private static float GrowthFor(string difficulty)
	{
		if (difficulty == "Hard" || difficulty == "Uber")
			return SizeConstants.Tower_Health_Modifier / 2f;
		return SizeConstants.Tower_Health_Modifier;
	}

	// The tower starts at full health.
	public void SetupHealth(string difficulty)
	{
		_health.Modifier = GrowthFor(difficulty);
		_health.BaseHealth = SizeConstants.Base_Tower_Max_Health;
		_health.CalculateModifiedValue();
		_health.CurrHealth = _health.MaxHealth;
	}

	public void SetupDamage(string difficulty)
	{
		_damage.Modifier = GrowthFor(difficulty);
		_damage.BaseValue = SizeConstants.Base_Tower_Damage;
		_damage.CalculateModifiedValue();
	}

	public int MaxHealth
	{
		get{ return this._health.MaxHealth; }
	}

	// The level-scaled maximum without buffs.
	public int BaseMaxHealth
	{
		get{ return this._health.CurrValue; }
	}

	public int CurrHealth
	{
		get{ return this._health.CurrHealth; }
		set{ this._health.CurrHealth = value; }
	}

	public bool Invincible
	{
		get{ return this._health.Invincible; }
		set{ this._health.Invincible = value; }
	}

	public bool Dead
	{
		get{ return this._health.Dead; }
	}

	public int Power
	{
		get{ return this._damage.Power; }
	}

	public int BasePower
	{
		get{ return this._damage.BasePower; }
	}

	// A raised maximum raises the current health by as much; a lowered one caps it.
	public int BuffMaxHealth
	{
		get{ return this._health.BuffValue; }
		set
		{
			int raise = System.Math.Max(0, value - this._health.BuffValue);
			this._health.BuffValue = value;
			this._health.CurrHealth += raise;
		}
	}

	public int BuffDamage
	{
		get{ return this._damage.BuffValue; }
		set{ this._damage.BuffValue = value; }
	}
}
