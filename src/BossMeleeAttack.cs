using UnityEngine;
using System;

/// <summary>
/// Melee attack that hits the Tower or a Barrier. Rolls damage within a spread and reports the
/// delay until the next swing.
/// </summary>
public class BossMeleeAttack : BossAttackTarget 
{
	public int damage;
	private int spread;
	public float speed;
	public float cooldown;
	public GameObject target;  // Target of attack
	public string targetStr;  // String of target's class
	
	public string AttackAnimation = string.Empty;
	
	void Awake()
	{
		cooldown = 0;
	}
	
	void Update()
	{
		if (cooldown > 0)
		{
			// The cooldown counts down by frame time and is clamped at zero. Nothing in this class
			// sets it above zero.
			cooldown -= Time.deltaTime;
		}
		else
		{
			cooldown = 0;
		}
	}
	
	// Calculates the damage inflicted upon an obstacle
	private int CalculateDamage()
	{
		// Calculate random base damage of attack
		int n = UnityEngine.Random.Range(damage - spread, damage + spread);
		
		if (n < 0) n = 0;
		
		return n;
	}
	
	// Set the target; a barrier target halts the boss and starts attacking it
	public override void SetTarget(GameObject Target, string desc)
	{
		target = Target;
		targetStr = desc;
		
		//raise barrier if there is one
		if (desc == "Barrier")
		{
			((BossMainAI)gameObject.GetComponent("BossMainAI")).BarrierUp(true);
			((BossMovement)gameObject.GetComponent("BossMovement")).Halt(true);
			((AnimationTimer)gameObject.GetComponent("AnimationTimer")).PlayLoopAnimation(AttackAnimation);
		}
	}
	
	//abandon pursuit of old target
	public override void RemoveTarget()
	{
		// Without a barrier, the target falls back to the object tagged Player, treated as the
		// Tower.
		target = GameObject.FindWithTag("Player");
		targetStr = "Tower";
		
		((BossMainAI)gameObject.GetComponent("BossMainAI")).BarrierUp(false);
		((BossMovement)gameObject.GetComponent("BossMovement")).Halt(false);
	}
	
	public override void SetSpeed (float Speed)
	{
		speed = Speed;
	}
	
	public override void SetDamageStats(int Damage, int Spread)
	{
		damage = Damage;
		spread = Spread;
	}
	
	public override void SetAttackAnimation(string anim)
	{
		AttackAnimation = anim;
	}
	
	// return speed
	public override float GetSpeed ()
	{
		return speed;
	}
	
	public override float Attack()
	{
		if(!animation.IsPlaying(AttackAnimation)) ((AnimationTimer)gameObject.GetComponent("AnimationTimer")).PlayLoopAnimation(AttackAnimation);
		
		if (targetStr == "Tower")
		{
			int damageAmount = CalculateDamage();
			
			//hit tower
			((Tower)target.GetComponent("Tower")).OnDamage(damageAmount);
			
			((GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings")).DamageDelt(((PauseBossScript)gameObject.GetComponent("PauseBossScript")).bossName, damageAmount);
		}
		else
		{
			//hit barrier
			((Barrier)target.GetComponent("Barrier")).TakeDamage(CalculateDamage());
		}
		
		// Faster attackers wait less. Example: speed 3 gives 2 s. A speed of 5 or more gives zero
		// or a negative delay.
		float shift = 5f - speed;
		return shift;
	}

	public override string TargetStr()
	{
		return targetStr;
	}
	
	public override bool CoolingDown()
	{
		if (cooldown > 0) return true;
		else return false;
	}
}
