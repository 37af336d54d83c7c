/*
 * Keeps a list of timed stat buffs on a boss and applies gear that the player clicks on it.
 * Clicking the boss while gear is active calls Activate. Activate deals damage through BossHealth,
 * spawns effect prefabs and, for some gear, adds buffs with OnBuff. BuffDelayTimer later removes
 * those buffs by id and destroys their effect object. Every add or removal reruns UpdateBuffs over
 * the whole list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class BossBuffs : MonoBehaviour {
	
	public string bossName;
	private struct Buff
	{
		public int id;
		public string opp;
		public float amount;
		public string stat;
	}
	private List<Buff> _buffs = new List<Buff>();
	private Type bossType;
	private string bossString;

	public int OnBuff(string stat, string opp, float amount) {
		Buff buff = new Buff();
		var rando = new System.Random();
		buff.stat = stat;
		buff.opp = opp;
		buff.amount = amount;
		// The id is a non-negative int from Random.Next and is the only handle callers get for
		// removal; RemoveBuff removes only the first buff whose id matches.
		buff.id = rando.Next();
		switch(stat)
		{
		case "MovementSpeed":
			break;
		case "AttackSpeed":
			break;
		case "Damage":
			break;
		default:
			break;
		}
		_buffs.Add(buff);
		UpdateBuffs();
		return buff.id;
	}
	
	public void RemoveBuff(int id) {
		Buff buff = new Buff();
		buff.id = id;
		foreach(Buff dat in _buffs)
		{
			if(dat.id == id)
			{
				buff.stat = dat.stat;
				buff.amount = dat.amount;
				// Removing inside the foreach works only because the loop breaks at once;
				// continuing it would throw. An id with no match removes nothing, yet UpdateBuffs
				// still runs.
				_buffs.Remove(dat);
				break;
			}
		}
		UpdateBuffs();
	}
	
	/// <summary>
	/// Returns the change that opp and amount make to Base, not the new value. For example, "+" 2
	/// gives 2, "-" 2 gives -2, and "*" 1.5 on Base 10 gives 15 - 10 = 5. An unknown opp gives 0.
	/// </summary>
	private float GetBuff(float Base, string opp, float amount)
	{
		float mod = 0;
		switch(opp)
		{
		case "+":
			mod = amount;
			break;
		case "-":
			mod = amount * -1;
			break;
		case "*":
			mod = (Base * amount) - Base;
			break;
		case "/":
			mod = (Base / amount) * -1;
			break;
		default:
			break;
		}
		return mod;
	}
	
	private void UpdateBuffs() {
		// Index 0 is MovementSpeed, 1 AttackSpeed and 2 Damage, matching the case order below.
		float[] modifys = new float[3];
		bool[] setTo0 = new bool[3];
		if(_buffs.Count == 0) {
			return;
		}
		for(int count = 0; count < _buffs.Count; count++) {
			switch(_buffs[count].stat) {
			case "MovementSpeed":
				// A "*" buff of 0 zeroes this stat's running total and locks it, so later buffs
				// add nothing. Any other buff adds its amount whatever its opp is. For example,
				// "+" 2, then "*" 0, then "+" 3 leaves modifys[0] at 0.
				if(_buffs[count].opp == "*")
				{
					if(_buffs[count].amount == 0)
					{
						setTo0[0] = true;
						modifys[0] = 0;
						continue;
					}
				}
				if(!setTo0[0])
				modifys[0] += _buffs[count].amount;
				break;
			case "AttackSpeed":
				if(_buffs[count].opp == "*")
				{
					if(_buffs[count].amount == 0)
					{
						setTo0[1] = true;
						modifys[1] = 0;
						continue;
					}
				}
				if(!setTo0[1])
				modifys[1] += _buffs[count].amount;
				break;
			case "Damage":
				if(_buffs[count].opp == "*")
				{
					if(_buffs[count].amount == 0)
					{
						setTo0[2] = true;
						modifys[2] = 0;
						continue;
					}
				}
				if(!setTo0[2])
				modifys[2] += _buffs[count].amount;
				break;
			default:
				break;
			}
		}
	}
	
	/// <summary>
	/// Waits time seconds, then removes each buff in IDs and destroys the effect object. The null
	/// test also skips an object Unity has already destroyed.
	/// </summary>
	private IEnumerator BuffDelayTimer(float time, int[] IDs, GameObject PE) {
		yield return new WaitForSeconds(time);
		foreach(int id in IDs) {
			RemoveBuff(id);
		}
		if(PE != null)
			Destroy(PE);
	}
	
	void OnMouseEnter()
	{
		ToolbarScript toolbar = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
		// Crosshairs become ready over the boss for any selected gear except "Grenado".
		if(toolbar.activeGear != string.Empty && toolbar.activeGear != "Grenado")
		{
			toolbar.crosshairsReady = true;
		}
	}
	
	void OnMouseExit()
	{
		ToolbarScript toolbar = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
		if(toolbar.activeGear != string.Empty && toolbar.activeGear != "Grenado")
		{
			toolbar.crosshairsReady = false;
		}
	}
	
	void OnMouseDown()
	{
		ToolbarScript toolbar = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
		Vector3 courMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		courMousePosition.z = 5.5f;
			// Gear is spent once per click: after Activate the toolbar's active gear is cleared
			// and the normal cursor restored.
			if(toolbar.activeGear != string.Empty)
			{
				Activate(toolbar.activeGear);
				toolbar.activeGear = string.Empty;
				Screen.showCursor = true;
				toolbar.crosshairsOn = false;
			}
	}
	
	private void Activate(string name) {
		ToolbarScript toolbar = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
		BossHealth bossHealth = (BossHealth)gameObject.GetComponent("BossHealth");
		Transform loc = transform;
		string prefab;
		// Filled only by the buff-giving cases, and each fills both slots, so BuffDelayTimer
		// removes exactly the two buffs that case added.
		int[] ids = new int[2];
		Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		switch(name) {
		case "Shortsword":
			toolbar.GearUsed();
			bossHealth.OnDamage(1);
			prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Sword PE");
			Instantiate(Resources.Load(prefab), mousePosition, Quaternion.Euler(305, 90, 270));
			break;
		case "Bone Longsword":
			toolbar.GearUsed();
			bossHealth.OnDamage(3);
			prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Sword PE");
			Instantiate(Resources.Load(prefab), mousePosition, Quaternion.Euler(305, 90, 270));
			break;
		case "Silver Longsword":
			toolbar.GearUsed();
			bossHealth.OnDamage(8);
			prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Sword PE");
			Instantiate(Resources.Load(prefab), mousePosition, Quaternion.Euler(305, 90, 270));
			break;
		case "Fishing Net":
			toolbar.GearUsed();
			float time = 3;
			// The net goes on the boss rather than at the click and is parented to it so it
			// follows the boss. Its two "*" 0 buffs on movement and attack speed are removed after
			// 3 seconds.
			mousePosition = loc.position;
			mousePosition.z = 5.5f;
			ids[0] = OnBuff("MovementSpeed", "*", 0);
			ids[1] = OnBuff("AttackSpeed", "*", 0);
			prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Fishing Net PE");
			GameObject fishingnet = (GameObject)Instantiate(Resources.Load(prefab), mousePosition, Quaternion.Euler(270, 0, 0));
			fishingnet.transform.parent = loc;
			StartCoroutine(BuffDelayTimer(time, ids, fishingnet));
			break;
		case "Web":
			toolbar.GearUsed();
			time = 7;
			mousePosition = loc.position;
			mousePosition.z = 5.5f;
			ids[0] = OnBuff("MovementSpeed", "*", 0);
			ids[1] = OnBuff("AttackSpeed", "*", 0);
			prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Web PE");
			GameObject PEWeb = (GameObject)Instantiate(Resources.Load(prefab), mousePosition, Quaternion.Euler(270, 0, 0));
			PEWeb.transform.parent = loc;
			StartCoroutine(BuffDelayTimer(time, ids, PEWeb));
			break;
		case "Frost Wand":
			toolbar.GearUsed();
			time = 8;
			bossHealth.OnDamage(5);
			// The burst effect appears at the click. The lingering effect sits on the boss at z
			// 4.5, and both "/" 2 buffs end after 8 seconds.
			ids[0] = OnBuff("MovementSpeed", "/", 2);
			ids[1] = OnBuff("AttackSpeed", "/", 2);
			prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Frost Wand Burst PE");
			Instantiate(Resources.Load(prefab), mousePosition, Quaternion.Euler(270, 0, 0));
			mousePosition = loc.position;
			mousePosition.z = 4.5f;
			prefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Frost Wand PE");
			GameObject iceHands = (GameObject)Instantiate(Resources.Load(prefab), mousePosition, Quaternion.identity);
			iceHands.transform.parent = loc;
			StartCoroutine(BuffDelayTimer(time, ids, iceHands));
			break;
		default:
			break;
		}
	}
}
