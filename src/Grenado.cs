using UnityEngine;
using System.Collections.Generic;

public class Grenado : MonoBehaviour {
	
	public int damage;
	

	// Use this for initialization
	void Start () 
	{
		// Level adds a quarter point each before truncation; level 10 gives (int)32.5 = 32.
		this.damage = (int)(30 + GameObject.FindWithTag ("GameSettings").GetComponent<GameSettings>().userSettings.level * 0.25f);

	}
	
	// Update is called once per frame
	void Update () 
	{
		
		Vector3 loc = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector3 origLoc = loc;
		// Sprite follows the mouse, offset half a unit down-left and drawn at depth 5.
		loc = new Vector3(loc.x - 0.5f, loc.y - 0.5f,5);
		origLoc.z = 5;
		transform.position = loc;
		
		if (Input.GetMouseButtonDown(0))
		{
			
			// The blast is tested at every depth from 5 to -9; a target found in several
			// overlapping spheres takes damage once per throw.
			List<Collider> hit = new List<Collider>();
			for(int i = 5; i >= -9;i--)
			{
			origLoc.z = i;
			
			Collider[] colliders = Physics.OverlapSphere(origLoc, 2.3f);
			
			foreach(Collider victim in colliders)
			{
				if(hit.Contains(victim))
					continue;
				hit.Add(victim);
				Mob mob = (Mob)victim.GetComponent("Mob");
				if(mob != null)
					mob.OnDamage(damage);
				
				BossHealth boss = (BossHealth)victim.GetComponent("BossHealth");
				if(boss != null)
					boss.OnDamage(damage);
				ShieldMinion shield = victim.GetComponent<ShieldMinion>();
				if(shield != null)
					shield.OnDamage(damage);
			}
			}
			ToolbarScript toolbar = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
			toolbar.GearUsed();
			toolbar.SetGrenado(false);
			toolbar.activeGear = string.Empty;
			Screen.showCursor = true;
		}
		
		
	}
	
	public void DestroyGrenado()
	{
		Destroy(gameObject);
	}
	
}
