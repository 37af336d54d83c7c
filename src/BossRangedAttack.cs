/*
 * Fires a boss's ranged attacks as projectile volleys and counts down the cooldown between them.
 * Attack picks a volley coroutine by bossName, stores the cooldown and returns it, and Update then
 * lowers cooldown each frame until CoolingDown reports false. Pause freezes that countdown, the
 * running volleys, every animation state and every object tagged BProjectile together.
 */
using UnityEngine;
using System.Collections;

public class BossRangedAttack : BossAttackTarget
{
	public string AttackAnimation = string.Empty;
	
	// holds the basic damage doing by the missile
	public int damage;
	/// <summary>
	/// Half-width of the random damage band around damage; set only through SetDamageStats.
	/// </summary>
	private int spread;

	public string bossName;

	public float speed;		// speed the weapon travels

	public float cooldown;	// cooldown for reloading the missile

	public GameObject target;
	public string targetStr;

	public AudioClip goblinVoice;

	/// <summary>
	/// Indexed by the projNum values, so slot order must be Void, Fire, Air, Earth, Water.
	/// </summary>
	public GameObject[] Projectiles = new GameObject[5];

	public GameObject projAttachPoint;
	
	public bool isPause;

	private string SFX;

	/// <summary>
	/// cnt counts shots within a group of five, and elem holds that group's element index.
	/// </summary>
	private int cnt;
	private int elem;

	private enum projNum
	{
		Void,Fire,Air,Earth,Water
	};
	
	// Use this for initialization
	void Awake () 
	{
		cooldown = 0.0f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isPause)
			return;
		// Snaps any negative remainder back to exactly zero once the countdown passes it.
		if (cooldown > 0.0f)
		{
			cooldown -= Time.deltaTime;
		}
		else
		{
			cooldown = 0;
		}
	}

	private int CalculateDamage()
	{
		// The int overload of Random.Range excludes its upper bound, so damage 10 with spread 3
		// gives 7 to 12; a negative result is raised to 0.
		int dmgResult = Random.Range((damage - spread), (damage + spread));
		if (dmgResult < 0)	{ dmgResult = 0; }
		return dmgResult;
	}

	private int ChooseElement()
	{
		// A roll of 1 to 100 taken mod 4 lands on 0 to 3, each mapped to one element; for example
		// 7 % 4 = 3 gives Water.
		switch(Random.Range(1,101) % 4)
		{
		case(0): return (int)projNum.Fire;
		case(1): return (int)projNum.Air;
		case(2): return (int)projNum.Earth;
		case(3): return (int)projNum.Water;
		}

		return (int)projNum.Void;
	}

	public override void SetTarget(GameObject Target, string desc)
	{
		target = Target;
		targetStr = desc;
		// A "Barrier" target raises the barrier on BossMainAI and loops the attack animation.
		if(desc == "Barrier")
		{
			((BossMainAI)gameObject.GetComponent("BossMainAI")).BarrierUp(true);
			((AnimationTimer)gameObject.GetComponent("AnimationTimer")).PlayLoopAnimation(AttackAnimation);
		}
	}

	public override void RemoveTarget()
	{
		// Falls back to the object tagged Player, labelled "Tower", and lowers the barrier.
		target = GameObject.FindWithTag("Player");
		targetStr = "Tower";
		((BossMainAI)gameObject.GetComponent("BossMainAI")).BarrierUp(false);
	}

	public override void SetSpeed(float Speed)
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
	
	public override float GetSpeed()
	{
		return speed;
	}

	public override float Attack()
	{
		// Each case returns the cooldown it just stored; an unknown boss name leaves cooldown
		// alone and returns 0.
		switch(bossName)
		{
		case("Goblin Wizard"):
			StartCoroutine(GoblinWizardAttack());
			return cooldown = 0.5f;
		case("The Obliterator"):
			SFX = "The Obliterator Attack";
			StartCoroutine(ObliteratorAttack());
			return cooldown = 10.0f;
		case("The Obliterati"):
			SFX = "The Obliterati Attack";
			StartCoroutine(ObliteratorAttack());
			return cooldown = 12.0f;
		}
		return 0;
	}
	
	public override string TargetStr()
	{
		return targetStr;
	}
	
	public override bool CoolingDown()
	{
		if (cooldown > 0.0f)
		{
			return true;
		}
		return false;
	}

	IEnumerator GoblinWizardAttack()
	{
		Transform tr = projAttachPoint.transform;

		// A new element is drawn only when cnt is 0, so five shots in a row share one element
		// before cnt wraps back to 0.
		if(cnt == 0)
			elem = ChooseElement();
		cnt++;
		if(cnt == 5)
			cnt = 0;

		((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound(SFX);

		GameObject proj;
		// SetStats with the name "Goblin Wizard" leaves the projectile paused, so it stays on the
		// attach point while parented.
		proj = (GameObject)Instantiate(Projectiles[elem],new Vector3(tr.position.x,tr.position.y,tr.position.z),Quaternion.Euler(0,-180,0));
		((BossProjectile)proj.GetComponent("BossProjectile")).SetStats(5,damage,bossName);
		proj.transform.parent = projAttachPoint.transform;

		yield return new WaitForSeconds(0.3f);

		while(isPause)
			yield return new WaitForSeconds(0.01f);

		// After the 0.3 s hold and any game pause, the shot is detached, set to z = 5, faced along
		// -180 degrees and released.
		projAttachPoint.transform.DetachChildren();

		Vector3 pos = proj.transform.position;
		pos.z = 5;
		proj.transform.position = pos;
		proj.transform.rotation = Quaternion.Euler(0,-180,0);

		((BossProjectile)proj.GetComponent("BossProjectile")).PauseMovement(false);
	}

	IEnumerator ObliteratorAttack()
	{
		Transform tr = transform;

		SFXControl sfx = (SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl");

		yield return new WaitForSeconds(3);

		while(isPause)
			yield return new WaitForSeconds(0.01f);

		GameObject proj;
		// One shot here plus fourteen in the loop makes 15, each dealing damage / 15 with integer
		// division, so damage 150 gives 10 per shot and damage 14 gives 0.
		proj = (GameObject)Instantiate(Projectiles[0],new Vector3(tr.position.x + 2,tr.position.y + 3,5),Quaternion.Euler(0,-180,0));
		((BossProjectile)proj.GetComponent("BossProjectile")).SetStats(5, damage / 15, bossName);

		for(int i = 1; i < 15; i ++)
		{
			yield return new WaitForSeconds(0.2f);

			while(isPause)
				yield return new WaitForSeconds(0.01f);

			sfx.PlaySound(SFX);

			proj = (GameObject)Instantiate(Projectiles[0],new Vector3(tr.position.x + 2,tr.position.y + 3,5),Quaternion.Euler(0,-180,0));
			((BossProjectile)proj.GetComponent("BossProjectile")).SetStats(5, damage / 15, bossName);
		}

		((AnimationTimer)gameObject.GetComponent("AnimationTimer")).PlayQueued("TheObliterator@Idle");
	}

	public void Pause(bool pause)
	{
		float animSpeed = 1;
		isPause = pause;
		if(pause)
			animSpeed = 0;

		// Speed 0 freezes every animation state and 1 resumes them.
		foreach(AnimationState a in animation)
		{
			a.speed = animSpeed;
		}

		GameObject[] projs = GameObject.FindGameObjectsWithTag("BProjectile");
		foreach(GameObject proj in projs)
		{
			proj.GetComponent<BossProjectile>().Pause(pause);
		}
	}
}
