using MasterConstList;

/// <summary>
/// One speed stat of a mob, as an int (attack speed) or a float (movement speed). Buffs are
/// additive deltas; the adjusted value stays within SizeConstants.Min_Speed..Max_Speed.
/// </summary>
public class Speed
{
	public int BaseSpeed { get; set; }
	public float BaseFloatSpeed { get; set; }
	public int BuffSpeed { get; set; }
	public float BuffFloatSpeed { get; set; }

	// The unbuffed values, which buff deltas are computed from.
	public int CurrSpeed
	{
		get { return BaseSpeed; }
	}

	public float CurrFloatSpeed
	{
		get { return BaseFloatSpeed; }
	}

	public int AdjustedBaseValue
	{
		get
		{
			int s = BaseSpeed + BuffSpeed;
			if (s < SizeConstants.Min_Speed) return SizeConstants.Min_Speed;
			if (s > SizeConstants.Max_Speed) return SizeConstants.Max_Speed;
			return s;
		}
	}

	public float AdjustedBaseFloat
	{
		get
		{
			float s = BaseFloatSpeed + BuffFloatSpeed;
			if (s < SizeConstants.Min_Speed) return SizeConstants.Min_Speed;
			if (s > SizeConstants.Max_Speed) return SizeConstants.Max_Speed;
			return s;
		}
	}
}
