/*
 * Shows a level-up popup naming the spell, passive rank or gear that unlocks at the player's
 * current level and at the next one. Start reads the level from the GameSettings object and hides
 * all three rows. It then asks the four Available methods for a name. Each method returns the
 * first match in a fixed check order, or an empty string. The first non-empty result decides which
 * rows SetLine fills, and only row 0 gets a sprite and an Excellency or Mastery badge. The
 * Excellency and Mastery flags are shared state: the spell lookups set them and SetLine and
 * GetSprite read them, so they must be set before row 0 is drawn.
 */
using UnityEngine;
using System;

/// <summary>
/// Inspector-editable pair mapping a displayed item name to the sprite GetSprite returns for it;
/// Name must equal the exact string the lookup methods return.
/// </summary>
[Serializable]
public class SpriteNamesNSP
{
	public string Name;
	public string Sprite;
}

public class NewShitPopup : MonoBehaviour
{
    /// <summary>
    /// Parallel arrays indexed by row: 0 is the item unlocked now, 1 is the next-level item when
    /// nothing unlocks now, 2 is the next-level item shown under row 0. Lines and
    /// LineItemContainers need all three entries because HideAll loops over them; ItemImgs and the
    /// extra image arrays are only read at index 0.
    /// </summary>
    public UILabel[] Lines = new UILabel[3];
	public UIPanel[] LineItemContainers = new UIPanel[3];
	public UISprite[] ItemImgs = new UISprite[3];
	public UILabel[] ItemLbls = new UILabel[3];
	public UIPanel[] extraImagesE = new UIPanel[3];
	public UIPanel[] extraImagesM = new UIPanel[3];
	/// <summary>
	/// Lookup tables for GetSprite, searched linearly by Name; their real length comes from the
	/// inspector, and every entry is read without a null check.
	/// </summary>
	public SpriteNamesNSP[] spells = new SpriteNamesNSP[16];
	public SpriteNamesNSP[] gear = new SpriteNamesNSP[11];
	
	/// <summary>
	/// Row indices cast to int for the arrays above; Next1stItem is used only when nothing unlocks
	/// at the current level, so rows 1 and 2 are never filled together.
	/// </summary>
	enum container
	{
	    New1stItem,
		Next1stItem,
		Next2ndItem
	}
	
	/// <summary>
	/// Cast to int to index lineStrs, so the order here must match the order of the headings below.
	/// </summary>
	enum lineStr
	{
	    NewSpell,
		NewGear,
		NextSpell,
		NextGear
	}
	
    string[] lineStrs = new string[4] { "New Spell Available", "New Gear Available", "Spell Available Next Level", "Gear Available Next Level" };
	
	/// <summary>
	/// Set to true by the spell lookups when the match is a passive rank, indices 1–5 setting
	/// Excellency and 6–15 Mastery; only Start sets them back to false.
	/// </summary>
	bool Excellency = false;    // used to determine extra image
	bool Mastery = false;       // used to determine extra image
    
    int level;
	
	// Use this for initialization
	void Start ()
	{
	    // Level is read once here; every Available method compares against this value or value +
	    // 1, so a later level change is not reflected.
	    level = GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>().userSettings.level;
		
		// first we want to hide everything
		HideAll();
		
		// When tutorial progression is not -1 the popup deactivates itself at once; the row
		// filling below still runs on the hidden objects.
		if(GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>().tutorialProgression != -1)
			OKClicked();

        // Both current lookups run before any branch, and spellNow may set a flag that SetLine
        // then reads for row 0. A spell takes priority over gear when both unlock at this level.
        string spellNow = SpellAvailableNow();
		string gearNow = GearAvailableNow();
		
		if(spellNow!=string.Empty)   // if a spell is available at this very moment
		{
		    // show current available spell
			SetLine((int)container.New1stItem, lineStrs[(int)lineStr.NewSpell], "Spell", spellNow);
			// Cleared after row 0 is drawn; the next-level row ignores the flags anyway because
			// SetLine only draws badges for row 0.
			Excellency=Mastery=false;
			
			// show something else about one level ahead
			// either spell or gear
		    string spellNext = SpellAvailableNext();
		    string gearNext = GearAvailableNext();
			// Only one next-level item is shown in row 2, and a spell or passive wins over gear.
			if(spellNext!=string.Empty)  // if a spell is available one level ahead
			    SetLine((int)container.Next2ndItem, lineStrs[(int)lineStr.NextSpell], "Spell", spellNext);
			else if(gearNext!=string.Empty) // else if gear is available
			    SetLine((int)container.Next2ndItem, lineStrs[(int)lineStr.NextGear], "Gear", gearNext);
		}
		else if(gearNow!=string.Empty)   // if  a gear is available at this very moment
		{
		    // show current gear
			SetLine((int)container.New1stItem, lineStrs[(int)lineStr.NewGear], "Gear", gearNow);
			
			// show something else about one level ahead
			// either spell or gear
		    string spellNext = SpellAvailableNext();
		    string gearNext = GearAvailableNext();
			if(spellNext!=string.Empty)  // if a spell is available one level ahead
			    SetLine((int)container.Next2ndItem, lineStrs[(int)lineStr.NextSpell], "Spell", spellNext);
			else if(gearNext!=string.Empty) // else if gear is available
			    SetLine((int)container.Next2ndItem, lineStrs[(int)lineStr.NextGear], "Gear", gearNext);
		}
		else  // if nothing spell or gear is available at this very moment
		{
		    // Nothing unlocks now, so the next-level item takes row 1 instead of row 2; if neither
		    // lookup finds anything the popup closes.
		    Excellency=Mastery=false;
		    string spellNext = SpellAvailableNext();
		    string gearNext = GearAvailableNext();
			if(spellNext!=string.Empty)  // if a spell is available one level ahead
			    SetLine((int)container.Next1stItem, lineStrs[(int)lineStr.NextSpell], "Spell", spellNext);
			else if(gearNext!=string.Empty) // else if gear is available
			    SetLine((int)container.Next1stItem, lineStrs[(int)lineStr.NextGear], "Gear", gearNext);
			else // there's nothing at all
				OKClicked();
		}
	}
	
	/// <summary>
	/// Deactivates this GameObject and all its children, which closes the popup.
	/// </summary>
	public void OKClicked()
	{
	    gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Hides the container and heading of every row; the badge images are left alone here, and
	/// SetLine hides them for row 0.
	/// </summary>
	void HideAll()
	{
	    for(int i=0;i<3;i++)
		{
		    LineItemContainers[i].gameObject.SetActiveRecursively(false);	
			Lines[i].gameObject.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Shows row line with heading lineStr and label item. Row 0 also gets the sprite GetSprite
	/// finds for itemType, scaled to 39 by 39, and at most one badge, with Excellency winning over
	/// Mastery. Rows 1 and 2 show text only.
	/// </summary>
	void SetLine(int line, string lineStr, string itemType, string item)
	{
	    LineItemContainers[line].gameObject.SetActiveRecursively(true);
		Lines[line].gameObject.active=true;
		Lines[line].text = lineStr;
		ItemLbls[line].text = item;
		if(line==(int)container.New1stItem)
		{
		    ItemImgs[line].spriteName = GetSprite(itemType, item);
			float resize = 39f;
			ItemImgs[line].transform.localScale = new Vector3(resize,resize,1f);
		    
			// hide extra images (Excellency and Mastery icons)
		    HideExtraImages(line);
			
			// showing extra images
			if(Excellency)
			    ShowExtraImages(line, "Excellency");
			else if(Mastery)
			    ShowExtraImages(line, "Mastery");			
		}
	}
	void HideExtraImages(int line)
	{
	    extraImagesE[line].gameObject.SetActiveRecursively(false);
        extraImagesM[line].gameObject.SetActiveRecursively(false);		
	}
	void ShowExtraImages(int line, string type)
	{
	    if(type == "Excellency")
		    extraImagesE[line].gameObject.SetActiveRecursively(true);
		else
		    extraImagesM[line].gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Returns the Sprite of the first entry whose Name equals name, searching spells when type is
	/// "Spell" and gear otherwise. An unmatched spell falls back to a water badge sprite picked by
	/// the flags; anything else unmatched yields an empty string.
	/// </summary>
	string GetSprite(string type, string name)
	{
	    if(type == "Spell")
		{
		    for(int i=0;i<spells.Length;i++)
			    if(spells[i].Name == name)
				    return spells[i].Sprite;
			if(Excellency)
			    return "water-excellency";
			else if(Mastery)
			    return "water-mastery";
		}
		else
		{
			for(int i=0;i<gear.Length;i++)
			    if(gear[i].Name == name)
				    return gear[i].Sprite;	
		}
		return string.Empty;
	}
	
	// returns something iff gear is available at this very moment
	string GearAvailableNow()
	{
		// The first gear in this fixed order whose unlock level equals the player level wins, so
		// if two gears unlock at one level only the earlier one is reported.
		if(MasterConstList.MasterGearList.Gears.Bone_Longsword.Avail == level)
		    return "Bone Longsword";
		if(MasterConstList.MasterGearList.Gears.Silver_Longsword.Avail == level)
		    return "Silver Longsword";
		if(MasterConstList.MasterGearList.Gears.Web.Avail == level)
		    return "Web";
		if(MasterConstList.MasterGearList.Gears.Fishing_Net.Avail == level)
		    return "Fishing Net";
		if(MasterConstList.MasterGearList.Gears.Grease.Avail == level)
		    return "Grease";
		if(MasterConstList.MasterGearList.Gears.Grenado.Avail == level)
		    return "Grenado";
		if(MasterConstList.MasterGearList.Gears.Frost_Wand.Avail == level)
		    return "Frost Wand";
		if(MasterConstList.MasterGearList.Gears.Attack_Dummy.Avail == level)
		    return "Attack Dummy";
		if(MasterConstList.MasterGearList.Gears.Blockade.Avail == level)
		    return "Blockade";
		if(MasterConstList.MasterGearList.Gears.Amplifier.Avail == level)
		    return "Amplifier";
		return string.Empty;
	}
	
	// returns something iff gear is available 1 level ahead
	string GearAvailableNext()
	{
		// Same order and first-match rule as GearAvailableNow, compared against the next level.
		if(MasterConstList.MasterGearList.Gears.Bone_Longsword.Avail == level+1)
		    return "Bone Longsword";
		if(MasterConstList.MasterGearList.Gears.Silver_Longsword.Avail == level+1)
		    return "Silver Longsword";
		if(MasterConstList.MasterGearList.Gears.Web.Avail == level+1)
		    return "Web";
		if(MasterConstList.MasterGearList.Gears.Fishing_Net.Avail == level+1)
		    return "Fishing Net";
		if(MasterConstList.MasterGearList.Gears.Grease.Avail == level+1)
		    return "Grease";
		if(MasterConstList.MasterGearList.Gears.Grenado.Avail == level+1)
		    return "Grenado";
		if(MasterConstList.MasterGearList.Gears.Frost_Wand.Avail == level+1)
		    return "Frost Wand";
		if(MasterConstList.MasterGearList.Gears.Attack_Dummy.Avail == level+1)
		    return "Attack Dummy";
		if(MasterConstList.MasterGearList.Gears.Blockade.Avail == level+1)
		    return "Blockade";
		if(MasterConstList.MasterGearList.Gears.Amplifier.Avail == level+1)
		    return "Amplifier";
		return string.Empty;
	}
	
	// returns something iff spell is available at this very moment
	string SpellAvailableNow()
	{
	    // Passive ranks come before named spells. PassiveAvailable indices 1–5 are Excellency
	    // ranks 1–5 and 6–15 are Mastery ranks 1–10. For example, a match at i = 7 returns
	    // "Mastery:\nMastery 2" and sets Mastery, the \n putting the rank on its own label line.
	    for(int i=1;i<16;i++)
		{
		    if(MasterConstList.MasterSpellsList.Spells.PassiveAvailable(i) == level)
			{
			    if(i<=5)
			    {
				    Excellency = true;
				    return "Mastery:\nExcellency " + i.ToString();
				}
				Mastery = true;
				return "Mastery:\nMastery " + (i-5).ToString();
		    }
		}
		if(MasterConstList.MasterSpellsList.Spells.Ignite.Avail == level)
		    return "Ignite";
		if(MasterConstList.MasterSpellsList.Spells.Crack.Avail == level)
		    return "Crack";
		if(MasterConstList.MasterSpellsList.Spells.Burst.Avail == level)
		    return "Burst";
		// The Blast entry is reported as Gale, so Gale is the name GetSprite has to find in the
		// spells table.
		if(MasterConstList.MasterSpellsList.Spells.Blast.Avail == level)
		    return "Gale";
		if(MasterConstList.MasterSpellsList.Spells.Healing_Well.Avail == level)
		    return "Healing Well";
		
		if(MasterConstList.MasterSpellsList.Spells.Whirlwind.Avail == level)
		    return "Whirlwind";
		if(MasterConstList.MasterSpellsList.Spells.Inferno.Avail == level)
		    return "Inferno";
		if(MasterConstList.MasterSpellsList.Spells.Geyser.Avail == level)
		    return "Geyser";
		if(MasterConstList.MasterSpellsList.Spells.Bury.Avail == level)
		    return "Bury";
		if(MasterConstList.MasterSpellsList.Spells.Sandblast.Avail == level)
		    return "Sandblast";
		
		if(MasterConstList.MasterSpellsList.Spells.Burn.Avail == level)
		    return "Burn";
		if(MasterConstList.MasterSpellsList.Spells.Hurricane.Avail == level)
		    return "Hurricane";
		if(MasterConstList.MasterSpellsList.Spells.Firestorm.Avail == level)
		    return "Firestorm";
		if(MasterConstList.MasterSpellsList.Spells.Tsunami.Avail == level)
		    return "Tsunami";
		if(MasterConstList.MasterSpellsList.Spells.Earthquake.Avail == level)
		    return "Earthquake";
		return string.Empty;
	}
	
	// returns something iff spell is available 1 level ahead
	string SpellAvailableNext()
	{
	    // first we need to test passive skills...
	    for(int i=1;i<16;i++)
		{
		    // Mirrors SpellAvailableNow against level + 1, including the flag side effect; Start
		    // calls this only after row 0 is drawn, so it cannot change row 0's badge.
		    if(MasterConstList.MasterSpellsList.Spells.PassiveAvailable(i) == level+1)
			{
			    if(i<=5)
				{
				    Excellency = true;
				    return "Mastery:\nExcellency " + i.ToString();
				}
				Mastery = true;
				return "Mastery:\nMastery " + (i-5).ToString();
		    }
		}
		if(MasterConstList.MasterSpellsList.Spells.Ignite.Avail == level+1)
		    return "Ignite";
		if(MasterConstList.MasterSpellsList.Spells.Crack.Avail == level+1)
		    return "Crack";
		if(MasterConstList.MasterSpellsList.Spells.Burst.Avail == level+1)
		    return "Burst";
		if(MasterConstList.MasterSpellsList.Spells.Blast.Avail == level+1)
		    return "Gale";
		if(MasterConstList.MasterSpellsList.Spells.Healing_Well.Avail == level+1)
		    return "Healing Well";
		
		if(MasterConstList.MasterSpellsList.Spells.Whirlwind.Avail == level+1)
		    return "Whirlwind";
		if(MasterConstList.MasterSpellsList.Spells.Inferno.Avail == level+1)
		    return "Inferno";
		if(MasterConstList.MasterSpellsList.Spells.Geyser.Avail == level+1)
		    return "Geyser";
		if(MasterConstList.MasterSpellsList.Spells.Bury.Avail == level+1)
		    return "Bury";
		if(MasterConstList.MasterSpellsList.Spells.Sandblast.Avail == level+1)
		    return "Sandblast";
		
		if(MasterConstList.MasterSpellsList.Spells.Burn.Avail == level+1)
		    return "Burn";
		if(MasterConstList.MasterSpellsList.Spells.Hurricane.Avail == level+1)
		    return "Hurricane";
		if(MasterConstList.MasterSpellsList.Spells.Firestorm.Avail == level+1)
		    return "Firestorm";
		if(MasterConstList.MasterSpellsList.Spells.Tsunami.Avail == level+1)
		    return "Tsunami";
		if(MasterConstList.MasterSpellsList.Spells.Earthquake.Avail == level+1)
		    return "Earthquake";
		return string.Empty;
	}
}
