/*
 * Toolbar slot that takes spell items dropped from the spellbook or from another slot, and fills
 * itself with a half-scale copy of the spell's toolbar button prefab loaded from Resources. Start
 * finds the GameSettings and Toolbar objects by tag, shows the slot's key binding, and builds the
 * name-to-prefab table that InitToolbarItem and OnDrop both need. Each placement that records the
 * spell writes it into toolbar slot buttonnumber-1 and saves game data. The copy's DropItem gets a
 * back-reference to this slot so it can clear the slot later. The placed DropItem switches this
 * slot's collider off while it rests, and Update switches it back on whenever the slot is empty.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("NGUI/Examples/Drag & Drop Surface")]
public class DragDropSurface : MonoBehaviour
{
	public bool rotatePlacedObject = false;
	public ToolbarScript toolbar;
	public GameSettings gameSettings;
	public int matchesDraggedFromToolbar;
	public int buttonnumber;
	public string Name;
	public UILabel buttonString;
	public GameObject currentButton;
	/// <summary>
	/// Maps a spell name to the Resources path of its toolbar button prefab; a name missing from
	/// the table makes the indexer throw KeyNotFoundException.
	/// </summary>
	public Dictionary<string,string> tbLocations;

	void Start()
	{
		GameObject settingsObject = GameObject.FindWithTag("GameSettings");
		if(settingsObject)
			gameSettings = settingsObject.GetComponent("GameSettings") as GameSettings;
		GameObject toolbarObject = GameObject.FindWithTag("Toolbar");
		if(toolbarObject)
			toolbar = toolbarObject.GetComponent("ToolbarScript") as ToolbarScript;
		// Runs after gameSettings is looked up, because the key binding is read through it.
		UpdateButtonString();
		InitiateTBLocs();
	}

	void Update()
	{
		// Turns the collider back on whenever the slot holds nothing, so a drop can land here
		// again; DropItem.Update turns it off while a placed item rests here.
		if(currentButton==null)
		{
			collider.enabled = true;
		}
	}

	/// <summary>
	/// Places the spell named like go with a given match count, with no drag involved; tbLocations
	/// is built in Start, so this needs Start to have run first.
	/// </summary>
	public void InitToolbarItem(GameObject go, int matchesmade){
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
			// buttonnumber is one-based while toolbar slots are zero-based, so slot button 1
			// writes toolbar index 0.
			toolbar.SetToolbarButton((buttonnumber-1),go.name,matchesmade);
			gameSettings.SaveGameData();
			newItem.transform.localScale = new Vector3(.5f,.5f,.5f);
			DropItem drop = newItem.GetComponent("DropItem") as DropItem;
			drop.onToolbar = true;
			drop.toolbaritem = gameObject.GetComponent("DragDropSurface") as DragDropSurface;
			// Instantiate gives the copy a "(Clone)" suffix; restoring the plain name keeps later
			// tbLocations lookups on this copy working.
			newItem.name = go.name;
			Name = newItem.name;
			currentButton = newItem;
		}
	}

	public void UpdateButtonString(){
		buttonString.text = gameSettings.userSettings.GetKeyCodeString(buttonnumber-1);
	}

	public void OnDrop (GameObject go)
	{
		// Only bought spells or items already on a toolbar are accepted; anything else skips
		// straight to the spellbook refresh at the end.
		if(go!=null && go.GetComponent("DropItem") && ((go.GetComponent("DropItem") as DropItem).Bought || (go.GetComponent("DropItem") as DropItem).onToolbar))
		{
			if(currentButton)
			{
				// A different item replaces the current one, and its match count is saved as 0.
				if(currentButton != go)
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
					DropItem drop = newItem.GetComponent("DropItem") as DropItem;
					drop.onToolbar = true;
					drop.toolbaritem = gameObject.GetComponent("DragDropSurface") as DragDropSurface;
					newItem.name = go.name;
					Name = newItem.name;
					currentButton = newItem;
				}
				else
				{
					// The slot's own item dropped back on it is rebuilt in place, with no change
					// to the saved toolbar and no save.
					if(currentButton)
					{
						GameObject.Destroy(currentButton);
					}
					
					GameObject newItem = (GameObject)Instantiate(Resources.Load(tbLocations[go.name]));
					newItem.transform.parent = transform.parent;
					newItem.transform.position = transform.position;
					newItem.transform.localScale = new Vector3(.5f,.5f,.5f);
					DropItem drop = newItem.GetComponent("DropItem") as DropItem;
					drop.onToolbar = true;
					drop.toolbaritem = gameObject.GetComponent("DragDropSurface") as DragDropSurface;
					newItem.name = go.name;
					Name = newItem.name;
					currentButton = newItem;
				}
			}
			else
			{
				// Empty slot: keep the match count the spell already has elsewhere on the toolbar,
				// or start from 0 when getToolbarButton reports -1.
				int matchesmade = -1;
				int index = toolbar.getToolbarButton(go.name);
				if(index==-1)
				{
					matchesmade = 0;
				}
				else
				{
					matchesmade = gameSettings.userSettings.activeSpellMatches[index];
				}
				if(currentButton)
				{
					GameObject.Destroy(currentButton);
				}
				
				GameObject newItem = (GameObject)Instantiate(Resources.Load(tbLocations[go.name]));
				newItem.transform.parent = transform.parent;
				newItem.transform.position = transform.position;
				toolbar.SetToolbarButton((buttonnumber-1),go.name,matchesmade);
				gameSettings.SaveGameData();
				newItem.transform.localScale = new Vector3(.5f,.5f,.5f);
				DropItem drop = newItem.GetComponent("DropItem") as DropItem;
				drop.onToolbar = true;
				drop.toolbaritem = gameObject.GetComponent("DragDropSurface") as DragDropSurface;
				newItem.name = go.name;
				Name = newItem.name;
				currentButton = newItem;
				GameObject settingsObject = GameObject.FindWithTag("GameSettings");
				GameObject spellBook = GameObject.Find ("Spellbook");
				// Only when tutorialProgression is 18 does this drop into an empty slot advance it
				// and call the spellbook's Tutorial with 19; other values are left alone.
				if(((GameSettings)settingsObject.GetComponent("GameSettings")).tutorialProgression==18){

					((GameSettings)settingsObject.GetComponent("GameSettings")).tutorialProgression++;
					((NGUISpellBookScript)spellBook.GetComponent("NGUISpellBookScript")).Tutorial(19);
				}

			}
		}
		((NGUISpellBookScript)GameObject.Find("Spellbook").GetComponent("NGUISpellBookScript")).SetAll();
	}
	/// <summary>
	/// Keys must equal the spell items' GameObject names exactly, including spaces such as in
	/// "Healing Well".
	/// </summary>
	void InitiateTBLocs(){
		tbLocations = new Dictionary<string, string>();
		tbLocations.Add("Gust", "f_SpellBookTBButtons/GustTB");
		tbLocations.Add("Ignite", "f_SpellBookTBButtons/IgniteTB");
		tbLocations.Add("Burst", "f_SpellBookTBButtons/BurstTB");
		tbLocations.Add("Crack", "f_SpellBookTBButtons/CrackTB");
		tbLocations.Add("Healing Well", "f_SpellBookTBButtons/HealingWellTB");
		tbLocations.Add("Blast", "f_SpellBookTBButtons/BlastTB");
		tbLocations.Add("Burn", "f_SpellBookTBButtons/BurnTB");
		tbLocations.Add("Sandblast", "f_SpellBookTBButtons/SandblastTB");
		tbLocations.Add("Hurricane", "f_SpellBookTBButtons/HurricaneTB");
		tbLocations.Add("Earthquake", "f_SpellBookTBButtons/EarthquakeTB");
		tbLocations.Add("Firestorm", "f_SpellBookTBButtons/FirestormTB");
		tbLocations.Add("Tsunami", "f_SpellBookTBButtons/TsunamiTB");
		tbLocations.Add("Whirlwind", "f_SpellBookTBButtons/WhirlwindTB");
		tbLocations.Add("Bury", "f_SpellBookTBButtons/BuryTB");
		tbLocations.Add("Inferno", "f_SpellBookTBButtons/InfernoTB");
		tbLocations.Add("Geyser", "f_SpellBookTBButtons/GeyserTB");

	}
}
