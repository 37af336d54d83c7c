/*
 * Slows everything that enters its trigger and restores it on exit or when the grease expires
 * after duration seconds. Mobs get two buffs that halve movement and attack speed, and the
 * returned buff IDs are stored in IDS at the same index as the mob in mobs. Bosses have both
 * speeds halved directly and later doubled back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Grease : MonoBehaviour {

	
	public float duration;
	public AudioClip clip;
	List<Mob> mobs = new List<Mob>();
	List<BossMovement> bosses = new List<BossMovement>();
	List<int[]> IDS = new List<int[]>();
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(DestroyTimer());
		GameObject.FindWithTag("SFXControl").GetComponent<SFXControl>().PlaySound("Gear", clip, 0.2f);
	}
	
	
	void OnTriggerEnter(Collider otherObject)
	{
		// Slot 0 holds the movement buff ID and slot 1 the attack buff ID.
		int[] setIDS = new int[2];
		if(otherObject.tag == "Mob")
		{
			Mob mob = (Mob)otherObject.gameObject.GetComponent("Mob");
			mobs.Add (mob);
			setIDS[0] = mob.OnBuff("MovementSpeed", "/", 2);
			setIDS[1] = mob.OnBuff("AttackSpeed", "/", 2);
			IDS.Add (setIDS);
		}
		else if(otherObject.tag == "Boss")
		{
			BossMovement boss = (BossMovement)otherObject.gameObject.GetComponent("BossMovement");
			boss.MovementSpeed /= 2;
			BossAttackTarget bossTarget = (BossAttackTarget)otherObject.gameObject.GetComponent("BossAttackTarget");

			bossTarget.AttackSpeed /= 2;
			bosses.Add (boss);
		}
	}
	void OnTriggerExit(Collider otherObject)
	{
		
		for(int i = 0; i < mobs.Count; i++)
		{
			if(mobs[i].gameObject == otherObject.gameObject)
			{
				int[] ids = this.IDS[i];
				this.mobs[i].RemoveBuff(ids[0]);
				this.mobs[i].RemoveBuff(ids[1]);
				// Both lists are trimmed at the same index so they stay paired.
				this.IDS.RemoveAt(i);
				this.mobs.RemoveAt(i);
				return;
			}
		}
		for(int i = 0; i < bosses.Count; i++)
		{
			if(bosses[i] != null && bosses[i].gameObject == otherObject.gameObject)
			{
				BossMovement boss = bosses[i];
				// Doubling undoes the halving from entry: a movement speed of 4 became 2 and
				// returns to 4.
				boss.MovementSpeed *= 2;
				BossAttackTarget bossTarget = (BossAttackTarget)boss.gameObject.GetComponent("BossAttackTarget");
				bossTarget.AttackSpeed *= 2;
				bosses.RemoveAt(i);
				return;
			}
		}
		
	}
	
	IEnumerator DestroyTimer()
	{
		yield return new WaitForSeconds(duration);
		this.DestroyGrease();
	}
	void DestroyGrease()
	{
		if(mobs.Count != 0)
		{
			foreach(Mob mob in mobs)
			{
				// Mobs are walked in order while IDS is consumed from its front, which works
				// because both lists were filled in the same order.
				int[] ids = this.IDS[0];
				mob.RemoveBuff(ids[0]);
				mob.RemoveBuff(ids[1]);
				this.IDS.RemoveAt(0);
			}
		}
		if(bosses.Count != 0)
		{
			foreach(BossMovement boss in bosses)
			{
				boss.MovementSpeed *= 2;
				BossAttackTarget bossTarget = (BossAttackTarget)boss.gameObject.GetComponent("BossAttackTarget");
				bossTarget.AttackSpeed *= 2;
			}
		}
		Destroy(gameObject);
	}
}
