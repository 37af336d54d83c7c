/*
 * Toolbar slot for gear items that works like the spell slot, but accepts an item only while the
 * player holds at least one of it and empties itself when OnDrop gets null. Start finds settings
 * and toolbar by tag, shows the key binding and builds the gear name-to-prefab table. Every
 * placement that records the gear stores its name in toolbar slot buttonnumber-1 with a match
 * count of 0 and saves game data. It also links the half-scale copy's DropItemGear back to this
 * slot. DropItemGear.Drop sends OnDrop(null) when a toolbar copy is released, which removes the
 * slot's item and its saved entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragDropSurfaceGear : MonoBehaviour
{
	public ToolbarScript toolbar;
	public GameSettings gameSettings;
	public int matchesDraggedFromToolbar;
	public int buttonnumber;
	public string Name;
	public GameObject currentButton;
	/// <summary>
	/// Gear name to Resources path of its toolbar button prefab; a name outside the table throws on
	/// lookup.
	/// </summary>
	public Dictionary<string,string> tbLocations;
	public UILabel BindLabel;
	
	void Start()
	{
		GameObject settingsObject = GameObject.FindWithTag("GameSettings");
		if(settingsObject)
			gameSettings = settingsObject.GetComponent("GameSettings") as GameSettings;
		GameObject toolbarObject = GameObject.FindWithTag("Toolbar");
		if(toolbarObject)
			toolbar = toolbarObject.GetComponent("ToolbarScript") as ToolbarScript;
		UpdateButtonString();
		InitiateTBLocs();
	}
	
	void Update()
	{
		if(currentButton==null)
		{
			collider.enabled = true;
		}
	}
	
	/// <summary>
	/// Restores a gear item into the slot without a drag; it is always saved with count 0 and needs
	/// tbLocations from Start.
	/// </summary>
	public void InitToolbarItem(GameObject go){
		UpdateButtonString();
		
		if(go!=null)
		{
			if(currentButton)
			{
				GameObject.Destroy(currentButton);
			}
			
			GameObject newItem = (GameObject)Instantiate(Resources.Load(tbLocations[go.name]));
			newItem.transform.parent = transform.parent;
			newItem.transform.position = transform.position;
			toolbar.SetToolbarButton((buttonnumber-1),go.name,0);
			gameSettings.SaveGameData();
			newItem.transform.localScale = new Vector3(.5f,.5f,.5f);
			DropItemGear drop = newItem.GetComponent("DropItemGear") as DropItemGear;
			drop.onToolbar = true;
			drop.toolbaritem = gameObject.GetComponent("DragDropSurfaceGear") as DragDropSurfaceGear;
			newItem.name = go.name;
			Name = newItem.name;
			currentButton = newItem;
		}
	}
	
	public void UpdateButtonString(){
		// Any exception, such as from a missing label or settings object, is swallowed and the
		// label keeps its old text.
		try{	BindLabel.text = gameSettings.userSettings.GetKeyCodeString(buttonnumber-1);}
		catch(System.Exception){}
	}
	
	public void OnDrop (GameObject go)
	{
		if(go!=null && go.GetComponent("DropItemGear"))
		{
			// amountHave comes from the dropped item, which refreshes it every frame from the
			// spellbook; at 0 or below nothing is placed.
			if(((DropItemGear)go.GetComponent("DropItemGear")).amountHave > 0)
			{
				if(currentButton)
				{
					// Equals compares the objects themselves, so this branch is a different item
					// replacing the current one.
					if( ! ( currentButton.Equals(go)))
					{
						if(currentButton)
						{
							GameObject.Destroy(currentButton);
						}
						
						GameObject newItem = (GameObject)Instantiate(Resources.Load(tbLocations[go.name]));
						newItem.transform.parent = transform.parent;
						newItem.transform.position = transform.position;
						
						toolbar.SetToolbarButton((buttonnumber-1),go.name,0);
						gameSettings.SaveGameData();
						newItem.transform.localScale = new Vector3(.5f,.5f,.5f);
						DropItemGear drop = newItem.GetComponent("DropItemGear") as DropItemGear;
						drop.onToolbar = true;
						drop.toolbaritem = gameObject.GetComponent("DragDropSurfaceGear") as DragDropSurfaceGear;
						newItem.name = go.name;
						Name = newItem.name;
						currentButton = newItem;
					}
					else
					{
						// The slot's own item dropped back on it is rebuilt without touching the
						// saved toolbar.
						if(currentButton)
						{
							GameObject.Destroy(currentButton);
						}
						
						GameObject newItem = (GameObject)Instantiate(Resources.Load(tbLocations[go.name]));
						newItem.transform.parent = transform.parent;
						newItem.transform.position = transform.position;
						newItem.transform.localScale = new Vector3(.5f,.5f,.5f);
						DropItemGear drop = newItem.GetComponent("DropItemGear") as DropItemGear;
						drop.onToolbar = true;
						drop.toolbaritem = gameObject.GetComponent("DragDropSurfaceGear") as DragDropSurfaceGear;
						newItem.name = go.name;
						Name = newItem.name;
						currentButton = newItem;
					}
				}
				else
				{
					if(currentButton)
					{
						GameObject.Destroy(currentButton);
					}
					
					Debug.Log(go.name);
					GameObject newItem = (GameObject)Instantiate(Resources.Load(tbLocations[go.name]));
					newItem.transform.parent = transform.parent;
					newItem.transform.position = transform.position;
					toolbar.SetToolbarButton((buttonnumber-1),go.name,0);
					gameSettings.SaveGameData();
					newItem.transform.localScale = new Vector3(.5f,.5f,.5f);
					DropItemGear drop = newItem.GetComponent("DropItemGear") as DropItemGear;
					drop.onToolbar = true;
					drop.toolbaritem = gameObject.GetComponent("DragDropSurfaceGear") as DragDropSurfaceGear;
					newItem.name = go.name;
					Name = newItem.name;
					currentButton = newItem;
				}
			}
		} else if(go==null)
		{
			// A null object is the clear request; the empty name with count 0 marks the slot as
			// unused in the saved toolbar.
			GameObject.Destroy(currentButton);
			toolbar.SetToolbarButton((buttonnumber-1),"",0);
			gameSettings.SaveGameData();
			Name = "";
		}
		((NGUISpellBookScript)GameObject.Find("Spellbook").GetComponent("NGUISpellBookScript")).SetAll();
	}
	/// <summary>
	/// Keys must equal the gear items' GameObject names, spaces included, as in "Bone Longsword".
	/// </summary>
	void InitiateTBLocs(){
		tbLocations = new Dictionary<string, string>();
		tbLocations.Add("Shortsword", "f_SpellBookTBButtons/ShortswordTB");
		tbLocations.Add("Bone Longsword", "f_SpellBookTBButtons/BoneLongswordTB");
		tbLocations.Add("Silver Longsword", "f_SpellBookTBButtons/SilverLongswordTB");
		tbLocations.Add("Attack Dummy", "f_SpellBookTBButtons/AttackDummyTB");
		tbLocations.Add("Blockade", "f_SpellBookTBButtons/BlockadeTB");
		tbLocations.Add("Fishing Net", "f_SpellBookTBButtons/FishingNetTB");
		tbLocations.Add("Web", "f_SpellBookTBButtons/WebTB");
		tbLocations.Add("Grease", "f_SpellBookTBButtons/GreaseTB");
		tbLocations.Add("Frost Wand", "f_SpellBookTBButtons/FrostWandTB");
		tbLocations.Add("Grenado", "f_SpellBookTBButtons/GrenadoTB");
		tbLocations.Add("Amplifier", "f_SpellBookTBButtons/AmplifierTB");
		
	}
}
