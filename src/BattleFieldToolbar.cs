/*
 * Drives the battlefield toolbar: it shows the player's gold and XP, fills six spell slots and six
 * gear slots, and opens or closes the help window. Start finds the shared GameSettings and
 * ToolbarScript objects by tag, builds the sprite map and then fills the slots from
 * GameSettings.SpellButtons and GearButtons. getToolTipText and getIndex let other code turn a
 * display name into a tooltip string or a numeric index. HelpButtonPressed switches the help panel
 * on or off and, in the MainMenu scene, pauses or resumes the current wave to match.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleFieldToolbar : MonoBehaviour {
	public UILabel gold;
	public UILabel xp;
	public GameSettings gameSettings;
	public ToolbarScript toolbar;

	public UISlicedSprite crosshairsImg;

	public battlefieldToolbarButton spellslot1;
	public battlefieldToolbarButton spellslot2;
	public battlefieldToolbarButton spellslot3;
	public battlefieldToolbarButton spellslot4;
	public battlefieldToolbarButton spellslot5;
	public battlefieldToolbarButton spellslot6;
	
	public battlefieldToolbarButton gearslot1;
	public battlefieldToolbarButton gearslot2;
	public battlefieldToolbarButton gearslot3;
	public battlefieldToolbarButton gearslot4;
	public battlefieldToolbarButton gearslot5;
	public battlefieldToolbarButton gearslot6;
	
	/// <summary>
	/// Maps display names to sprite names; it is built in fillSprites. Every non-empty name in
	/// SpellButtons or GearButtons must be a key, because the indexer in initiateToolbar throws
	/// KeyNotFoundException for a missing name.
	/// </summary>
	public Dictionary<string, string> sprites; 
	public UIPanel HelpWindowPanel;
	public Dictionary<string, string> tbLocations;

	/// <summary>
	/// Each instance reads these tooltip strings once, during field initialization, before Start
	/// runs.
	/// </summary>
	private string gustTT = MasterConstList.MasterSpellsList.Spells.Gust.TooltipDisplay;
	private string igniteTT = MasterConstList.MasterSpellsList.Spells.Ignite.TooltipDisplay;
	private string sandblastTT = MasterConstList.MasterSpellsList.Spells.Sandblast.TooltipDisplay;
	private string crackTT = MasterConstList.MasterSpellsList.Spells.Crack.TooltipDisplay;
	private string burstTT = MasterConstList.MasterSpellsList.Spells.Burst.TooltipDisplay;
	private string blastTT = MasterConstList.MasterSpellsList.Spells.Blast.TooltipDisplay;
	private string burnTT = MasterConstList.MasterSpellsList.Spells.Burn.TooltipDisplay;
	private string healingWellTT = MasterConstList.MasterSpellsList.Spells.Healing_Well.TooltipDisplay;
	private string whirlwindTT = MasterConstList.MasterSpellsList.Spells.Whirlwind.TooltipDisplay;
	private string infernoTT = MasterConstList.MasterSpellsList.Spells.Inferno.TooltipDisplay;
	private string buryTT = MasterConstList.MasterSpellsList.Spells.Bury.TooltipDisplay;
	private string geyserTT = MasterConstList.MasterSpellsList.Spells.Geyser.TooltipDisplay;
	private string hurricaneTT = MasterConstList.MasterSpellsList.Spells.Hurricane.TooltipDisplay;
	private string firestormTT = MasterConstList.MasterSpellsList.Spells.Firestorm.TooltipDisplay;
	private string earthquakeTT = MasterConstList.MasterSpellsList.Spells.Earthquake.TooltipDisplay;
	private string tsunamiTT = MasterConstList.MasterSpellsList.Spells.Tsunami.TooltipDisplay;
	
	// Use this for initialization
	void Start () {
		GameObject go;
		// The assignment inside the if relies on Unity's implicit Object-to-bool conversion. If no
		// object carries the tag, the field keeps whatever the Inspector gave it.
		if (go = GameObject.FindWithTag("GameSettings")) {
			gameSettings = (GameSettings)go.GetComponent("GameSettings");
		}
		if (go = GameObject.FindWithTag("Toolbar")) {
			toolbar = (ToolbarScript)go.GetComponent("ToolbarScript");
		}
		// The order matters: initiateToolbar indexes sprites, so it needs fillSprites to have run
		// first.
		fillSprites();
		initiateToolbar();
		
	}
	
	/// <summary>
	/// Matching is exact and case-sensitive, so "Healing Well" needs its space. Names without a
	/// case, such as the Excellency and Mastery names or any gear name, return string.Empty.
	/// </summary>
	public string getToolTipText(string spellName) {
		switch (spellName) {
		case "Gust":
			return gustTT;
		case "Crack":
			return crackTT;
		case "Burst":
			return burstTT;
		case "Blast":
			return blastTT;
		case "Burn":
			return burnTT;
		case "Sandblast":
			return sandblastTT;
		case "Healing Well":
			return healingWellTT;
		case "Whirlwind":
			return whirlwindTT;
		case "Inferno":
			return infernoTT;
		case "Bury":
			return buryTT;
		case "Geyser":
			return geyserTT;
		case "Hurricane":
			return hurricaneTT;
		case "Firestorm":
			return firestormTT;
		case "Earthquake":
			return earthquakeTT;
		case "Tsunami":
			return tsunamiTT;
		case "Ignite":
			return igniteTT;
		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Returns 0 to 15 for the spells, 16 to 23 for the Excellency and Mastery names, and 100 for
	/// anything unmatched. For example, "Bury" gives 9 and "bury" gives 100.
	/// </summary>
	public int getIndex(string thename) {
		switch (thename) {
		case "Gust":
			return 0;
		case "Crack":
			return 1;
		case "Ignite":
			return 2;
		case "Burst":
			return 3;
		case "Blast":
			return 4;
		case "Sandblast":
			return 5;
		case "Burn":
			return 6;
		case "Healing Well":
			return 7;
		case "Whirlwind":
			return 8;
		case "Bury":
			return 9;
		case "Inferno":
			return 10;
		case "Geyser":
			return 11;
		case "Hurricane":
			return 12;
		case "Earthquake":
			return 13;
		case "Firestorm":
			return 14;
		case "Tsunami":
			return 15;
		case "Air Excellency":
			return 16;
		case "Earth Excellency":
			return 17;
		case "Fire Excellency":
			return 18;
		case "Water Excellency":
			return 19;
		case "Air Mastery":
			return 20;
		case "Earth Mastery":
			return 21;
		case "Fire Mastery":
			return 22;
		case "Water Mastery":
			return 23;
		default:
			return 100;
		}
	}
	// Update is called once per frame
	void Update () {
		// The text is copied from userSettings every frame, so the labels follow any change
		// without being told.
		gold.text = gameSettings.userSettings.currentGold.ToString();
		xp.text = gameSettings.userSettings.currentXP.ToString();
	}
	
	/// <summary>
	/// Refreshes the labels of all twelve slots, spell slots first and then gear slots.
	/// </summary>
	public void UpdateButtonStrings () {
		spellslot1.UpdateButtonString();
		spellslot2.UpdateButtonString();
		spellslot3.UpdateButtonString();
		spellslot4.UpdateButtonString();
		spellslot5.UpdateButtonString();
		spellslot6.UpdateButtonString();
		
		gearslot1.UpdateButtonString();
		gearslot2.UpdateButtonString();
		gearslot3.UpdateButtonString();
		gearslot4.UpdateButtonString();
		gearslot5.UpdateButtonString();
		gearslot6.UpdateButtonString();
	}
	
	/// <summary>
	/// Slot n reads array index n-1, so both arrays need at least six entries. An empty string
	/// leaves that slot as it was.
	/// </summary>
	void initiateToolbar() {
		if (gameSettings.SpellButtons[0] != string.Empty) {
			// Only spell slots set isSpell before SetSpell; this method never changes isSpell on
			// the gear slots.
			spellslot1.isSpell = true;
			spellslot1.SetSpell(gameSettings.SpellButtons[0], sprites[gameSettings.SpellButtons[0]]);
		}
		if (gameSettings.SpellButtons[1] != string.Empty) {
			spellslot2.isSpell = true;
			spellslot2.SetSpell(gameSettings.SpellButtons[1], sprites[gameSettings.SpellButtons[1]]);
		}
		if (gameSettings.SpellButtons[2] != string.Empty) {
			spellslot3.isSpell = true;
			spellslot3.SetSpell(gameSettings.SpellButtons[2], sprites[gameSettings.SpellButtons[2]]);
		}
		if (gameSettings.SpellButtons[3] != string.Empty) {
			spellslot4.isSpell = true;
			spellslot4.SetSpell(gameSettings.SpellButtons[3], sprites[gameSettings.SpellButtons[3]]);
		}
		if (gameSettings.SpellButtons[4] != string.Empty) {
			spellslot5.isSpell = true;
			spellslot5.SetSpell(gameSettings.SpellButtons[4], sprites[gameSettings.SpellButtons[4]]);
		}
		if (gameSettings.SpellButtons[5] != string.Empty) {
			spellslot6.isSpell = true;
			spellslot6.SetSpell(gameSettings.SpellButtons[5], sprites[gameSettings.SpellButtons[5]]);
		}
		// Gear slots go through the same SetSpell call, with a sprite looked up in the same map.
		if (gameSettings.GearButtons[0] != string.Empty) {
			gearslot1.SetSpell(gameSettings.GearButtons[0], sprites[gameSettings.GearButtons[0]]);
		}
		if (gameSettings.GearButtons[1] != string.Empty) {
			gearslot2.SetSpell(gameSettings.GearButtons[1], sprites[gameSettings.GearButtons[1]]);
		}
		if (gameSettings.GearButtons[2] != string.Empty) {
			gearslot3.SetSpell(gameSettings.GearButtons[2], sprites[gameSettings.GearButtons[2]]);
		}
		if (gameSettings.GearButtons[3] != string.Empty) {
			gearslot4.SetSpell(gameSettings.GearButtons[3], sprites[gameSettings.GearButtons[3]]);
		}
		if (gameSettings.GearButtons[4] != string.Empty) {
			gearslot5.SetSpell(gameSettings.GearButtons[4], sprites[gameSettings.GearButtons[4]]);
		}
		if (gameSettings.GearButtons[5] != string.Empty) {
			gearslot6.SetSpell(gameSettings.GearButtons[5], sprites[gameSettings.GearButtons[5]]);
		}
	}
	
	/// <summary>
	/// Dictionary.Add throws ArgumentException on a duplicate key, so each name may appear only
	/// once. Keys are case-sensitive display names. For example, "Healing Well" gives the sprite
	/// "healing-spring".
	/// </summary>
	void fillSprites() {
		//Update this when adding more spells
		sprites = new Dictionary<string, string>();
		sprites.Add("Gust","gust");
		sprites.Add("Amplifier","amplifier");
		sprites.Add("Attack Dummy","attack-dummy");
		sprites.Add("Blast","blast");
		sprites.Add("Bone Longsword","bone-longsword");
		sprites.Add("Burn","burn");
		sprites.Add("Burst","burst");
		sprites.Add("Bury","bury");
		sprites.Add("Crack","crack");
		sprites.Add("Earthquake","earthquake");
		sprites.Add("Firestorm","firestorm");
		sprites.Add("Fishing Net","fishing-net");
		sprites.Add("Frost Wand","frost-wand");
		sprites.Add("Geyser","geyser");
		sprites.Add("Grease","grease");
		sprites.Add("Grenado","grenado");
		sprites.Add("Healing Well","healing-spring");
		sprites.Add("Hurricane","hurricane");
		sprites.Add("Ignite","ignite");
		sprites.Add("Inferno","inferno");
		sprites.Add("Sandblast","sandblast");
		sprites.Add("Shortsword","short-sword");
		sprites.Add("Silver Longsword","silver-longsword");
		sprites.Add("Tsunami","tsunami");
		sprites.Add("Web","web");
		sprites.Add("Whirlwind","whirlwind");
		sprites.Add("Blockade","blockade");
	}

	public void HelpButtonPressed() {
		// active becomes the opposite of the panel's current state, so each press toggles the
		// panel.
		bool active = true;
		if(HelpWindowPanel.gameObject.active) {
			active = false;
		}
		int level = Application.loadedLevel;
		// In the MainMenu scene, opening the panel calls PauseWave(true) and closing it calls
		// PauseWave(false). This needs an object tagged "Waves" in that scene.
		if(level == (int)MasterConstList.sceneNum.MainMenu) {
			Waves waves = (Waves)GameObject.FindWithTag("Waves").GetComponent("Waves");
			waves.PauseWave(active);
		}
		// Sets the active state on the panel's whole hierarchy, not just the root object.
		HelpWindowPanel.gameObject.SetActiveRecursively(active);
		// HomePressed is called only when the panel opens; closing skips it.
		if(active) {
			HelpNavagationDisplay hnd = (HelpNavagationDisplay)HelpWindowPanel.GetComponent("HelpNavagationDisplay");
			hnd.HomePressed();
		}

	}

	}
