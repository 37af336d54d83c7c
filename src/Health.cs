/// <summary>
/// Health of a mob or the tower: the level-scaled maximum plus buffs, and the current health,
/// which is capped at the maximum. Dead once current health reaches 0.
/// </summary>
public class Health : LevelModifier
{
	private int _currHealth;
	private bool _invincible;

	public int BaseHealth
	{
		get{ return this.BaseValue; }
		set{ this.BaseValue = value; }
	}

	public int MaxHealth
	{
		get{ return this.CurrValue + this.BuffValue; }
	}

	// Healing past the maximum stops at the maximum.
	public int CurrHealth
	{
		get{ return this._currHealth; }
		set{ this._currHealth = value > MaxHealth ? MaxHealth : value; }
	}

	// Checked by the callers before they subtract damage.
	public bool Invincible
	{
		get{ return this._invincible; }
		set{ this._invincible = value; }
	}

	public bool Dead
	{
		get{ return this._currHealth <= 0; }
	}
}
