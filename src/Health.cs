/// <summary>
/// Health of a mob or the tower: the level-scaled maximum plus buffs, and the current health,
/// which is capped at the maximum. Dead once current health reaches 0.
/// </summary>
public class Health : LevelModifier
{
	private int _currHealth;

	public int BaseHealth
	{
		get { return BaseValue; }
		set { BaseValue = value; }
	}

	public int MaxHealth
	{
		get { return CurrValue + BuffValue; }
	}

	// Healing past the maximum stops at the maximum.
	public int CurrHealth
	{
		get { return _currHealth; }
		set { _currHealth = value > MaxHealth ? MaxHealth : value; }
	}

	// Checked by the callers before they subtract damage.
	public bool Invincible { get; set; }

	public bool Dead
	{
		get { return _currHealth <= 0; }
	}
}
