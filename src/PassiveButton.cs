/*
 * Drives one passive-skill button in the spellbook, identified by its GameObject name such as
 * "Fire Excellency" or "Water Mastery". Start finds the GameSettings object by tag, then builds
 * tooltip text for all eight passives, writes the rank label and computes level availability.
 * Unlock levels come from one shared table, PassiveAvailable, where indices 1–5 belong to
 * Excellency ranks and 6–15 to Mastery ranks, so Mastery lookups add 5 to the rank. buy checks
 * that table and asks GameSettings to spend. It shows a popup on refusal and otherwise refreshes
 * this button and the whole spellbook.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class PassiveButton : MonoBehaviour {
    /// <summary>
    /// Found in Start by the GameSettings tag; every other method dereferences it, so they all
    /// depend on Start having found that object.
    /// </summary>
    private GameSettings gameSettings;
	public UILabel count;
	
	/// <summary>
	/// Cached tooltip strings for all eight passives, rebuilt by UpdateTooltipDisplay each time a
	/// tooltip is shown. Each button builds all eight but shows only the one matching its own name.
	/// </summary>
	private string fireExcellencyTT;
	private string fireMasteryTT;
	
	private string earthExcellencyTT;
	private string earthMasteryTT;
	
	private string airExcellencyTT;
	private string airMasteryTT;
	
	private string waterExcellencyTT;
	private string waterMasteryTT;
	
	private static Dictionary<string, int> dl;
	
	/// <summary>
	/// Used only for FindSpellByName lookups of cost and tooltip text; unlock levels go through the
	/// static PassiveAvailable instead.
	/// </summary>
	MasterConstList.MasterSpellsList.Spells spellInfo = new MasterConstList.MasterSpellsList.Spells();
	
	private bool Available = false;     // availability by level
	public int passivenumber;
	
    // Use this for initialization
    void Start() {
        GameObject settingsObject;
        // The assignment inside the condition tests the found object through UnityEngine.Object's
        // bool conversion; with no tagged object, gameSettings stays null.
        if (settingsObject = GameObject.FindWithTag("GameSettings"))
        {
            gameSettings = (GameSettings)settingsObject.GetComponent("GameSettings");
        }
		
		// These refreshes read gameSettings, so they must run after the lookup above.
		UpdateTooltipDisplay();
		UpdateLabel();
		CheckAvailability();
    }
	
	/// <summary>
	/// Rebuilds every tooltip text so it reflects current rank, XP and level, then shows the one
	/// whose passive name equals this GameObject's name. Names outside the eight cases show
	/// nothing, and a hide request passes null.
	/// </summary>
	void OnTooltip(bool show)
	{
				UpdateTooltipDisplay();
				if (show)
				{
					switch (name)
					{
						case "Air Excellency" : 
							UITooltip.ShowText(airExcellencyTT);
							break;
						case "Earth Excellency" :
							UITooltip.ShowText(earthExcellencyTT);
							break;
						case "Fire Excellency" :
							UITooltip.ShowText(fireExcellencyTT);
							break;
						case "Water Excellency" :
							UITooltip.ShowText(waterExcellencyTT);
							break;
						case "Air Mastery" :
							UITooltip.ShowText(airMasteryTT);
							break;
						case "Earth Mastery" :
							UITooltip.ShowText(earthMasteryTT);
							break;
						case "Fire Mastery" :
							UITooltip.ShowText(fireMasteryTT);
							break;
						case "Water Mastery" :
							UITooltip.ShowText(waterMasteryTT);
							break;
						default :
							break;
					}
				}
				else
					UITooltip.ShowText(null);
	}
	
	/// <summary>
	/// The maxed checks compare the label text, so UpdateLabel must have run first; a maxed skill
	/// skips both popups and falls through to the refresh at the end.
	/// </summary>
	public void buy()
	{	
		CheckAvailability();
		if(!Available && count.text!="5/5" && count.text!="10/10")
		{
		    // The number shown in the Locked popup is the unlock level of the next rank, not a
		    // price: index rank + 1 for Excellency, rank + 6 for Mastery. For example, Earth
		    // Mastery at rank 3 shows PassiveAvailable(9).
		    int rank = gameSettings.HavePassiveSkill(name);
		    int cost = MasterConstList.MasterSpellsList.Spells.PassiveAvailable(rank+1);
			// This pattern has no anchor and matches Mastery anywhere in the name, while
			// UpdateLabel requires it at the end.
			if(Regex.Match( name, @"" + "Mastery" + "" ).Success)   // if mastery
			    cost = MasterConstList.MasterSpellsList.Spells.PassiveAvailable(rank+6);
			GameObject.Find("Spellbook").GetComponent<NGUISpellBookScript>().PopupDisplay("Spell", "Locked", cost.ToString());
		    return;
		}
		
	    // Spending and the rank increase happen inside GameSettings; a false result while not
	    // maxed is reported as too expensive.
	    bool bought = gameSettings.BuyPassiveSkill(name);
		if(!bought && count.text!="5/5" && count.text!="10/10") // cannot afford spell (and remaining sp is not 0)
		{   
		    GameObject.Find("Spellbook").GetComponent<NGUISpellBookScript>().PopupDisplay("Spell", "Expensive", string.Empty);
		    return;
		}      
		
		// Refreshed after a purchase so Available and the label match the new rank; SetAll then
		// redraws the rest of the spellbook.
		CheckAvailability();
		UpdateLabel();
	    ((NGUISpellBookScript)GameObject.Find("Spellbook").GetComponent("NGUISpellBookScript")).SetAll();
	}
	
	/// <summary>
	/// For each passive the next rank is rank + 1, and enough turns false when that rank's
	/// PassiveCost exceeds currentXP. Once the unlock level is reached the tooltip is the normal or
	/// can't-afford text, and below it the unavailable text.
	/// </summary>
	void UpdateTooltipDisplay()
	{
	    int lvl = gameSettings.userSettings.level;
		string skillName;
		int rank;
		bool enough = true;
		int xp = gameSettings.userSettings.currentXP;
		
		// fire excellency
		enough = true;
		skillName = "Fire Excellency";
		rank = gameSettings.HavePassiveSkill(skillName);
		if(spellInfo.FindSpellByName(skillName).PassiveCost(rank+1) > xp) enough = false;
		
		if(MasterConstList.MasterSpellsList.Spells.PassiveAvailable(rank+1)<=lvl)
		{
		    if(enough)
		        fireExcellencyTT = spellInfo.FindSpellByName(skillName).PassiveTooltipDisplay(rank+1);  // display only if available
			else
			    fireExcellencyTT = spellInfo.FindSpellByName(skillName).PassiveTooltipCantAfford(rank+1);
		}
		else
		    fireExcellencyTT = spellInfo.FindSpellByName(skillName).UnAvailablePassiveTooltipDisplay(rank+1);
        
		// earth excellency
		enough = true;
		skillName = "Earth Excellency";
		rank = gameSettings.HavePassiveSkill(skillName);
		if(spellInfo.FindSpellByName(skillName).PassiveCost(rank+1) > xp) enough = false;
		
		if(MasterConstList.MasterSpellsList.Spells.PassiveAvailable(rank+1)<=lvl)
		{
		    if(enough)
		        earthExcellencyTT = spellInfo.FindSpellByName(skillName).PassiveTooltipDisplay(rank+1);  // display only if available
			else
			    earthExcellencyTT = spellInfo.FindSpellByName(skillName).PassiveTooltipCantAfford(rank+1);
		}
		else
		    earthExcellencyTT = spellInfo.FindSpellByName(skillName).UnAvailablePassiveTooltipDisplay(rank+1);
		
		// air excellency
		enough = true;
		skillName = "Air Excellency";
		rank = gameSettings.HavePassiveSkill(skillName);
		if(spellInfo.FindSpellByName(skillName).PassiveCost(rank+1) > xp) enough = false;
		
		if(MasterConstList.MasterSpellsList.Spells.PassiveAvailable(rank+1)<=lvl)
		{
		    if(enough)
		        airExcellencyTT = spellInfo.FindSpellByName(skillName).PassiveTooltipDisplay(rank+1);  // display only if available
			else
			    airExcellencyTT = spellInfo.FindSpellByName(skillName).PassiveTooltipCantAfford(rank+1);
		}
		else
		    airExcellencyTT = spellInfo.FindSpellByName(skillName).UnAvailablePassiveTooltipDisplay(rank+1);
		
		// water excellency
		enough = true;
		skillName = "Water Excellency";
		rank = gameSettings.HavePassiveSkill(skillName);
		if(spellInfo.FindSpellByName(skillName).PassiveCost(rank+1) > xp) enough = false;
		
		if(MasterConstList.MasterSpellsList.Spells.PassiveAvailable(rank+1)<=lvl)
		{
		    if(enough)
		        waterExcellencyTT = spellInfo.FindSpellByName(skillName).PassiveTooltipDisplay(rank+1);  // display only if available
			else
			    waterExcellencyTT = spellInfo.FindSpellByName(skillName).PassiveTooltipCantAfford(rank+1);
		}
		else
		    waterExcellencyTT = spellInfo.FindSpellByName(skillName).UnAvailablePassiveTooltipDisplay(rank+1);
			
		// fire mastery
		enough = true;
		skillName = "Fire Mastery";
		rank = gameSettings.HavePassiveSkill(skillName);
		if(spellInfo.FindSpellByName(skillName).PassiveCost(rank+1) > xp) enough = false;
		
		// Mastery unlock levels sit 5 entries further into the table, so Fire Mastery at rank 0
		// checks PassiveAvailable(6); cost and tooltip text still use the skill's own rank + 1.
		if(MasterConstList.MasterSpellsList.Spells.PassiveAvailable(rank+6)<=lvl)
		{
			 // test if fire excellency is 5/5 or not
		    if(gameSettings.HavePassiveSkill("Fire Excellency") != 5)
			{
			    fireMasteryTT = spellInfo.FindSpellByName(skillName).PassiveTooltipCantAfford(rank+1); // disable display by default
				fireMasteryTT += "\n[FF0000]Requires Fire Excellency 5";
			}
			else
			{
		        if(enough)  // display only if available
		            fireMasteryTT = spellInfo.FindSpellByName(skillName).PassiveTooltipDisplay(rank+1);
			    else
			        fireMasteryTT = spellInfo.FindSpellByName(skillName).PassiveTooltipCantAfford(rank+1);
			}
		}
		else
		{
		    // Below the unlock level the requirement line is still appended when Excellency is not
		    // at 5, so both notices can appear together.
		    fireMasteryTT = spellInfo.FindSpellByName(skillName).UnAvailablePassiveTooltipDisplay(rank+1);
		    if(gameSettings.HavePassiveSkill("Fire Excellency") != 5)
			{
				fireMasteryTT += "\n[FF0000]Requires Fire Excellency 5";
			}
		}
		
		// earth mastery
		enough = true;
		skillName = "Earth Mastery";
		rank = gameSettings.HavePassiveSkill(skillName);
		if(spellInfo.FindSpellByName(skillName).PassiveCost(rank+1) > xp) enough = false;
		
		// Same rules as Fire Mastery above, with Earth Excellency as the prerequisite.
		if(MasterConstList.MasterSpellsList.Spells.PassiveAvailable(rank+6)<=lvl)
		{
			 // test if earth excellency is 5/5 or not
		    if(gameSettings.HavePassiveSkill("Earth Excellency") != 5)
			{
			    earthMasteryTT = spellInfo.FindSpellByName(skillName).PassiveTooltipCantAfford(rank+1); // disable display by default
				earthMasteryTT += "\n[FF0000]Requires Earth Excellency 5";
			}
			else
			{
		        if(enough)  // display only if available
		            earthMasteryTT = spellInfo.FindSpellByName(skillName).PassiveTooltipDisplay(rank+1);
			    else
			        earthMasteryTT = spellInfo.FindSpellByName(skillName).PassiveTooltipCantAfford(rank+1);
			}
		}
		else
		{
		    earthMasteryTT = spellInfo.FindSpellByName(skillName).UnAvailablePassiveTooltipDisplay(rank+1);
		    if(gameSettings.HavePassiveSkill("Earth Excellency") != 5)
			{
				earthMasteryTT += "\n[FF0000]Requires Earth Excellency 5";
			}
		}
		
		// air mastery
		enough = true;
		skillName = "Air Mastery";
		rank = gameSettings.HavePassiveSkill(skillName);
		if(spellInfo.FindSpellByName(skillName).PassiveCost(rank+1) > xp) enough = false;
		
		if(MasterConstList.MasterSpellsList.Spells.PassiveAvailable(rank+6)<=lvl)
		{
			 // test if air excellency is 5/5 or not
		    if(gameSettings.HavePassiveSkill("Air Excellency") != 5)
			{
			    airMasteryTT = spellInfo.FindSpellByName(skillName).PassiveTooltipCantAfford(rank+1); // disable display by default
				airMasteryTT += "\n[FF0000]Requires Air Excellency 5";
			}
			else
			{
		        if(enough)  // display only if available
		            airMasteryTT = spellInfo.FindSpellByName(skillName).PassiveTooltipDisplay(rank+1);
			    else
			        airMasteryTT = spellInfo.FindSpellByName(skillName).PassiveTooltipCantAfford(rank+1);
			}
		}
		else
		{
		    airMasteryTT = spellInfo.FindSpellByName(skillName).UnAvailablePassiveTooltipDisplay(rank+1);
		    if(gameSettings.HavePassiveSkill("Air Excellency") != 5)
			{
				airMasteryTT += "\n[FF0000]Requires Air Excellency 5";
			}
		}
		
		// water mastery
		enough = true;
		skillName = "Water Mastery";
		rank = gameSettings.HavePassiveSkill(skillName);
		if(spellInfo.FindSpellByName(skillName).PassiveCost(rank+1) > xp) enough = false;
		
		if(MasterConstList.MasterSpellsList.Spells.PassiveAvailable(rank+6)<=lvl)
		{
			 // test if water excellency is 5/5 or not
		    if(gameSettings.HavePassiveSkill("Water Excellency") != 5)
			{
			    waterMasteryTT = spellInfo.FindSpellByName(skillName).PassiveTooltipCantAfford(rank+1); // disable display by default
				waterMasteryTT += "\n[FF0000]Requires Water Excellency 5";
			}
			else
			{
		        if(enough)  // display only if available
		            waterMasteryTT = spellInfo.FindSpellByName(skillName).PassiveTooltipDisplay(rank+1);
			    else
			        waterMasteryTT = spellInfo.FindSpellByName(skillName).PassiveTooltipCantAfford(rank+1);
			}
		}
		else
		{
		    waterMasteryTT = spellInfo.FindSpellByName(skillName).UnAvailablePassiveTooltipDisplay(rank+1);
		    if(gameSettings.HavePassiveSkill("Water Excellency") != 5)
			{
				waterMasteryTT += "\n[FF0000]Requires Water Excellency 5";
			}
		}
	}
	
	/// <summary>
	/// Writes the current rank over the maximum, such as "3/5" for an Excellency or "7/10" for a
	/// name ending in Mastery; buy relies on these exact strings to detect a maxed skill.
	/// </summary>
	void UpdateLabel()
	{
	    string str = "/5";
		if(Regex.Match( name, @"" + "Mastery" + "$" ).Success)
		    str = "/10";
		count.text = gameSettings.HavePassiveSkill(name) + str;	
	}
	
	/// <summary>
	/// Shifts Mastery ranks by 5 so the index lands in the Mastery part of the shared unlock table;
	/// for example, Air Mastery at rank 2 checks PassiveAvailable(8).
	/// </summary>
	void CheckAvailability()	// check availability
	{
	    int lvl = gameSettings.userSettings.level;
		int ranks = gameSettings.HavePassiveSkill(gameObject.name);
		
		if(Regex.Match( gameObject.name, @"" + "Mastery" + "" ).Success)
		    ranks += 5;
		
		Available = false;
	    // Available turns true once the player's level reaches the next rank's unlock level; buy
	    // shows the locked popup while it is false.
	    if(lvl>=MasterConstList.MasterSpellsList.Spells.PassiveAvailable(ranks+1))
		    Available = true;
	}
}
