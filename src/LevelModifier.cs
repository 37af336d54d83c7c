/// <summary>
/// A stat that grows with level: the base value is the level 1 value, and each level above 1 adds
/// Modifier times the base. The value changes only when CalculateModifiedValue runs. Health and
/// Damage build on it; on its own it is a mob's experience gain.
/// </summary>
public class LevelModifier
{
	private int _modifiedValue;

	public int Level { get; set; }
	public float Modifier { get; set; }
	public int BaseValue { get; set; }
	// Additive delta from buffs, on top of the modified value.
	public int BuffValue { get; set; }

	// The level-scaled value, without buffs.
	public int CurrValue
	{
		get { return _modifiedValue; }
	}

	/// <summary>
	/// Example: base 1, modifier 0.5, level 10 gives 1 + (int)4.5 = 5; base 100, modifier 0 gives
	/// 100 at every level.
	/// </summary>
	public void CalculateModifiedValue()
	{
		int levelsAboveFirst = Level > 1 ? Level - 1 : 0;
		_modifiedValue = BaseValue + (int)(BaseValue * Modifier * levelsAboveFirst);
	}
}
