using UnityEngine;
using MasterConstList;

/// <summary>
/// One speed stat of a mob, as an int (attack speed) or a float (movement speed). Buffs are
/// additive deltas; the adjusted value stays within SizeConstants.Min_Speed..Max_Speed.
/// </summary>
public class Speed
{
	private int _baseSpeed;
	private float _baseFloatSpeed;
	private int _buffSpeed;
	private float _buffFloatSpeed;

	public int BaseSpeed
	{
		get{ return this._baseSpeed; }
		set{ this._baseSpeed = value; }
	}

	public float BaseFloatSpeed
	{
		get{ return this._baseFloatSpeed; }
		set{ this._baseFloatSpeed = value; }
	}

	public int BuffSpeed
	{
		get{ return this._buffSpeed; }
		set{ this._buffSpeed = value; }
	}

	public float BuffFloatSpeed
	{
		get{ return this._buffFloatSpeed; }
		set{ this._buffFloatSpeed = value; }
	}

	// The unbuffed values, which buff deltas are computed from.
	public int CurrSpeed
	{
		get{ return this._baseSpeed; }
	}

	public float CurrFloatSpeed
	{
		get{ return this._baseFloatSpeed; }
	}

	public int AdjustedBaseValue
	{
		get{ return Mathf.Clamp(this._baseSpeed + this._buffSpeed, SizeConstants.Min_Speed, SizeConstants.Max_Speed); }
	}

	public float AdjustedBaseFloat
	{
		get{ return Mathf.Clamp(this._baseFloatSpeed + this._buffFloatSpeed, SizeConstants.Min_Speed, SizeConstants.Max_Speed); }
	}
}
