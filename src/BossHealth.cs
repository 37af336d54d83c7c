/*
 * Tracks a boss's health and pushes it to the battlefield UI. It also triggers hit and death
 * animations on BossMainAI, or on SuperDorc for that boss. Damage stops regeneration, and
 * RegenTimer coroutines restart it after timeToEngageRegen seconds. PauseBossScript supplies
 * bossName at Start, and Pause halts regeneration.
 */
using UnityEngine;
using System.Collections;

public class BossHealth : MonoBehaviour {
	
	private int baseHealth;
	public int currentHealth;
	private bool healthRegen;
	private int regenAmount;
	public float timeToEngageRegen;
	private bool regenTimer;
	private int regenTimers;
	private bool bossPaused;
	
	private string bossName;
	public GameObject voidHealPE;
	// Use this for initialization
	void Start () {
		healthRegen = false;
		regenAmount = 0;
		bossPaused = false;
		bossName = ((PauseBossScript)gameObject.GetComponent("PauseBossScript")).bossName;
	}
	
	// Update is called once per frame
	void Update () {
		// Regeneration adds regenAmount every frame rather than per second, capped at baseHealth.
		if(healthRegen && !bossPaused) {
			currentHealth += regenAmount;
			if(currentHealth > baseHealth) {
				currentHealth = baseHealth;
			}
		}
	}
	
	/// <summary>
	/// Sets both current and base health. Amount defaults to 0, in which case regeneration adds
	/// nothing.
	/// </summary>
	public void SetupHealth(int Base, int Amount = 0) {
		baseHealth = Base;
		currentHealth = Base;
		regenAmount = Amount;
		((NGUIBattleFieldUIScript)GameObject.FindWithTag("MainCamera").GetComponent("NGUIBattleFieldUIScript")).SetBossHealth(currentHealth, baseHealth);
	}
	
	public void Regen(bool enable) {
		healthRegen = enable;
	}
	
	public int CurrentHealth {
		get{return currentHealth;}
	}
	
	public void OnDamage(int amount) {
		// After death, health sits at -99999, so later hits return here and OnDeath runs only
		// once.
		if(currentHealth <= 0) {
			return;
		}
		currentHealth -= amount;
		if(currentHealth < 0) {
			currentHealth = 0;
		}
		// Any hit stops regeneration. It resumes only when the last RegenTimer started finishes
		// with regenTimer still set.
		Regen(false);
		regenTimer = false;
		// "The Obliterati" shows the summed health of its three copies rather than its own, a dead
		// or gone copy counting 0.
		if(bossName == "The Obliterati")
			UpdateHealthBar();
		else
			((NGUIBattleFieldUIScript)GameObject.FindWithTag("MainCamera").GetComponent("NGUIBattleFieldUIScript")).SetBossHealth(currentHealth, baseHealth);
		// Health was clamped to 0 or more above, so this test means exactly 0. For example, 2
		// health hit for 5 becomes 0, then the sentinel -99999, and OnDeath fires.
		if(currentHealth <= 0 && currentHealth > -99999) {
			currentHealth = -99999;
			OnDeath();
		} else if(timeToEngageRegen >= 0) {
			StartCoroutine(RegenTimer(timeToEngageRegen));
		}
		OnHit();
	}
	
	public void OnHeal(int amount) {
		currentHealth += amount;
		if(currentHealth > baseHealth)
		{
			currentHealth = baseHealth;
		}
		if(bossName == "The Obliterati")
		{
			Transform thisLoc = transform;
			Vector3 pos = new Vector3(thisLoc.position.x, thisLoc.position.y + 0.5f, thisLoc.position.z + 1);
			Vector3 rot = new Vector3(-90, -90, 0);
			Instantiate(voidHealPE, pos, Quaternion.Euler(rot));
		}
	}
	
	public void Pause(bool pause) {
		bossPaused = pause;
	}
	
	IEnumerator RegenTimer(float delay) {
		regenTimer = true;
		regenTimers++;
		yield return new WaitForSeconds(delay);
		regenTimers--;
		if(regenTimer && regenTimers == 0) {
			Regen(true);
		}
	}
	
	void OnDeath() {
		switch (bossName) {
		case "Super D'orc":
		case "Super Dorc":
			((SuperDorc)gameObject.GetComponent("SuperDorc")).DeathAnimation();
			// Removes only this BossHealth component, not the boss object.
			Destroy(this);
			break;
		default:
			((BossMainAI)gameObject.GetComponent("BossMainAI")).DeathAnimation();
			break;
		}
	}
	
	void OnHit()
	{
		switch (bossName) {
		case "Super D'orc":
		case "Super Dorc":
			((SuperDorc)gameObject.GetComponent("SuperDorc")).HitAnimation();
			break;
		default:
			((BossMainAI)gameObject.GetComponent("BossMainAI")).HitAnimation();
			break;
		}
	}
	
	void UpdateHealthBar() {
		GameObject[] bosses = GameObject.FindGameObjectsWithTag("Boss");
		// max takes this copy's baseHealth for each of the three copies; for example, base 100
		// with copies at 40, dead and 70 shows 110 of 300.
		int current = 0, max = 3 * baseHealth;
		
		foreach(GameObject boss in bosses) {
			current += Mathf.Max(0, ((BossHealth)boss.GetComponent("BossHealth")).currentHealth);
		}
		
		((NGUIBattleFieldUIScript)GameObject.FindWithTag("MainCamera").GetComponent("NGUIBattleFieldUIScript")).SetBossHealth(current, max);
	}
}
