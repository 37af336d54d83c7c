/*
 * Blocks enemies that enter its trigger: mobs are switched into attacking it and bosses are
 * retargeted to it. Each one is remembered so that DestroyBarrier can release them when health
 * runs out or the duration ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Barrier : MonoBehaviour 
{
	public float duration;
	public int health;
	public AudioClip clip;
	List<MobMovement> mobs = new List<MobMovement>();
	List<BossAttackTarget> bosses = new List<BossAttackTarget>();
	// Use this for initialization
	void Start () 
	{
		// Health scales with the saved user level: a base of 10 at level 3 gives 30.
		this.health = this.health * GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>().userSettings.level;
		StartCoroutine(DestroyTimer());
		GameObject.FindWithTag("SFXControl").GetComponent<SFXControl>().PlaySound("Gear", clip, 0.2f);

	}
	
	void OnTriggerEnter(Collider otherObject)
	{
		if(otherObject.tag == "Mob")
		{
			MobMovement mob = (MobMovement)otherObject.gameObject.GetComponent("MobMovement");
			mobs.Add (mob);
			mob.RandomAtk(true, this.gameObject);
		}
		else if(otherObject.tag == "Boss")
		{
			BossAttackTarget boss = (BossAttackTarget)otherObject.GetComponent("BossAttackTarget");
			boss.SetTarget(this.gameObject, "Barrier");
			bosses.Add (boss);
		}
	}
	
	public void DestroyBarrier()
	{

		if(mobs.Count != 0)
		{
			foreach(MobMovement mob in mobs)
			{
				// Entries may refer to objects destroyed since they entered, hence the null
				// checks.
				if(mob != null)
					mob.RandomAtk(false, null);
			}
		}
		if(bosses.Count != 0)
		{
			foreach(BossAttackTarget boss in bosses)
			{
				if(boss != null)
				   boss.RemoveTarget();
			}
			
		}
		
		Destroy(gameObject);
	}
	
	public void TakeDamage(int dmg)
	{
		health -= dmg;
		// The check is strictly below zero, so 30 health survives a 30-damage hit at exactly 0 and
		// falls on the next hit.
		if(health < 0)
			DestroyBarrier();
	}

	IEnumerator DestroyTimer()
	{
		yield return new WaitForSeconds(duration);
		this.DestroyBarrier();
	}
	
}
