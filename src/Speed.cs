using UnityEngine;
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
		get { return Mathf.Clamp(BaseSpeed + BuffSpeed, SizeConstants.Min_Speed, SizeConstants.Max_Speed); }
	}

	public float AdjustedBaseFloat
	{
		get { return Mathf.Clamp(BaseFloatSpeed + BuffFloatSpeed, SizeConstants.Min_Speed, SizeConstants.Max_Speed); }
	}
}
