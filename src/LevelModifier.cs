/// <summary>
/// A stat that grows with level: the base value is the level 1 value, and each level above 1 adds
/// Modifier times the base. The value changes only when CalculateModifiedValue runs. Health and
/// Damage build on it; on its own it is a mob's experience gain.
/// </summary>
public class LevelModifier
{
	private int _modifiedValue;
	private int _level;
	private float _modifier;
	private int _baseValue;
	private int _buffValue;

	public int Level
	{
		get{ return this._level; }
		set{ this._level = value; }
	}

	public float Modifier
	{
		get{ return this._modifier; }
		set{ this._modifier = value; }
	}

	public int BaseValue
	{
		get{ return this._baseValue; }
		set{ this._baseValue = value; }
	}

	// Additive delta from buffs, on top of the modified value.
	public int BuffValue
	{
		get{ return this._buffValue; }
		set{ this._buffValue = value; }
	}

	// The level-scaled value, without buffs.
	public int CurrValue
	{
		get{ return this._modifiedValue; }
	}

	/// <summary>
	/// Example: base 1, modifier 0.5, level 10 gives 1 + (int)4.5 = 5; base 100, modifier 0 gives
	/// 100 at every level.
	/// </summary>
	public void CalculateModifiedValue()
	{
		int levelsAboveFirst = _level > 1 ? _level - 1 : 0;
		_modifiedValue = _baseValue + (int)(_baseValue * _modifier * levelsAboveFirst);
	}
}
