using UnityEngine;
using System.Collections;

/// <summary>
/// The tower's magic missile. It flies along its row toward the mobs (-x) unless paused, damages
/// the first mob, boss or tutorial foe it hits, and bursts; a burst or a missile past
/// SizeConstants.Exit_Screen goes back to TowerGrid's pool for its element. Passing an Amplifier
/// copies it.
/// </summary>
public class Projectile : MonoBehaviour
{
	public string element;
	public int speed;
	public int damage;
	private bool projectilePaused;
	private bool exploded;

	public void SetStats(int Speed, int Damage)
	{
		speed = Speed;
		damage = Damage;
		exploded = false;
		projectilePaused = false;
	}

	void Update()
	{
		if (projectilePaused || exploded)
			return;
		transform.Translate(Vector3.left * (speed * Time.deltaTime), Space.World);
		if (transform.position.x < MasterConstList.SizeConstants.Exit_Screen)
		{
			exploded = true;
			ReturnToPool();
		}
	}

	void OnTriggerEnter(Collider otherObject)
	{
		if (exploded)
			return;
		GameObject other = otherObject.gameObject;
		Amplifier amp = other.GetComponent<Amplifier>();
		if (amp != null)
		{
			amp.Amplify(gameObject);
			return;
		}
		if (other.GetComponent<Mob>() != null)
			other.GetComponent<Mob>().OnDamage(damage);
		else if (other.GetComponent<BossHealth>() != null)
			other.GetComponent<BossHealth>().OnDamage(damage);
		else if (other.GetComponent<GoblinTutor>() != null)
			other.GetComponent<GoblinTutor>().OnDamage(damage);
		else if (other.GetComponent<TeenyGiantRat>() != null)
			other.GetComponent<TeenyGiantRat>().OnDamage(damage);
		else if (other.GetComponent<ShieldMinion>() != null)
			other.GetComponent<ShieldMinion>().OnDamage(damage);
		else
			return;
		Explode();
	}

	// spawns the missile hit effect, then the missile goes back to the pool
	public void Explode()
	{
		if (exploded)
			return;
		exploded = true;
		Transform tr = gameObject.transform;
		Vector3 pos = new Vector3(tr.position.x, tr.position.y, tr.position.z + 2);
		string rp = MasterConstList.ResourcePaths.GetMissilePrefabByName("Missile Hit");
		Instantiate(Resources.Load(rp), pos, Quaternion.Euler(-90, 0, 0));
		StartCoroutine(PoolAfterHit());
	}

	IEnumerator PoolAfterHit()
	{
		yield return new WaitForSeconds(MasterConstList.SizeConstants.Missile_Hit_Timer);
		ReturnToPool();
	}

	private void ReturnToPool()
	{
		((TowerGrid)GameObject.FindWithTag("TowerGrid").GetComponent("TowerGrid")).AddToProjPool(gameObject, element);
	}

	public void Pause(bool isPaused)
	{
		projectilePaused = isPaused;
	}
}
