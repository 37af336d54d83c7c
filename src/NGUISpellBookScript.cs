/*
 * Runs the between-levels screen where the player buys spells and gear and arranges them into six
 * spell slots and six gear slots. Start finds the shared GameSettings and ToolbarScript objects
 * and builds the name-to-sprite and name-to-prefab tables. It then sets up the spell buttons and
 * slots from the saved settings and either starts the tutorial or hides its panel. Purchases go
 * through GameSettings (BuySpell, buyGear). AutoPlace then drops the new item into the first free
 * slot, and SetAll brings every occupied slot back in line with GameSettings.SpellButtons and
 * GearButtons. Tutorial steps advance through GameSettings.IncreaseTutProgression, triggered
 * either by a purchase or by a click that Update watches for once clickToContinue is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Almost every method reads gameSettings, so Start must have found the GameSettings object before
/// anything else runs.
/// </summary>
public class NGUISpellBookScript : MonoBehaviour {
    /// <summary>
    /// Fill sprites for the sixteen spells, registered by display name in InitSpriteNames. A
    /// fillAmount of 0 marks a spell as owned and 1 marks it as not owned; the DropItem for each
    /// spell sits on the sprite's parent object.
    /// </summary>
    public UIFilledSprite Gust;
    public UIFilledSprite Crack;
    public UIFilledSprite Ignite;
    public UIFilledSprite Burst;
    public UIFilledSprite Blast;
    public UIFilledSprite Sandblast;
    public UIFilledSprite Burn;
    public UIFilledSprite HealingWell;
    public UIFilledSprite WhirlWind;
    public UIFilledSprite Bury;
    public UIFilledSprite Inferno;
    public UIFilledSprite Geyser;
    public UIFilledSprite Hurricane;
    public UIFilledSprite Earthquake;
    public UIFilledSprite Firestorm;
    public UIFilledSprite Tsunami;

    /// <summary>
    /// Spell slot N holds the button named by gameSettings.SpellButtons[N-1]. In the scene the
    /// slots are found as "SpellSlot1" to "SpellSlot6" by AutoPlace.
    /// </summary>
    public DragDropSurface spellslot1;
    public DragDropSurface spellslot2;
    public DragDropSurface spellslot3;
    public DragDropSurface spellslot4;
    public DragDropSurface spellslot5;
    public DragDropSurface spellslot6;

    /// <summary>
    /// Gear slot N mirrors gameSettings.GearButtons[N-1]. On the toolbar these occupy indices 6 to
    /// 11, so gear slot 1 is toolbar index 6.
    /// </summary>
    public DragDropSurfaceGear gearslot1;
    public DragDropSurfaceGear gearslot2;
    public DragDropSurfaceGear gearslot3;
    public DragDropSurfaceGear gearslot4;
    public DragDropSurfaceGear gearslot5;
    public DragDropSurfaceGear gearslot6;

    public GameObject airExcellencyButton;
    public GameObject fireExcellencyButton;
    public GameObject earthExcellencyButton;
    public GameObject waterExcellencyButton;
    /// <summary>
    /// For each Mastery button, SetAll looks at two direct children, "BoughtCover" and "Label". The
    /// cover is destroyed and the label shown once the matching Excellency reaches 5.
    /// </summary>
    public GameObject airMasteryButton;
    public GameObject fireMasteryButton;
    public GameObject earthMasteryButton;
    public GameObject waterMasteryButton;

    /// <summary>
    /// Tutorial moves this panel to a new local x/y for each step and resizes tutBackground to fit
    /// that step's text.
    /// </summary>
    public UIPanel tutPanel;
    public UISlicedSprite tutBackground;
    public UILabel tutLabel;
    public bool tutGust = false;
    /// <summary>
    /// Set by ClickToContinueTimer half a second after steps 14 and 18 are shown. Update only
    /// reacts to a mouse click while this is true, and clears it before advancing, so one click
    /// advances exactly one step.
    /// </summary>
    private bool clickToContinue = false;

    public UILabel popupDisplay;
    public UISlicedSprite popupBackground;
    /// <summary>
    /// Raised by PopupDisplay and lowered by PopupCompleted(false), so any popup request made
    /// during the full grow, hold and shrink cycle is ignored.
    /// </summary>
    private bool poppedUp = false;
    public UIPanel popPanel;

    /// <summary>
    /// Both labels are rewritten every frame in Update from the current gold and XP.
    /// </summary>
    public UILabel gold;
    public UILabel xp;

    private GameSettings gameSettings;
    private ToolbarScript toolbar;

    /// <summary>
    /// Maps a spell or gear display name to the Resources path of its toolbar button prefab. The
    /// passive skills have no entry, so looking one up here throws KeyNotFoundException.
    /// </summary>
    public Dictionary<string, string> tbLocations;
    /// <summary>
    /// Keys must match the names returned by userSettings.GetSpellName(0..15), because
    /// initiateToolbar indexes this dictionary with them.
    /// </summary>
    public Dictionary<string, UIFilledSprite> sprites;

    /// <summary>
    /// Name of the spell BuySpell will buy. It is used as the key into sprites and, through
    /// getIndex, as the spell index handed to BuySkill.
    /// </summary>
    public string currentlybuying;
    public GameObject buybox;

    /// <summary>
    /// Created fresh in Start and filled by initiateToolbar with the sixteen spell button objects,
    /// in GetSpellName index order.
    /// </summary>
    public List<GameObject> buttons;

    public UIPanel optionsPanel;

    public UILabel FinishedButtonLabel;

    /// <summary>
    /// These tooltip strings are read once, when the component is created. getToolTipText returns
    /// these stored values, while getOwnedToolTipText reads the constants each time it is called.
    /// </summary>
    string gustTT = MasterConstList.MasterSpellsList.Spells.Gust.TooltipDisplay;
    string igniteTT = MasterConstList.MasterSpellsList.Spells.Ignite.TooltipDisplay;
    string crackTT = MasterConstList.MasterSpellsList.Spells.Crack.TooltipDisplay;
    string burstTT = MasterConstList.MasterSpellsList.Spells.Burst.TooltipDisplay;
    string blastTT = MasterConstList.MasterSpellsList.Spells.Blast.TooltipDisplay;
    string burnTT = MasterConstList.MasterSpellsList.Spells.Burn.TooltipDisplay;
    string sandblastTT = MasterConstList.MasterSpellsList.Spells.Sandblast.TooltipDisplay;
    string healingWellTT = MasterConstList.MasterSpellsList.Spells.Healing_Well.TooltipDisplay;
    string whirlwindTT = MasterConstList.MasterSpellsList.Spells.Whirlwind.TooltipDisplay;
    string infernoTT = MasterConstList.MasterSpellsList.Spells.Inferno.TooltipDisplay;
    string buryTT = MasterConstList.MasterSpellsList.Spells.Bury.TooltipDisplay;
    string geyserTT = MasterConstList.MasterSpellsList.Spells.Geyser.TooltipDisplay;
    string hurricaneTT = MasterConstList.MasterSpellsList.Spells.Hurricane.TooltipDisplay;
    string firestormTT = MasterConstList.MasterSpellsList.Spells.Firestorm.TooltipDisplay;
    string earthquakeTT = MasterConstList.MasterSpellsList.Spells.Earthquake.TooltipDisplay;
    string tsunamiTT = MasterConstList.MasterSpellsList.Spells.Tsunami.TooltipDisplay;
    /// <summary>
    /// Thirty-five names: indices 0 to 23 follow getIndex, and 24 to 34 are the gear names in the
    /// order of the stockpiledGear array.
    /// </summary>
    string[] allStrings = new string[35];

    /// <summary>
    /// The order of the calls matters: initiateToolbar reads both sprites and tbLocations, so
    /// InitSpriteNames and InitiateTBLocs must run first. SetAll runs last to align the slots with
    /// the saved buttons.
    /// </summary>
    void Start () {
        buttons = new List<GameObject>();

        GameObject settingsObject;
        // The assignment inside the if relies on Unity's implicit bool conversion of GameObject.
        // If no object is tagged, gameSettings stays null, and the dereference at the tutorial
        // check below throws.
        if (settingsObject = GameObject.FindWithTag ("GameSettings")) {
            gameSettings = (GameSettings)settingsObject.GetComponent ("GameSettings");
        }

        GameObject toolbarObject;
        if(toolbarObject = GameObject.FindWithTag ("Toolbar")){
            toolbar = (ToolbarScript)toolbarObject.GetComponent("ToolbarScript"); 
        }

        InitSpriteNames();
        InitiateTBLocs();
        initiateToolbar();
        // A tutorialProgression of -1 means no tutorial is running; OpenOptions and
        // FinishedButtonHit test the same value.
        if (gameSettings.tutorialProgression != -1){
            tutPanel.gameObject.SetActiveRecursively(true);
            Tutorial(gameSettings.tutorialProgression);
        }
        else{
            tutPanel.gameObject.SetActiveRecursively(false);
        }
        // Tutorial also ends with SetAll, so in the tutorial case the slots are synced twice; the
        // second pass only touches slots whose names still differ.
        SetAll ();
    }
    /// <summary>
    /// Runs every frame; while a click-to-continue step is showing, it is also the only place that
    /// advances the tutorial.
    /// </summary>
    void Update(){
        gold.text = gameSettings.userSettings.currentGold.ToString();
        xp.text = gameSettings.userSettings.currentXP.ToString();

        // Only steps 14 and 18 wait for a click; for any other progression value the flag has no
        // effect.
        if (clickToContinue){
            switch (gameSettings.tutorialProgression){
                case 14:
                if (Input.GetMouseButtonDown(0)){
                    clickToContinue = false;
                    // Whatever step number IncreaseTutProgression returns is passed straight to
                    // Tutorial, which disables the buttons again and shows or loads the next step.
                    Tutorial(gameSettings.IncreaseTutProgression());
                }
                    break;
                case 18:
                if (Input.GetMouseButtonDown(0)){
                    clickToContinue = false;
                    Tutorial(gameSettings.IncreaseTutProgression());
                }
                    break;
            }
        }
    }

    /// <summary>
    /// Gives the position of a spell or passive skill, matching allStrings[0..23]; for example,
    /// "Healing Well" returns 7. Any other name, gear included, returns 100, and BuySpell passes
    /// that result to BuySkill unchecked.
    /// </summary>
    public int getIndex (string thename){
        switch(thename){
            case "Gust":
            return 0;
            case "Crack":
            return 1;
            case "Ignite":
            return 2;
            case "Burst":
            return 3;
            case "Whirlwind":
            return 4;
            case "Sandblast":
            return 5;
            case "Burn":
            return 6;
            case "Healing Well":
            return 7;
            case "Blast":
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
    /// <summary>
    /// Asks each of the twelve slots to refresh its own button text; the slot contents are left as
    /// they are.
    /// </summary>
    public void UpdateToolbarButtonStrings(){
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
    /// FindGameObjectsWithTag only returns active objects, so spell buttons that are inactive at
    /// this moment keep their current collider state. Each tagged object must have a collider.
    /// </summary>
    public void DisableAllButtons(){
        GameObject[] spellButtons;
        spellButtons = GameObject.FindGameObjectsWithTag("SpellButton");
        foreach (GameObject g in spellButtons){
            g.collider.enabled = false;
        }
    }
    /// <summary>
    /// Mirrors DisableAllButtons and is subject to the same rule about active objects.
    /// </summary>
    public void EnableAllButtons(){
        GameObject[] spellButtons;
        spellButtons = GameObject.FindGameObjectsWithTag("SpellButton");
        foreach (GameObject g in spellButtons){
            g.collider.enabled = true;
        }
    }
    /// <summary>
    /// Spell buttons stay disabled while the buy box is open; CancelBuy and BuySpell close the box
    /// and re-enable them.
    /// </summary>
    public void openBuyBox(){
        buybox.SetActiveRecursively(true);
        DisableAllButtons();
    }
    /// <summary>
    /// A slot is only changed when it already holds a button whose name differs from the saved
    /// name; empty slots are left empty here. For example, if slot 1 holds "Gust" and
    /// SpellButtons[0] is "Burn", the Gust button is destroyed, the BurnTB prefab is loaded, named
    /// "Burn" and dropped into the slot. If the saved name is empty, the slot is simply cleared.
    /// </summary>
    public void SetAll (){
        if (spellslot1.currentButton){
            if (spellslot1.currentButton.name != gameSettings.SpellButtons[0]){ 
                Destroy(spellslot1.currentButton);
                spellslot1.currentButton = null;
                if (gameSettings.SpellButtons[0] != string.Empty){
                    // The prefab copy is named after the saved entry so the slot sees the right
                    // name. Because it is destroyed right after OnDrop, the slot has to take what
                    // it needs during that call.
                    GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.SpellButtons[0]])); 
                    toolbarItem.name = gameSettings.SpellButtons[0];
                    spellslot1.OnDrop(toolbarItem);
                    Destroy(toolbarItem);
                }
            }
        }
        if (spellslot2.currentButton){
            if (spellslot2.currentButton.name != gameSettings.SpellButtons[1]){ 
                Destroy(spellslot2.currentButton);
                spellslot2.currentButton = null;
                if (gameSettings.SpellButtons[1] != string.Empty){
                    GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.SpellButtons[1]])); 
                    toolbarItem.name = gameSettings.SpellButtons[1];
                    spellslot2.OnDrop(toolbarItem);
                    Destroy(toolbarItem);
                }
            }
        }
        if (spellslot3.currentButton){
            if (spellslot3.currentButton.name != gameSettings.SpellButtons[2]){ 
                Destroy(spellslot3.currentButton);
                spellslot3.currentButton = null;
               if (gameSettings.SpellButtons[2] != string.Empty){
                    GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.SpellButtons[2]])); 
                    toolbarItem.name = gameSettings.SpellButtons[2];
                    spellslot3.OnDrop(toolbarItem);
                    Destroy(toolbarItem);
                }
            }
        }
        if (spellslot4.currentButton){
            if (spellslot4.currentButton.name != gameSettings.SpellButtons[3]){ 
                Destroy(spellslot4.currentButton);
                spellslot4.currentButton = null;
                if (gameSettings.SpellButtons[3] != string.Empty){
                    GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.SpellButtons[3]])); 
                    toolbarItem.name = gameSettings.SpellButtons[3];
                    spellslot4.OnDrop(toolbarItem);
                    Destroy(toolbarItem);
                }
            }
        }
        if (spellslot5.currentButton){
            if (spellslot5.currentButton.name != gameSettings.SpellButtons[4]){ 
                Destroy(spellslot5.currentButton);
                spellslot5.currentButton = null;
                if (gameSettings.SpellButtons[4] != string.Empty){
                    GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.SpellButtons[4]])); 
                    toolbarItem.name = gameSettings.SpellButtons[4];
                    spellslot5.OnDrop(toolbarItem);
                    Destroy(toolbarItem);
                }
            }
        }
        if (spellslot6.currentButton){
            if (spellslot6.currentButton.name != gameSettings.SpellButtons[5]){ 
                Destroy(spellslot6.currentButton);
                spellslot6.currentButton = null;
                if (gameSettings.SpellButtons[5] != string.Empty){
                    GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.SpellButtons[5]])); 
                    toolbarItem.name = gameSettings.SpellButtons[5];
                    spellslot6.OnDrop(toolbarItem);
                    Destroy(toolbarItem);
                }
            }
        }
        // The gear slots follow the same replace-if-different rule, checked against GearButtons
        // and loaded through the same tbLocations table.
        if (gearslot1.currentButton){
            if (gearslot1.currentButton.name != gameSettings.GearButtons[0]){ 
                Destroy(gearslot1.currentButton);
                gearslot1.currentButton = null;
                if (gameSettings.GearButtons[0] != string.Empty){
                    GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.GearButtons[0]])); 
                    toolbarItem.name = gameSettings.GearButtons[0];
                    gearslot1.OnDrop(toolbarItem);
                    Destroy(toolbarItem);
                }
            }
        }
        if (gearslot2.currentButton){
            if (gearslot2.currentButton.name != gameSettings.GearButtons[1]){ 
                Destroy(gearslot2.currentButton);
                gearslot2.currentButton = null;
                if (gameSettings.GearButtons[1] != string.Empty){
                    GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.GearButtons[1]])); 
                    toolbarItem.name = gameSettings.GearButtons[1];
                    gearslot2.OnDrop(toolbarItem);
                    Destroy(toolbarItem);
                }
            }
        }
        if (gearslot3.currentButton){
            if (gearslot3.currentButton.name != gameSettings.GearButtons[2]){ 
                Destroy(gearslot3.currentButton);
                gearslot3.currentButton = null;
                if (gameSettings.GearButtons[2] != string.Empty){
                    GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.GearButtons[2]])); 
                    toolbarItem.name = gameSettings.GearButtons[2];
                    gearslot3.OnDrop(toolbarItem);
                    Destroy(toolbarItem);
                }
            }
        }
        if (gearslot4.currentButton){
            if (gearslot4.currentButton.name != gameSettings.GearButtons[3]){ 
                Destroy(gearslot4.currentButton);
                gearslot4.currentButton = null;
                if (gameSettings.GearButtons[3] != string.Empty){
                    GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.GearButtons[3]])); 
                    toolbarItem.name = gameSettings.GearButtons[3];
                    gearslot4.OnDrop(toolbarItem);
                    Destroy(toolbarItem);
                }
            }
        }
        if (gearslot5.currentButton){
            if (gearslot5.currentButton.name != gameSettings.GearButtons[4]){ 
                Destroy(gearslot5.currentButton);
                gearslot5.currentButton = null;
                if (gameSettings.GearButtons[4] != string.Empty){
                    GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.GearButtons[4]])); 
                    toolbarItem.name = gameSettings.GearButtons[4];
                    gearslot5.OnDrop(toolbarItem);
                    Destroy(toolbarItem);
                }
            }
        }
        if (gearslot6.currentButton){
            if (gearslot6.currentButton.name != gameSettings.GearButtons[5]){ 
                Destroy(gearslot6.currentButton);
                gearslot6.currentButton = null;
                if (gameSettings.GearButtons[5] != string.Empty){
                    GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.GearButtons[5]])); 
                    toolbarItem.name = gameSettings.GearButtons[5];
                    gearslot6.OnDrop(toolbarItem);
                    Destroy(toolbarItem);
                }
            }
        }
        // Five is the Excellency level that unlocks the matching Mastery button. FindChild
        // searches direct children only, so BoughtCover and Label must sit directly under the
        // button.
        if (gameSettings.HavePassiveSkill("Air Excellency") == 5){
            Destroy(FindChild("BoughtCover", airMasteryButton));
            FindChild("Label", airMasteryButton).SetActiveRecursively(true);
        }
        if (gameSettings.HavePassiveSkill("Earth Excellency") == 5){
            Destroy(FindChild("BoughtCover", earthMasteryButton));
            FindChild("Label", earthMasteryButton).SetActiveRecursively(true);
        }
        if (gameSettings.HavePassiveSkill("Fire Excellency") == 5){
            Destroy(FindChild("BoughtCover", fireMasteryButton));
            FindChild("Label", fireMasteryButton).SetActiveRecursively(true);
        }
        if (gameSettings.HavePassiveSkill("Water Excellency") == 5){
            Destroy(FindChild("BoughtCover", waterMasteryButton));
            FindChild("Label", waterMasteryButton).SetActiveRecursively(true);
        }
        
    }

    /// <summary>
    /// Sets isDragging to false on the DropItem or DropItemGear component of each button currently
    /// in a slot; empty slots are skipped. Spell slots hold DropItem and gear slots hold
    /// DropItemGear.
    /// </summary>
    public void DisableAllColliders(){
        if (spellslot1.currentButton){
            ((DropItem)spellslot1.currentButton.GetComponent("DropItem")).isDragging = false;
        }
        if (spellslot2.currentButton){
            ((DropItem)spellslot2.currentButton.GetComponent("DropItem")).isDragging = false;
        }
        if (spellslot3.currentButton){
            ((DropItem)spellslot3.currentButton.GetComponent("DropItem")).isDragging = false;
        }
        if (spellslot4.currentButton){
            ((DropItem)spellslot4.currentButton.GetComponent("DropItem")).isDragging = false;
        }
        if (spellslot5.currentButton){
            ((DropItem)spellslot5.currentButton.GetComponent("DropItem")).isDragging = false;
        }
        if (spellslot6.currentButton){
            ((DropItem)spellslot6.currentButton.GetComponent("DropItem")).isDragging = false;
        }
        if (gearslot1.currentButton){
            ((DropItemGear)gearslot1.currentButton.GetComponent("DropItemGear")).isDragging = false;
        }
        if (gearslot2.currentButton){
            ((DropItemGear)gearslot2.currentButton.GetComponent("DropItemGear")).isDragging = false;
        }
        if (gearslot3.currentButton){
            ((DropItemGear)gearslot3.currentButton.GetComponent("DropItemGear")).isDragging = false;
        }
        if (gearslot4.currentButton){
            ((DropItemGear)gearslot4.currentButton.GetComponent("DropItemGear")).isDragging = false;
        }
        if (gearslot5.currentButton){
            ((DropItemGear)gearslot5.currentButton.GetComponent("DropItemGear")).isDragging = false;
        }
        if (gearslot6.currentButton){
            ((DropItemGear)gearslot6.currentButton.GetComponent("DropItemGear")).isDragging = false;
        }
    }
    /// <summary>
    /// The reverse of DisableAllColliders: sets isDragging to true on every occupied slot's button.
    /// </summary>
    public void EnableAllColliders(){
        if (spellslot1.currentButton){
            ((DropItem)spellslot1.currentButton.GetComponent("DropItem")).isDragging = true;
        }
        if (spellslot2.currentButton){
            ((DropItem)spellslot2.currentButton.GetComponent("DropItem")).isDragging = true;
        }
        if (spellslot3.currentButton){
            ((DropItem)spellslot3.currentButton.GetComponent("DropItem")).isDragging = true;
        }
        if (spellslot4.currentButton){
            ((DropItem)spellslot4.currentButton.GetComponent("DropItem")).isDragging = true;
        }
        if (spellslot5.currentButton){
            ((DropItem)spellslot5.currentButton.GetComponent("DropItem")).isDragging = true;
        }
        if (spellslot6.currentButton){
            ((DropItem)spellslot6.currentButton.GetComponent("DropItem")).isDragging = true;
        }
        if (gearslot1.currentButton){
            ((DropItemGear)gearslot1.currentButton.GetComponent("DropItemGear")).isDragging = true;
        }
        if (gearslot2.currentButton){
            ((DropItemGear)gearslot2.currentButton.GetComponent("DropItemGear")).isDragging = true;
        }
        if (gearslot3.currentButton){
            ((DropItemGear)gearslot3.currentButton.GetComponent("DropItemGear")).isDragging = true;
        }
        if (gearslot4.currentButton){
            ((DropItemGear)gearslot4.currentButton.GetComponent("DropItemGear")).isDragging = true;
        }
        if (gearslot5.currentButton){
            ((DropItemGear)gearslot5.currentButton.GetComponent("DropItemGear")).isDragging = true;
        }
        if (gearslot6.currentButton){
            ((DropItemGear)gearslot6.currentButton.GetComponent("DropItemGear")).isDragging = true;
        }
    }
    /// <summary>
    /// Reads the owned-version tooltip straight from the constant list for the sixteen spells.
    /// Gear, passive skills and unknown names get an empty string.
    /// </summary>
    public string getOwnedToolTipText (string spellName){
        switch (spellName) {
        case "Gust":
            return MasterConstList.MasterSpellsList.Spells.Gust.OwnedTooltipDisplay;
        case "Crack":
            return MasterConstList.MasterSpellsList.Spells.Crack.OwnedTooltipDisplay;
        case "Burst":
            return MasterConstList.MasterSpellsList.Spells.Burst.OwnedTooltipDisplay;
        case "Blast":
            return MasterConstList.MasterSpellsList.Spells.Blast.OwnedTooltipDisplay;
        case "Burn":
            return MasterConstList.MasterSpellsList.Spells.Burn.OwnedTooltipDisplay;
        case "Sandblast":
            return MasterConstList.MasterSpellsList.Spells.Sandblast.OwnedTooltipDisplay;
        case "Healing Well":
            return MasterConstList.MasterSpellsList.Spells.Healing_Well.OwnedTooltipDisplay;
        case "Whirlwind":
            return MasterConstList.MasterSpellsList.Spells.Whirlwind.OwnedTooltipDisplay;
        case "Inferno":
            return MasterConstList.MasterSpellsList.Spells.Inferno.OwnedTooltipDisplay;
        case "Bury":
            return MasterConstList.MasterSpellsList.Spells.Bury.OwnedTooltipDisplay;
        case "Geyser":
            return MasterConstList.MasterSpellsList.Spells.Geyser.OwnedTooltipDisplay;
        case "Hurricane":
            return MasterConstList.MasterSpellsList.Spells.Hurricane.OwnedTooltipDisplay;
        case "Firestorm":
            return MasterConstList.MasterSpellsList.Spells.Firestorm.OwnedTooltipDisplay;
        case "Earthquake":
            return MasterConstList.MasterSpellsList.Spells.Earthquake.OwnedTooltipDisplay;
        case "Tsunami":
            return MasterConstList.MasterSpellsList.Spells.Tsunami.OwnedTooltipDisplay;
        case "Ignite":
            return MasterConstList.MasterSpellsList.Spells.Ignite.OwnedTooltipDisplay;
        default:
            return string.Empty;
        }
    }
    /// <summary>
    /// Returns the unowned tooltip captured in the fields above, again only for the sixteen spells;
    /// any other name gives an empty string.
    /// </summary>
    public string getToolTipText(string spellName){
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
    /// The order matters: BuyGear updates the stock first, so the GearCountByName call inside
    /// AutoPlace sees the new count. SetAll then resyncs the slots.
    /// </summary>
    public void buyGear(string thename){
        gameSettings.BuyGear(thename);
        AutoPlace("Gear", thename);
        SetAll();
    }
    /// <summary>
    /// Index order matches allStrings[24..34]; for example, "Attack Dummy" is stockpiledGear[3] and
    /// allStrings[27]. An unrecognised name returns 20 instead of a stock count.
    /// </summary>
    public int getAmountGear(string thename){
        switch (thename) {
        case "Shortsword":
            return gameSettings.userSettings.stockpiledGear[0];
        case "Bone Longsword":
            return gameSettings.userSettings.stockpiledGear[1];
        case "Silver Longsword":
            return gameSettings.userSettings.stockpiledGear[2];
        case "Attack Dummy":
            return gameSettings.userSettings.stockpiledGear[3];
        case "Blockade":
            return gameSettings.userSettings.stockpiledGear[4];
        case "Fishing Net":
            return gameSettings.userSettings.stockpiledGear[5];
        case "Web":
            return gameSettings.userSettings.stockpiledGear[6];
        case "Grease":
            return gameSettings.userSettings.stockpiledGear[7];
        case "Frost Wand":
            return gameSettings.userSettings.stockpiledGear[8];
        case "Grenado":
            return gameSettings.userSettings.stockpiledGear[9];
        case "Amplifier":
            return gameSettings.userSettings.stockpiledGear[10];
        default:
            return 20;
        }
    }
    /// <summary>
    /// Builds the message from whether the reason is "Locked" and whether the item is a spell. For
    /// example, ("Spell", "Locked", "5") produces "You must be level 5 to learn that Spell", and
    /// ("Gear", "Cost", "") produces "You need more gold to buy that item." Any reason other than
    /// "Locked" is treated as not being able to afford the item.
    /// </summary>
    public void PopupDisplay(string item, string reason, string lvlReq){
        if (poppedUp){
            return;
        }
        string message = "You ";
        if (reason == "Locked"){
            message += "must be level " + lvlReq + " to ";
            if (item == "Spell"){
                message += "learn that Spell";
            }
            else{
                message += "buy that item.";
            }
        }
        else{
            message += "need more ";
            if (item == "Spell"){
                message += "XP to learn that Spell.";
            }
            else{
                message += "gold to buy that item.";
            }
        }


        popPanel.gameObject.SetActiveRecursively(true);
        popupDisplay.text = message;
        // The panel starts at 0.001 scale and grows to full size over 0.5 s. The coroutine fires 2
        // s after the start, so the message holds for about 1.5 s before PopupCompleted(true)
        // shrinks it over another 0.5 s.
        popPanel.transform.localScale = new Vector3(.001f,.001f,1f);
        TweenScale.Begin(popPanel.gameObject, .5f, new Vector3(1.0f,1.0f,1.0f));
        StartCoroutine(TweenScaleComplete(2.0f, true));

        poppedUp = true;
    }
    /// <summary>
    /// Checks only the direct children of obj and returns the first one with the exact name, or
    /// null if none matches.
    /// </summary>
    GameObject FindChild(string pName, GameObject obj) 
    {
        Transform trans = obj.GetComponent<Transform>();
 
        foreach(Transform child in trans) 
        {
            if(child.gameObject.name == pName) 
            {
                return child.gameObject;
            }
        }
        return null;
    }
    /// <summary>
    /// Fills allStrings in index order, so the spell and passive positions agree with getIndex and
    /// the gear positions sit 24 ahead of their stockpiledGear index.
    /// </summary>
    void InitIconLocations(){
        allStrings[0] = "Gust";
        allStrings[1] = "Crack";
        allStrings[2] = "Ignite";
        allStrings[3] = "Burst";
        allStrings[4] = "Whirlwind";
        allStrings[5] = "Sandblast";
        allStrings[6] = "Burn";
        allStrings[7] = "Healing Well";
        allStrings[8] = "Blast";
        allStrings[9] = "Bury";
        allStrings[10] = "Inferno";
        allStrings[11] = "Geyser";
        allStrings[12] = "Hurricane";
        allStrings[13] = "Earthquake";
        allStrings[14] = "Firestorm";
        allStrings[15] = "Tsunami";
        allStrings[16] = "Air Excellency";
        allStrings[17] = "Earth Excellency";
        allStrings[18] = "Fire Excellency";
        allStrings[19] = "Water Excellency";
        allStrings[20] = "Air Mastery";
        allStrings[21] = "Earth Mastery";
        allStrings[22] = "Fire Mastery";
        allStrings[23] = "Water Mastery";
        allStrings[24] = "Shortsword";
        allStrings[25] = "Bone Longsword";
        allStrings[26] = "Silver Longsword";
        allStrings[27] = "Attack Dummy";
        allStrings[28] = "Blockade";
        allStrings[29] = "Fishing Net";
        allStrings[30] = "Web";
        allStrings[31] = "Grease";
        allStrings[32] = "Frost Wand";
        allStrings[33] = "Grenado";
        allStrings[34] = "Amplifier";
    }
    /// <summary>
    /// Closes the buy box without buying anything and gives the spell buttons their colliders back.
    /// </summary>
    private void CancelBuy(){
        buybox.SetActiveRecursively(false);
        EnableAllButtons();
    }
    /// <summary>
    /// On success, the spell's sprite is set to the owned fill (0), the DropItem on the sprite's
    /// parent is marked Bought, its glow is hidden, and AutoPlace drops the spell into the first
    /// free spell slot. At tutorial step 17 a successful purchase advances the tutorial. Either way
    /// the box closes, buttons come back, and SetAll resyncs.
    /// </summary>
    private void BuySpell(){
        if (gameSettings.BuySkill(currentlybuying, getIndex(currentlybuying))){
            sprites[currentlybuying].fillAmount = 0;
            DropItem script = (DropItem)sprites[currentlybuying].gameObject.transform.parent.gameObject.GetComponent("DropItem");
            script.Bought = true;
            script.glow.gameObject.SetActiveRecursively(false);
            buybox.SetActiveRecursively(false);
            EnableAllButtons();
            AutoPlace("Spell", currentlybuying);
            if (gameSettings.tutorialProgression == 17){
                Tutorial(gameSettings.IncreaseTutProgression());
            }
        }
        else{
            buybox.SetActiveRecursively(false);
            EnableAllButtons();
        }
        SetAll();
    }
    /// <summary>
    /// Finds the item's button by its scene name; GameObject.Find only sees active objects, so that
    /// button must be active. For spells, toolbar indices 0 to 5 are scanned and the first empty
    /// one gets the drop. For example, if indices 0 and 1 hold spells, the drop goes to
    /// "SpellSlot3". If no index is empty, nothing is placed.
    /// </summary>
    private void AutoPlace(string itemType, string item){
        bool found = false;
        GameObject slot;
        GameObject itemButton = GameObject.Find(item);

        if (itemType == "Spell"){
            for (int i = 0; i < 6; i++){
                // The found flag makes only the first empty slot receive the drop, even though the
                // loop continues to the end.
                if (toolbar.getToolbarButton(i) == string.Empty && !found){
                    found = true;
                    slot = GameObject.Find("SpellSlot" + (i+1).ToString());
                    DragDropSurface dds = (DragDropSurface)slot.GetComponent("DragDropSurface");
                    dds.OnDrop(itemButton);
                }
            }
        }
        else{
            // getToolbarButton(string) gives the toolbar index holding that name, or -1 if there
            // is none. Gear already on the toolbar is not placed a second time.
            int index = toolbar.getToolbarButton(item);
            if (index != -1){
            return;
            }
            for (int i = 0; i < 6; i++){
                // Gear occupies toolbar indices 6 to 11, hence i+6, while the slot object names
                // stay 1-based: index 6 is "GearSlot1".
                if (toolbar.getToolbarButton(i+6) == string.Empty && !found){
                    found = true;
                    
                    ((DropItemGear)itemButton.GetComponent("DropItemGear")).amountHave = gameSettings.GearCountByName(item);

                    slot = GameObject.Find("GearSlot" + (i+1).ToString());
                    DragDropSurfaceGear dds = (DragDropSurfaceGear)slot.GetComponent("DragDropSurfaceGear");
                    // The slot is cleared before OnDrop so the drop is handled as if the slot were
                    // empty.
                    dds.currentButton = null;
                    dds.OnDrop(itemButton);
                }
            }
        }
    }
    /// <summary>
    /// For each of the sixteen spell indices, finds the DropItem on the parent of the spell's
    /// sprite, records its object in buttons, links it back to this script and sets it to the owned
    /// or unowned fill. It then fills every slot that has a saved name, whether or not it already
    /// holds a button, unlike SetAll.
    /// </summary>
    void initiateToolbar(){
        for (int i = 0; i < 16; i++){
            DropItem script = (DropItem)sprites[gameSettings.userSettings.GetSpellName(i)].gameObject.transform.parent.gameObject.GetComponent("DropItem");
            buttons.Add (script.gameObject);
            if (gameSettings.userSettings.individualSpellsObtained[i]){
                sprites[gameSettings.userSettings.GetSpellName(i)].fillAmount = 0;
                script.Bought = true;
                script.mainScript = this;
            }
            else{
                sprites[gameSettings.userSettings.GetSpellName(i)].fillAmount = 1;
                script.Bought = false;
                script.mainScript = this;
            }
        }

        if (gameSettings.SpellButtons[0] != string.Empty){
            GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.SpellButtons[0]])); 
            toolbarItem.name = gameSettings.SpellButtons[0];
            // Spell slots also receive the saved match count for that slot from
            // activeSpellMatches, at the same index as SpellButtons.
            spellslot1.InitToolbarItem(toolbarItem, gameSettings.userSettings.activeSpellMatches[0]);
            Destroy(toolbarItem);
        }
        if (gameSettings.SpellButtons[1] != string.Empty){
            GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.SpellButtons[1]])); 
            toolbarItem.name = gameSettings.SpellButtons[1];
            spellslot2.InitToolbarItem(toolbarItem, gameSettings.userSettings.activeSpellMatches[1]);
            Destroy(toolbarItem);
        }
        if (gameSettings.SpellButtons[2] != string.Empty){
            GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.SpellButtons[2]])); 
            toolbarItem.name = gameSettings.SpellButtons[2];
            spellslot3.InitToolbarItem(toolbarItem, gameSettings.userSettings.activeSpellMatches[2]);
            Destroy(toolbarItem);
        }
        if (gameSettings.SpellButtons[3] != string.Empty){
            GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.SpellButtons[3]])); 
            toolbarItem.name = gameSettings.SpellButtons[3];
            spellslot4.InitToolbarItem(toolbarItem, gameSettings.userSettings.activeSpellMatches[3]);
            Destroy(toolbarItem);
        }
        if (gameSettings.SpellButtons[4] != string.Empty){
            GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.SpellButtons[4]])); 
            toolbarItem.name = gameSettings.SpellButtons[4];
            spellslot5.InitToolbarItem(toolbarItem, gameSettings.userSettings.activeSpellMatches[4]);
            Destroy(toolbarItem);
        }
        if (gameSettings.SpellButtons[5] != string.Empty){
            GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.SpellButtons[5]])); 
            toolbarItem.name = gameSettings.SpellButtons[5];
            spellslot6.InitToolbarItem(toolbarItem, gameSettings.userSettings.activeSpellMatches[5]);
            Destroy(toolbarItem);
        }
        // Gear slots are initialised with the button alone; no per-slot count is passed here.
        if (gameSettings.GearButtons[0] != string.Empty){
            GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.GearButtons[0]])); 
            toolbarItem.name = gameSettings.GearButtons[0];
            gearslot1.InitToolbarItem(toolbarItem);
            Destroy(toolbarItem);
        }
        if (gameSettings.GearButtons[1] != string.Empty){
            GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.GearButtons[1]])); 
            toolbarItem.name = gameSettings.GearButtons[1];
            gearslot2.InitToolbarItem(toolbarItem);
            Destroy(toolbarItem);
        }
        if (gameSettings.GearButtons[2] != string.Empty){
            GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.GearButtons[2]])); 
            toolbarItem.name = gameSettings.GearButtons[2];
            gearslot3.InitToolbarItem(toolbarItem);
            Destroy(toolbarItem);
        }
        if (gameSettings.GearButtons[3] != string.Empty){
            GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.GearButtons[3]])); 
            toolbarItem.name = gameSettings.GearButtons[3];
            gearslot4.InitToolbarItem(toolbarItem);
            Destroy(toolbarItem);
        }
        if (gameSettings.GearButtons[4] != string.Empty){
            GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.GearButtons[4]])); 
            toolbarItem.name = gameSettings.GearButtons[4];
            gearslot5.InitToolbarItem(toolbarItem);
            Destroy(toolbarItem);
        }
        if (gameSettings.GearButtons[5] != string.Empty){
            GameObject toolbarItem = (GameObject)Instantiate(Resources.Load(tbLocations[gameSettings.GearButtons[5]])); 
            toolbarItem.name = gameSettings.GearButtons[5];
            gearslot6.InitToolbarItem(toolbarItem);
            Destroy(toolbarItem);
        }
    }
    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so each name can appear only once. Names added
    /// here must match the strings stored in SpellButtons and GearButtons exactly, spaces included.
    /// </summary>
    void InitiateTBLocs(){
        tbLocations = new Dictionary<string,string>();
        tbLocations.Add ("Gust", "f_SpellBookTBButtons/GustTB");
        tbLocations.Add ("Ignite", "f_SpellBookTBButtons/IgniteTB");
        tbLocations.Add ("Burst", "f_SpellBookTBButtons/BurstTB");
        tbLocations.Add ("Crack", "f_SpellBookTBButtons/CrackTB");
        tbLocations.Add ("Healing Well", "f_SpellBookTBButtons/HealingWellTB");
        tbLocations.Add ("Blast", "f_SpellBookTBButtons/BlastTB");
        tbLocations.Add ("Burn", "f_SpellBookTBButtons/BurnTB");
        tbLocations.Add ("Sandblast", "f_SpellBookTBButtons/SandblastTB");
        tbLocations.Add ("Hurricane", "f_SpellBookTBButtons/HurricaneTB");
        tbLocations.Add ("Earthquake", "f_SpellBookTBButtons/EarthquakeTB");
        tbLocations.Add ("Firestorm", "f_SpellBookTBButtons/FirestormTB");
        tbLocations.Add ("Tsunami", "f_SpellBookTBButtons/TsunamiTB");
        tbLocations.Add ("Whirlwind", "f_SpellBookTBButtons/WhirlwindTB");
        tbLocations.Add ("Bury", "f_SpellBookTBButtons/BuryTB");
        tbLocations.Add ("Inferno", "f_SpellBookTBButtons/InfernoTB");
        tbLocations.Add ("Geyser", "f_SpellBookTBButtons/GeyserTB");
        tbLocations.Add ("Shortsword", "f_SpellBookTBButtons/ShortswordTB");
        tbLocations.Add ("Bone Longsword", "f_SpellBookTBButtons/BoneLongswordTB");
        tbLocations.Add ("Silver Longsword", "f_SpellBookTBButtons/SilverLongswordTB");
        tbLocations.Add ("Attack Dummy", "f_SpellBookTBButtons/AttackDummyTB");
        tbLocations.Add ("Blockade", "f_SpellBookTBButtons/BlockadeTB");
        tbLocations.Add ("Fishing Net", "f_SpellBookTBButtons/FishingNetTB");
        tbLocations.Add ("Web", "f_SpellBookTBButtons/WebTB");
        tbLocations.Add ("Grease", "f_SpellBookTBButtons/GreaseTB");
        tbLocations.Add ("Frost Wand", "f_SpellBookTBButtons/FrostWandTB");
        tbLocations.Add ("Grenado", "f_SpellBookTBButtons/GrenadoTB");
        tbLocations.Add ("Amplifier", "f_SpellBookTBButtons/AmplifierTB");
    }
    /// <summary>
    /// The Toolbar's activeGear is cleared even when the scene does not change.
    /// </summary>
    void FinishedButtonHit(){
        // Looks up the Toolbar object by tag again rather than using the toolbar field, and needs
        // it to carry a ToolbarScript.
        GameObject toolbarObject = GameObject.FindWithTag("Toolbar");
        toolbarObject.GetComponent<ToolbarScript>().activeGear = string.Empty;
        // The screen can only be left this way once the tutorial is over; during the tutorial,
        // steps 15 and 19 load Battlefield instead.
        if (gameSettings.tutorialProgression == -1){
            Application.LoadLevel ("Battlefield");
        }
    }
    /// <summary>
    /// Exactly sixteen entries, one per spell. The "Whirlwind" key holds the WhirlWind field, and a
    /// duplicate key would throw.
    /// </summary>
    void InitSpriteNames(){
        sprites = new Dictionary<string,UIFilledSprite>();
        sprites.Add("Gust", Gust);
        sprites.Add ("Ignite", Ignite);
        sprites.Add ("Burst", Burst);
        sprites.Add ("Blast", Blast);
        sprites.Add ("Sandblast", Sandblast);
        sprites.Add ("Burn", Burn);
        sprites.Add ("Healing Well", HealingWell);
        sprites.Add ("Whirlwind", WhirlWind);
        sprites.Add ("Bury", Bury);
        sprites.Add ("Inferno", Inferno);
        sprites.Add ("Geyser", Geyser);
        sprites.Add ("Hurricane", Hurricane);
        sprites.Add ("Earthquake", Earthquake);
        sprites.Add ("Firestorm", Firestorm);
        sprites.Add ("Tsunami", Tsunami);
        sprites.Add ("Crack", Crack);
    }
    /// <summary>
    /// Closes the options panel and re-enables the buttons that OpenOptions disabled, then syncs
    /// the slots with GameSettings.
    /// </summary>
    void ResumeClicked(){
        optionsPanel.gameObject.SetActiveRecursively(false);
        EnableAllButtons();
        SetAll();
    }
    /// <summary>
    /// Does nothing while the tutorial runs; otherwise acts as a toggle, so calling it while the
    /// panel is open takes the same path as Resume.
    /// </summary>
    void OpenOptions(){
        if (gameSettings.tutorialProgression != -1){
            return;
        }
        if (optionsPanel.gameObject.active){
            ResumeClicked();
            return;
        }
        DisableAllButtons();
        optionsPanel.gameObject.SetActiveRecursively(true);

    }
    /// <summary>
    /// Hides the panel and passes control to the OptionsScript on the main camera, which must carry
    /// that component.
    /// </summary>
    void MainMenuHit(){
        optionsPanel.gameObject.SetActiveRecursively(false);
        OptionsScript os = (OptionsScript)Camera.mainCamera.gameObject.GetComponent("OptionsScript");
        os.CloseOptions("Main Menu");
    }
    /// <summary>
    /// Works on the parent of popupDisplay. The first call (appear) starts a 0.5 s shrink and
    /// schedules the second call. The second call hides the parent and clears poppedUp, which
    /// allows the next popup.
    /// </summary>
    void PopupCompleted(bool appear){
        GameObject parent = popupDisplay.transform.parent.gameObject;
        if (appear){
            TweenScale.Begin(parent, .5f, new Vector3(0.001f,0.001f,1f));
            StartCoroutine(TweenScaleComplete(0.5f, false));
        }
        else{
            parent.SetActiveRecursively(false);
            poppedUp = false;
        }
    }
    /// <summary>
    /// Clicks made in the first half second after a click-to-continue step appears are not counted,
    /// because Update only checks for clicks once this flag is set.
    /// </summary>
    IEnumerator ClickToContinueTimer(){
        yield return new WaitForSeconds(.5f);
        clickToContinue = true;
    }
    /// <summary>
    /// Used twice per popup: first after 2 s with appear set to true, then after 0.5 s with it set
    /// to false.
    /// </summary>
    IEnumerator TweenScaleComplete(float time, bool appear){
        yield return new WaitForSeconds(time);
        PopupCompleted (appear);
    }
    /// <summary>
    /// Every step first clears the input state and disables all spell buttons. Steps 13 and 17 then
    /// re-enable only the one collider the player must click, found by the scene names
    /// "ShortSwordBuy" and "Gust", which must exist and be active. Step numbers with no case only
    /// disable the buttons and run SetAll.
    /// </summary>
    public void Tutorial(int step){
        Input.ResetInputAxes();
        DisableAllButtons();
        // Starts from the panel's current local position, so its z value is kept and only x and y
        // change per step.
        Vector3 position = tutPanel.transform.localPosition;
        switch (step){
            case 13:
                position.x = 0;
                position.y = 0;
                tutBackground.transform.localScale = new Vector3(420,331,1);
                tutLabel.text = 
                "Between levels you can buy gear\n" +
                "and train spells.\n\n" +
                "Click the gold coins icon next to\n" +
                "the shortsword to buy.\n\n" +
                "The white number indicates the\n" +
                "quantity you own.\n\n" +
                "(Buy a Shortsword to continue)";
                tutPanel.transform.localPosition = position;
                clickToContinue = false;
                GameObject.Find("ShortSwordBuy").collider.enabled = true;
                break;
            case 14:
                position.x = -235;
                position.y = 0;
                tutBackground.transform.localScale = new Vector3(465,310,1);
                tutLabel.text = 
                "Congratulations! You bought one shortsword.\n\n" +
                "Buying it again would increase your\n" +
                "quantity to 2. The quantity is reduced\n" +
                "each time you use a piece of gear.\n\n"+
                "(Click to Continue)";
                tutPanel.transform.localPosition = position;
                StartCoroutine(ClickToContinueTimer());
                break;
            case 15:
                Application.LoadLevel("Battlefield");
                break;
            case 17:
                // Sets the player's current XP to exactly 50 before showing the Gust step; when
                // BuySpell then succeeds at step 17, it advances the tutorial.
                gameSettings.userSettings.currentXP = 50;
                position.x = 252;
                position.y = 0;
                tutBackground.transform.localScale = new Vector3(489,399,1);
                tutLabel.text = 
                "To cast a spell you empower it by making\n" +
                "matches on your tower. The number of matches\n" +
                "needed is displayed in the spell tooltip.\n\n" +
                "MASTERIES increase the damage of your magic\n" +
                "bolts and the strength of your walls. It is\n" +
                "very important to train masteries!\n\n"+
                "(Click on the first spell - GUST - and\n" +
                "then choose YES to learn it.)\n";
                tutPanel.transform.localPosition = position;
                // Only the Gust button is clickable at this step, so BuySpell can only be reached
                // for Gust.
                GameObject.Find("Gust").collider.enabled = true;
                break;
            case 18:
                position.x = 0;
                position.y = 0;
                tutBackground.transform.localScale = new Vector3(475,170,1);
                tutLabel.text = 
                "You learned Gust!\n\n" +
                "(Click to Continue)";
                tutPanel.transform.localPosition = position;
                StartCoroutine(ClickToContinueTimer());
                break;
            case 19:
                Application.LoadLevel("Battlefield");
                break;
        }
        // Runs after every step, including 15 and 19, where LoadLevel has been called but the
        // scene change has not happened yet.
        SetAll();
    }
}
