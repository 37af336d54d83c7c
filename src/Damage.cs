/// <summary>
/// Damage of a mob or the tower: BasePower is the level-scaled base, Power adds the buffs. Spread
/// is the random range the callers add to a hit.
/// </summary>
public class Damage : LevelModifier
{
	public int Spread { get; set; }

	public int BasePower
	{
		get { return CurrValue; }
	}

	public int Power
	{
		get { return BasePower + BuffValue; }
	}
}
