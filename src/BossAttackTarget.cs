/*
 * Abstract base for a boss's attack behaviour: Setup records the starting speed in BaseSpeed,
 * applies it and the attack animation, then clears any target. AttackSpeed forwards to the
 * subclass's GetSpeed and SetSpeed, so changes such as Grease's halving leave BaseSpeed untouched.
 */
using UnityEngine;

public abstract class BossAttackTarget : MonoBehaviour 
{
	float baseSpeed;
    public abstract void SetTarget(GameObject Target, string desc);
    
	public abstract void RemoveTarget();
    
	public abstract void SetSpeed(float Speed);
	
    public abstract void SetAttackAnimation(string anim);
    
	public abstract float GetSpeed();
    
	public abstract float Attack();
    
	public abstract void SetDamageStats(int Damage, int Spread);
	
    public abstract bool CoolingDown();
    
	public abstract string TargetStr();
    
	public void Setup(float Speed, string anim)
	{
		baseSpeed = Speed;
		SetSpeed(Speed);
		SetAttackAnimation(anim);
		RemoveTarget();
	}

	public float BaseSpeed
	{
		get
		{
			return baseSpeed;
		}
	}
   
	public float AttackSpeed
	{
		get
		{
			return GetSpeed();
		}
		set
		{
			SetSpeed(value);
		}
	}
}
