/*
 * When a mob enters this trigger, holds it back through MobMovement.SetBack for a delay scaled by
 * the boss width, then releases it; Setup must supply bossName first.
 */
using UnityEngine;
using System.Collections;

public class BossCommunications : MonoBehaviour {

	private string bossName;
	
	void OnTriggerEnter(Collider otherObject) {
		if(otherObject.tag == "Mob") {
			float delay = CalculateTime(((MobMovement)otherObject.GetComponent("MobMovement")).speed);
			StartCoroutine(MobOverlapTimer(delay, otherObject.transform));
		}
	}
	
	float CalculateTime(float speed)
	{
		float percent = 35;
		float mobRange = MasterConstList.SizeConstants.GetBossWidth(bossName);
		float distance = speed * Time.deltaTime;
		float totalTime = ((GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings")).secondsPerFrame * Time.deltaTime;
		// Time.deltaTime cancels, so the delay is secondsPerFrame / speed * width * 35; for
		// example, 0.02 / 2 * 1 * 35 = 0.35 s.
		float ratio = totalTime / distance;
		return ratio * mobRange * percent;
	}
	
	IEnumerator MobOverlapTimer(float time, Transform mobTR) {
		MobMovement mob = (MobMovement)mobTR.GetComponent("MobMovement");
		mob.SetBack(true);
		yield return new WaitForSeconds(time);
		
		mob.SetBack(false);
	}
	
	public void Setup(string name) {
		bossName = name;
	}
}
