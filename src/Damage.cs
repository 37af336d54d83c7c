/// <summary>
/// Damage of a mob or the tower: BasePower is the level-scaled base, Power adds the buffs. Spread
/// is the random range the callers add to a hit.
/// </summary>
public class Damage : LevelModifier
{
	private int _spread;

	public int Spread
	{
		get{ return this._spread; }
		set{ this._spread = value; }
	}

	public int BasePower
	{
		get{ return this.CurrValue; }
	}

	public int Power
	{
		get{ return this.BasePower + this.BuffValue; }
	}
}
