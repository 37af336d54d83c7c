/*
 * Drives one battlefield toolbar slot that holds either a spell or a gear item. Awake finds the
 * child sprites and routes the button's click to CastSpell. When a slot is filled, SetSpell stores
 * the name and sprite and, for gear, maps the name to a stock index and a cooldown length. Each
 * frame Update redraws the cooldown overlay from the spell's match count or the toolbar's cooldown
 * start times, hides a gear slot whose stock runs out, and casts when the bound key is released.
 */
using UnityEngine;

public class battlefieldToolbarButton : MonoBehaviour 
{
	/// <summary>
	/// Seconds; copied into gearCooldownTime when the gear is set in the slot and when it is used.
	/// </summary>
	private const float AmpCooldownTime = 19;
	private const float GrenadoCooldownTime = 1;
	
	//Spell Sprite Reference
	public UISprite spell;
	public UIFilledSprite cooldown;
	
	//Toolbar button number
	public int buttonNumber;
	
	public UILabel buttonString;
	
	/// <summary>
	/// Divisor for the cooldown fill; SetSpell sets it for an Amplifier or Grenado slot.
	/// </summary>
	private float gearCooldownTime;
	
	//Battlefield Toolbar Referece
	public BattleFieldToolbar mainScript;
	
	public ToolbarScript toolbar;
	
	//Spell checker
	public bool isActive;
	
	//Spell/Gear click checker
	public bool isSpell;
	
	//Spell name;
	public string _name;
	
	//Gear 0-shortsword, 1-Bone LS, 2-Silver LS, 3-Attack Dummy
	//4-Blockade, 5-FishingNet, 6-Web, 7-Grease, 8-FrostWand, 9-Grenado
	//10-Amplifier  
	public int gearID;
	
	/// <summary>
	/// Read from the user's key bindings at buttonNumber by UpdateButtonString.
	/// </summary>
	private KeyCode binding;
	//Spell tooltip text
	private string gustTT = MasterConstList.MasterSpellsList.Spells.Gust.ToolbarTooltipDisplay;
	private string igniteTT = MasterConstList.MasterSpellsList.Spells.Ignite.ToolbarTooltipDisplay;
	private string crackTT = MasterConstList.MasterSpellsList.Spells.Crack.ToolbarTooltipDisplay;
	private string burstTT = MasterConstList.MasterSpellsList.Spells.Burst.ToolbarTooltipDisplay;
	private string blastTT = MasterConstList.MasterSpellsList.Spells.Blast.ToolbarTooltipDisplay;
	private string burnTT = MasterConstList.MasterSpellsList.Spells.Burn.ToolbarTooltipDisplay;
	private string sandblastTT = MasterConstList.MasterSpellsList.Spells.Sandblast.ToolbarTooltipDisplay;
	private string healingWellTT = MasterConstList.MasterSpellsList.Spells.Healing_Well.ToolbarTooltipDisplay;
	private string whirlwindTT = MasterConstList.MasterSpellsList.Spells.Whirlwind.ToolbarTooltipDisplay;
	private string infernoTT = MasterConstList.MasterSpellsList.Spells.Inferno.ToolbarTooltipDisplay;
	private string buryTT = MasterConstList.MasterSpellsList.Spells.Bury.ToolbarTooltipDisplay;
	private string geyserTT = MasterConstList.MasterSpellsList.Spells.Geyser.ToolbarTooltipDisplay;
	private string hurricaneTT = MasterConstList.MasterSpellsList.Spells.Hurricane.ToolbarTooltipDisplay;
	private string firestormTT = MasterConstList.MasterSpellsList.Spells.Firestorm.ToolbarTooltipDisplay;
	private string earthquakeTT = MasterConstList.MasterSpellsList.Spells.Earthquake.ToolbarTooltipDisplay;
	private string tsunamiTT = MasterConstList.MasterSpellsList.Spells.Tsunami.ToolbarTooltipDisplay;
		
	//Amplifier Label
	private UILabel counter;
	
	
	void Awake()
	{
		//Set Reference Object
		mainScript = Camera.mainCamera.gameObject.GetComponent<BattleFieldToolbar>();
		// FindChild searches only direct children, so these sprites must be immediate children
		// with exactly these names.
		spell = FindChild("Sprite").GetComponent<UISprite>();
		cooldown = FindChild("FilledSprite").GetComponent<UIFilledSprite>();
		toolbar = GameObject.FindWithTag("Toolbar").GetComponent<ToolbarScript>();
		// Clicking the button sends CastSpell to this same object, the same path a key press takes
		// through Update.
		gameObject.GetComponent<UIButtonMessage>().target = gameObject;
		gameObject.GetComponent<UIButtonMessage>().functionName = "CastSpell";
		gameObject.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnClick;
		
	}
	void Start()
	{
		UpdateButtonString();
		
	}
	/// <summary>
	/// Maps a spell's display name to its cached tooltip text; unknown names, gear included, give
	/// an empty string.
	/// </summary>
	public string getToolTipText( string spellName)
	{
		switch (spellName)
		{				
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
	
		
	void Update()
	{
		//Enable Spell
		if(isActive && isSpell)
		{
			MasterConstList.MasterSpellsList.Spells spells = new MasterConstList.MasterSpellsList.Spells();
			this.cooldown.gameObject.SetActiveRecursively(true);
		   // The fill drains as matches build up: with 10 matches needed and 4 made, it is 1 -
		   // 4/10 = 0.6. The float casts avoid integer division, which would give 0 and a full
		   // overlay until the spell is ready.
		   this.cooldown.fillAmount = 1 - (float)mainScript.gameSettings.userSettings.activeSpellMatches[buttonNumber] / (float)spells.FindSpellByName(toolbar.getToolbarButton(buttonNumber)).Matches;

		}
		//Enable Gear
		if(isActive && !isSpell)
		{
				// An emptied gear slot is switched off; counter is only assigned in SetSpell, so
				// this branch needs SetSpell to have filled the slot.
				if(mainScript.gameSettings.userSettings.stockpiledGear[gearID] < 1)
				{
					spell.gameObject.SetActiveRecursively(false);
					this.isActive = false;

					this.cooldown.gameObject.SetActiveRecursively(false);
					this.counter.gameObject.SetActiveRecursively(false);
				}
				else
				{
					counter.text = mainScript.gameSettings.userSettings.stockpiledGear[gearID].ToString();
					
					if (_name == "Amplifier")
			    	{
						if(toolbar.ampCoolingDown)
						{
							
							this.cooldown.gameObject.SetActiveRecursively(true);
							// The fill runs from 1 to 0 over the cooldown: 9.5 seconds into a
							// 19-second Amplifier cooldown it is 0.5.
							this.cooldown.fillAmount = 1 -(Mathf.Abs(Time.time - toolbar.ampCDStarted)/gearCooldownTime);
						}
						else
							this.cooldown.gameObject.SetActiveRecursively(false);
					
					
			    	}
					else if (_name == "Grenado")
					{
						if(toolbar.grenadoCoolingDown)
						{

							this.cooldown.gameObject.SetActiveRecursively(true);
						   this.cooldown.fillAmount = 1 -(Mathf.Abs(Time.time - toolbar.grenadoCDStarted)/gearCooldownTime);
						}
						else
							this.cooldown.gameObject.SetActiveRecursively(false);


					}
				}
			
		}
		
		// Cast spell by keypress 
		if(isActive && Input.GetKeyUp(binding))
		{
			// Clears input for the rest of the frame so other scripts do not also act on this key.
			Input.ResetInputAxes();
			
			this.CastSpell();
		}
		
	}
	//This is called by the ToobarScript when a spell is set
	public void SetSpell( string SpellName, string spriteName)
	{
		_name = SpellName;
		spell.gameObject.SetActiveRecursively(true);
		this.isActive = true;
		
		spell.spriteName = spriteName;
		
		UpdateButtonString();
		
		if(!this.isSpell)
		{
			counter = FindChild("Labelcount").GetComponent<UILabel>();
			
			counter.gameObject.SetActiveRecursively(true);
			
			// gearID indexes stockpiledGear; only Grenado and Amplifier set a cooldown length, and
			// an unknown name keeps the previous gearID.
			switch(SpellName)
			{
				
			case "Shortsword":
				gearID = 0;
				break;

			case "Bone Longsword":
				gearID = 1;
				break;

			case "Silver Longsword":
				gearID = 2;
				break;
			
			case "Attack Dummy":
				gearID = 3;
				break;
			
			case "Blockade":
				gearID = 4;
				break;
			
			case "Fishing Net":
				gearID = 5;
				break;
			
			case "Web":
				gearID = 6;
				break;
			
			case "Grease":
				gearID = 7;
				break;
				
			case "Frost Wand":
				gearID = 8;

				break;
			
			case "Grenado":
				gearID = 9;
				gearCooldownTime = GrenadoCooldownTime;
				break;
				
			case "Amplifier":
				gearID = 10;
				gearCooldownTime = AmpCooldownTime;
				break;
			default:
				break;	
			}
			
		}
	}
	
	/// <summary>
	/// Returns the first direct child with that exact name, or null when there is none.
	/// </summary>
	GameObject FindChild(string pName)
	{
	    Transform _transform = GetComponent<Transform>();
	    foreach(Transform trans in _transform)
	     if(trans.gameObject.name== pName)	return trans.gameObject;
	    return null;
	}
	//Updates the key bound to the Button and its string
	public void UpdateButtonString()
	{
		binding = mainScript.gameSettings.userSettings.primeKeyBindings[buttonNumber];
		// The label and the binding come from the same buttonNumber index, so they stay in step.
		buttonString.text = mainScript.gameSettings.userSettings.GetKeyCodeString(buttonNumber);
				
	}
	
	public void CastSpell()
	{
		// A gear that is still cooling down ignores both clicks and key presses.
		if(_name == "Amplifier" && toolbar.ampCoolingDown) return;
		if(_name == "Grenado" && toolbar.grenadoCoolingDown) return;
		
		// The toolbar is given the slot number plus one, so slot 0 is reported as button 1.
		toolbar.ToolbarButton(buttonNumber + 1);
		
		// Refreshes the divisor Update uses for this gear's cooldown fill.
		if(_name == "Amplifier")
			gearCooldownTime = AmpCooldownTime;
		else if(_name == "Grenado")
			gearCooldownTime = GrenadoCooldownTime;
	}

	void OnTooltip (bool show)
	{
		if (show && this.isActive)
		{
			string toolTipText = string.Empty; 
			if(isSpell)
			{
				MasterConstList.MasterSpellsList.Spells spells = new MasterConstList.MasterSpellsList.Spells();
				// Matches still needed: with 10 required and 7 made, the tooltip adds a line
				// reading 3 Matches to Empower; at 0 or less it reads Ready to Cast!. The
				// bracketed hex codes are NGUI colour tags.
				int diff = spells.FindSpellByName(toolbar.getToolbarButton(buttonNumber)).Matches - mainScript.gameSettings.userSettings.activeSpellMatches[buttonNumber];
				if(diff > 0)
					toolTipText = spells.FindSpellByName(_name).ToolbarTooltipDisplay + "\n[FF0000]" + diff + " Matches to Empower";
				else
				   toolTipText = spells.FindSpellByName(_name).ToolbarTooltipDisplay + "\n[00FFFF]Ready to Cast!";

			}
			else
			{
				// Gear slots show the gear list's tooltip text with no progress line.
				MasterConstList.MasterGearList.Gears gears = new MasterConstList.MasterGearList.Gears();
				toolTipText = gears.FindGearByName(_name).ToolbarTooltipDisplay;
			}
			UITooltip.ShowText(toolTipText);
			
		}
		else
		{
			// Passing null hides the tooltip when it closes or the slot is empty.
			UITooltip.ShowText(null);
		}
	}
}
