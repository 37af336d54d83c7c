using UnityEngine;
using System.Collections;

/// <summary>
/// Moves along its local -x (toward the tower, as it is launched turned 180 degrees) each frame
/// until paused or collided; a rune hit damages the tower, a player missile hit bursts both.
/// </summary>
public class BossProjectile : MonoBehaviour 
{
	public int speed;
	public string element;
	public int damage;
	public string bossName;
	private bool projectilePaused;
	private bool collided;

	void Update() 
	{
		if(projectilePaused)
			return;
		if(collided)
			return;
		transform.Translate(Vector3.left * (speed * Time.deltaTime));
	}
	
	void OnTriggerEnter(Collider otherObject)
	{
		string tag = otherObject.tag;
		// Any of the five rune tags counts as reaching the player's side and charges the tower the
		// full damage.
		if(tag == "Rune_Air" ||
		   tag == "Rune_Water" ||
		   tag == "Rune_Fire" ||
		   tag == "Rune_Void" ||
		   tag == "Rune_Earth")
		{
			Tower tower = (Tower)GameObject.FindWithTag("Player").GetComponent("Tower");
			tower.OnDamage(damage);        
			GameSettings setup = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
			setup.DamageDelt(bossName,damage);
		}
		else if(otherObject.tag == "Projectile")
		{
			Projectile proj = (Projectile)otherObject.GetComponent("Projectile");
			proj.Explode();
			// Hidden at once so the missile burst shows instead of this projectile.
			renderer.enabled = false;
		}
		else
			return;

		Explode(); 
	}

	IEnumerator HideObjectTimer() 
	{	
		yield return new WaitForSeconds(0.01f);
	}

	public void PauseMovement(bool pause)
	{
		projectilePaused = pause;
	}

	public void SetStats(int Speed, int Damage, string name)
	{
		speed = Speed;
		damage = Damage;
		bossName = name;
		// Goblin Wizard shots spawn frozen at the attach point; the attack coroutine releases them
		// after the hold.
		if(name == "Goblin Wizard")
		{
			PauseMovement(true);
		}
	}

	// spawns the missile hit effect
	public void Explode() 
	{
		Transform tr = gameObject.transform;
		Vector3 pos = new Vector3(tr.position.x,tr.position.y,tr.position.z + 2);

		// Grab Explosion prefab by name
		string rp = MasterConstList.ResourcePaths.GetMissilePrefabByName("Missile Hit");
		// Instantiate prefab, and attach to missile
		GameObject Explosion = (GameObject)Instantiate(Resources.Load(rp), pos, Quaternion.Euler(-90,0,0));
		// Parented so the hit effect follows this object.
		Explosion.transform.parent = tr;
		
		Destroy(gameObject.animation);
		// Removing the collider stops further trigger hits, so one projectile deals damage at most
		// once.
		Destroy(gameObject.collider);
		// It stops where it burst and is gone with its hit effect once the effect has played.
		collided = true;
		Destroy(gameObject, MasterConstList.SizeConstants.Missile_Hit_Timer);
	}

	public void Pause(bool isPaused)
	{
		projectilePaused = isPaused;
	}
}
