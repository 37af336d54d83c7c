/*
 * Runs a twelve-slot toolbar: slots 0-5 hold spells that charge up through matches, and slots 6-11
 * hold gear drawn from a stockpile. LoadGameSettings copies slot names, saved charges and key
 * bindings from GameSettings; AddMatches fills the charges; ToolbarButton either casts a fully
 * charged spell or arms a gear item; Update then places the armed gear on a left click inside the
 * boundary and charges its stock through GearUsed. The activeGear and activeButton fields carry
 * that state between calls, and other scripts such as the story scroll also write activeGear.
 * gameSettings is only assigned in LoadGameSettings, so every method that reads it needs that call
 * first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ToolbarScript : MonoBehaviour
{
    public GUISkin ToPGUISkin;
    public GUIStyle ScoreFont;

    public UIPanel HelpWindowPanel;

    /// <summary>
    /// Gold and experience totals, zeroed again in Awake.
    /// </summary>
    public float currentGold = 0;
    public float currentEXP = 0;

    private Texture2D counterDiff;

    private float minx = 0;
    private float maxx = 0;

    /// <summary>
    /// Crosshair sprite for the battlefield scene, fetched again in OnLevelWasLoaded; while it is
    /// null, SetCrosshairs changes nothing.
    /// </summary>
    public UISlicedSprite crosshairsImg;
    public bool crosshairsOn;
    public bool crosshairsReady;
    public bool crosshairsSpell;

    private GameSettings gameSettings;

    /// <summary>
    /// Local copies of the spell and gear slot names held in GameSettings; SetToolbarButton keeps
    /// both copies in step.
    /// </summary>
    private string[] SpellStrings = new string[6];
    private string[] GearStrings = new string[6];
    private KeyCode[] buttonKeys = new KeyCode[12];

    /// <summary>
    /// Name of the gear item armed for placement, or empty when none is armed. Any non-empty value
    /// blocks arming another gear item outside tutorial step 15.
    /// </summary>
    public string activeGear;
    /// <summary>
    /// Slot index 0-5 within the spell group or the gear group, chosen by ToolbarButton and read by
    /// UseSpell and GearUsed.
    /// </summary>
    private int activeButton;

    /// <summary>
    /// Charge per spell slot. A slot is ready when matchesMade equals maxMatches, and an empty slot
    /// has a maximum of 0.
    /// </summary>
    public int[] matchesMade = new int[6];
    public int[] maxMatches = new int[6];
    /// <summary>
    /// Set true by LoadGameSettings and when the story scroll closes; set false in Start and while
    /// the story scroll is open.
    /// </summary>
    public bool GSSet = false;

    /// <summary>
    /// Update clears ampCoolingDown once this many seconds have passed since ampCDStarted: a start
    /// at 100 s clears at 119 s.
    /// </summary>
    private float ampCooldownTime = 19f;
    public bool ampCoolingDown;
    public float ampCDStarted;
    private int ampCDButton;

    /// <summary>
    /// The bomb object that follows the mouse while a Grenado is held; it exists only between
    /// SetGrenado(true) and SetGrenado(false).
    /// </summary>
    private GameObject grenado;
    private float grenadoCooldownTime = 1f;
    public bool grenadoCoolingDown;
    public float grenadoCDStarted;

    /// <summary>
    /// One-second lock, set by CooldownBigSpells, that stops whole-element destroy spells from
    /// firing twice in a row.
    /// </summary>
    private bool fullElemDestSpellsCoolingdown = false;

    /// <summary>
    /// Spell table looked up by name for each spell's Matches, Effect, Cnt and Elem.
    /// </summary>
    MasterConstList.MasterSpellsList.Spells spell = new MasterConstList.MasterSpellsList.Spells();

    public bool optsUp = false;

    /// <summary>
    /// Counts Update frames during the one second that GetFPS runs after Start, so it ends up
    /// holding the frames shown in that first second.
    /// </summary>
    public int FPS = 0;
    private bool findingFPS = false;
    public float cutoff = 0;

    void Awake()
    {
        // Keeps the toolbar across scene loads; OnLevelWasLoaded destroys it when a menu or
        // bestiary scene loads.
        DontDestroyOnLoad(this);
        currentGold = 0;
        currentEXP = 0;
        fullElemDestSpellsCoolingdown = false;
    }

    // Use this for initialization
    void Start()
    {
        activeGear = string.Empty;
        GSSet = false;
        for (int i = 0; i < 6; i++)
        {
            matchesMade[i] = 0;
            maxMatches[i] = 0;
        }

        crosshairsOn = false;
        crosshairsReady = false;
        crosshairsSpell = false;
        optsUp = false;
        ampCoolingDown = false;

        StartCoroutine(GetFPS());

    }//end Start

    /// <summary>
    /// Each frame does these steps in order: crosshair tracking, Escape handling, cooldown expiry,
    /// gear placement on a left click, crosshair cleanup and FPS counting.
    /// </summary>
    void Update()
    {
        // The crosshair follows the mouse only in scene 2, mapped through the second camera. In
        // any other scene it is switched off every frame, as it is when off, unless a Grenado is
        // held: that keeps the cursor hidden without crosshairs.
        if (crosshairsOn && Application.loadedLevel == (int)MasterConstList.sceneNum.Battlefield)
        {
            // Uses the second entry of Camera.allCameras for the mapping and keeps the sprite's
            // own z so its depth doesn't change.
            Vector3 cursor = Camera.allCameras[1].ScreenToWorldPoint(Input.mousePosition);
            crosshairsImg.transform.position = new Vector3(cursor.x, cursor.y, crosshairsImg.transform.position.z);
        }
        else if (crosshairsOn)
        {
            SetCrosshairs(false, string.Empty);
        }
        else if (!crosshairsOn && activeGear != "Grenado")
        {
            SetCrosshairs(false, string.Empty);
        }

        if (Input.anyKeyDown)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape first disarms any armed gear. Only when no gear is armed and the cursor
                // is hidden does it clear the TowerGrid destroyState and bring back the cursor.
                if (activeGear != string.Empty)
                { 
                    activeGear = string.Empty;
                    SetCrosshairs(false, string.Empty);
                }
                else if (!Screen.showCursor)
                {
                    GameObject.FindWithTag("TowerGrid").GetComponent<TowerGrid>().destroyState = string.Empty;
                    SetCrosshairs(false, string.Empty);
                }
            }

        }

        if (ampCoolingDown)
        {
            // Mathf.Abs keeps the ratio positive, and the cooldown ends once the elapsed time
            // reaches the full duration, at a ratio of 1.
            if (((Mathf.Abs(Time.time - ampCDStarted) / ampCooldownTime) >= 1))
            {
                ampCoolingDown = false;
            }
        }

        if (grenadoCoolingDown)
        {
            if (((Mathf.Abs(Time.time - grenadoCDStarted) / grenadoCooldownTime) >= 1))
            {
                grenadoCoolingDown = false;
            }
        }

        // Placement needs armed gear and a left click pressed this frame, and it is turned off at
        // tutorial step 15. This reads gameSettings, so LoadGameSettings must have run.
        if (activeGear != string.Empty && Input.GetMouseButtonDown(0) && gameSettings.tutorialProgression != 15)
        {
            // Get the mouse position.
            Vector3 clicked = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Placement depth starts at 5. Blockade, the dummies and Grease then move it to -15;
            // the Amplifier keeps 5.
            clicked = new Vector3(clicked.x, clicked.y, 5);

            // Gets the Waves Class.
            try
            {
                // If no Waves object exists, the call throws and the empty catch lets placement go
                // on. While the wave is paused, return leaves the gear armed for a later click.
                if (GameObject.FindWithTag("Waves").GetComponent<Waves>().wavePaused)
                {
                    return;
                }
            }
            catch (System.Exception)
            {
            }

            // Don't place it outside of the tower.
            if (!MasterConstList.SizeConstants.InBoundary(clicked) && activeGear != "Grenado")
            {
                // A click outside the boundary disarms the gear instead of placing it, though a
                // Grenado may be thrown anywhere. ResetInputAxes makes the click read as not
                // pressed for the rest of this frame.
                activeGear = string.Empty;
                SetCrosshairs(false, string.Empty);
                Input.ResetInputAxes();
                return;
            }

            if (activeGear == "Blockade")
            {
                SetCrosshairs(false, string.Empty);
                activeGear = string.Empty;
                // GearUsed works from activeButton, not activeGear, so clearing activeGear first
                // does not affect it.
                GearUsed();

                string pathPrefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Blockade");
                GameObject prefab = (GameObject)Resources.Load(pathPrefab);

                // The Blockade is placed 0.2 below the click and turned 180 degrees about y.
                Vector3 offset = new Vector3(clicked.x, clicked.y - 0.2f, -15.0f);
                Instantiate(prefab, offset, Quaternion.Euler(0, 180.0f, 0));
            }
            else if (activeGear == "Attack Dummy" || activeGear == "Target Dummy")
            {
                SetCrosshairs(false, string.Empty);
                activeGear = string.Empty;
                clicked.z = -15.0f;
                GearUsed();

                // Both dummy kinds spawn the Attack Dummy prefab.
                string pathPrefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Attack Dummy");
                GameObject prefab = (GameObject)Resources.Load(pathPrefab);

                Instantiate(prefab, clicked, Quaternion.Euler(0, 0, 0));
            }
            else if (activeGear == "Amplifier")
            {
                SetCrosshairs(false, string.Empty);
                activeGear = string.Empty;

                string pathPrefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Amplifier");
                GameObject prefab = (GameObject)Resources.Load(pathPrefab);

                Instantiate(prefab, clicked, Quaternion.Euler(0, 65, 0));

                // Unlike the other gear, the Amplifier also starts its 19-second cooldown.
                GearUsed();
                ampCoolingDown = true;
                ampCDStarted = Time.time;
            }
            else if (activeGear == "Grease")
            {
                SetCrosshairs(false, string.Empty);
                activeGear = string.Empty;
                clicked.z = -15.0f;
                GearUsed();

                string pathPrefab = MasterConstList.ResourcePaths.GetGearPrefabByName("Grease");
                GameObject prefab = (GameObject)Resources.Load(pathPrefab);

                Instantiate(prefab, clicked, Quaternion.Euler(0, 0, 0));
            }
            else if (activeGear == "Grenado")
            {
                // A Grenado click only starts its one-second cooldown. activeGear stays "Grenado",
                // and stock is not charged here.
                grenadoCoolingDown = true;
                grenadoCDStarted = Time.time;
            }
        }

        if (activeGear == string.Empty)
        {
            // With no gear armed, leftover crosshairs or a hidden cursor are reset, unless the
            // TowerGrid has a non-empty destroyState; that keeps the cyan crosshairs up during a
            // rune selection.
            if (crosshairsOn || !Screen.showCursor)
            {
                if (GameObject.FindWithTag("TowerGrid").GetComponent<TowerGrid>().destroyState == string.Empty)
                {
                    SetCrosshairs(false, string.Empty);
                }
            }
        }

        if (findingFPS)
        {
            FPS++;
        }

    }//end Update

    void OnLevelWasLoaded(int level)
    {
        // If it is static content, get rid of this.
        if (level == (int)MasterConstList.sceneNum.MainMenu || level == (int)MasterConstList.sceneNum.Bestiary)
        {
            // Destroying here means none of this toolbar's state carries into the main menu or the
            // bestiary.
            Destroy(this.gameObject);
        }
        else if (level == (int)MasterConstList.sceneNum.Battlefield) // If it is level 2 (Battlefield), look for the crosshairs image.
        {
            // The old sprite belonged to the scene that was unloaded, so the battlefield camera's
            // BattleFieldToolbar supplies the new one.
            crosshairsImg = GameObject.FindWithTag("MainCamera").GetComponent<BattleFieldToolbar>().crosshairsImg;
        }
        else // If we are not in a level scene, we don't need the cursor.
        {
            crosshairsOn = false;
            Screen.showCursor = true;
        }

    }//end OnLevelWasLoaded

    /// <summary>
    /// Gets the FPS.
    /// </summary>
    IEnumerator GetFPS()
    {
        // Resets the count and lets Update add one per frame until the one-second wait ends.
        FPS = 0;
        findingFPS = true;

        yield return new WaitForSeconds(1);

        findingFPS = false;

    }// end GetFPS

    /// <summary>
    /// Rains the timer.
    /// </summary>
    /// <returns></returns>
    IEnumerator RainTimer()
    {
        // Loops forever, adding an Air entry to the big-spell stats at random 10-15 second
        // intervals, but only when no gear is armed. Each Air whole-element cast starts another
        // loop, and all of them stop when the object is destroyed.
        float minTime = 10.0f;
        float maxTime = 15.0f;
        float time = Random.Range(minTime, maxTime);

        while (true)
        {
            yield return new WaitForSeconds(time);

            if (activeGear == string.Empty)
            {
                gameSettings.AddToBigSpellStats("Air");
            }
            
            time = Random.Range(minTime, maxTime);
        }

    }//end RainTimer

    /// <summary>
    /// This function is used by level 1 and 2 to load temp arrays for their UI buttons
    /// </summary>
    public void LoadGameSettings()
    {
        GameObject GSO = GameObject.FindWithTag("GameSettings");
        gameSettings = GSO.GetComponent<GameSettings>();

        // Marks the settings as loaded.
        GSSet = true;

        for (int i = 0; i < 6; i++)
        {
            // Copies each slot and its saved charge. Empty spell slots get a maximum of 0 and skip
            // the name lookup.
            SpellStrings[i] = gameSettings.SpellButtons[i];
            GearStrings[i] = gameSettings.GearButtons[i];
            matchesMade[i] = gameSettings.userSettings.activeSpellMatches[i];

            if (SpellStrings[i] != string.Empty)
            {
                maxMatches[i] = spell.FindSpellByName(SpellStrings[i]).Matches;
            }
            else
            {
                maxMatches[i] = 0;
            }

        }//end for

        // Copies all twelve key bindings, one per toolbar slot.
        for (int i = 0; i < 12; i++)
        {
            buttonKeys[i] = gameSettings.userSettings.primeKeyBindings[i];
        }

    }//end LoadGameSettings

    /// <summary>
    /// Loads the key bindings.
    /// </summary>
    public void LoadKeyBindings()
    {
        // Copies the bindings again after they change, using the gameSettings that
        // LoadGameSettings fetched.
        for (int i = 0; i < 12; i++)
        {
            buttonKeys[i] = gameSettings.userSettings.primeKeyBindings[i];
        }
    }

    IEnumerator CooldownBigSpells()
    {
        // A whole-element cast made during this second does nothing and keeps the slot's charge,
        // because UseSpell is not reached.
        fullElemDestSpellsCoolingdown = true;
        yield return new WaitForSeconds(1.0f);
        fullElemDestSpellsCoolingdown = false;
    }//end CooldownElemSpells

    public void CloseOptions()
    {
        GameObject battleControls = GameObject.FindWithTag("Waves");
        Waves waves = (Waves)battleControls.GetComponent("Waves");
        // Resumes the wave and disarms any gear armed while the options were open.
        waves.PauseWave(false);
        activeGear = string.Empty;
    }

    public void SetCrosshairs(bool show, string Name)
    {
        // Maps several alias names to the three crosshair sprites; any other name is used as the
        // sprite name as it stands.
        switch (Name)
        {
            case "Ready":
            case "CrosshairsReady":
            case "Red":
                Name = "CrosshairsReady";
                break;
            case "Waiting":
            case "White":
            case "CrosshairsWaiting":
                Name = "CrosshairsWaiting";
                break;
            case "Cyan":
            case "Spell":
            case "CrosshairsCyan":
                Name = "CrosshairsCyan";
                break;
            default:
                break;
        }

        //Used for level 1
        if (crosshairsImg == null) return;

        // Showing the crosshairs hides the system cursor and hiding them brings it back, so the
        // two never show at once. The checks skip writes that would change nothing, which matters
        // because Update calls this every frame.
        if (show)
        {
            crosshairsOn = true;
            crosshairsImg.gameObject.active = true;
            crosshairsImg.spriteName = Name;
            if (Screen.showCursor) Screen.showCursor = false;
        }
        else
        {
            crosshairsOn = false;
            crosshairsImg.gameObject.active = false;
            if (!Screen.showCursor) Screen.showCursor = true;
        }

    }//end SetCrosshairs

    public void UseSpell()
    {
        // Spends the spell in activeButton, so it must follow ToolbarButton's choice of slot. It
        // clears both charge copies, updates the usage counts and saves.
        gameSettings.userSettings.activeSpellMatches[activeButton] = 0;
        matchesMade[activeButton] = 0;
        gameSettings.userSettings.totalSpellsUsed++;
        gameSettings.userSettings.individualSpellsUsed[gameSettings.GetSpellIndex(gameSettings.SpellButtons[activeButton])]++;
        gameSettings.SaveGameData();
    }

    public void SetGrenado(bool hold)
    {
        // Reads the mouse position for both holding and releasing. A release must follow a hold,
        // because it uses the grenado object created by that hold.
        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (hold == true)
        {
            /*
             * Offset position by half of GUI button container width/height(x-0.5, y-0.5)
             * for proper centering of drag-and-drop GUI
             */
            mousePos = new Vector3(mousePos.x - 0.5f, mousePos.y - 0.5f, 5.0f);
            grenado = (GameObject)Instantiate(Resources.Load(MasterConstList.ResourcePaths.GetRunePrefabByName("Bomb")), mousePos, Quaternion.identity);
            // Strips the rune behaviours from the bomb prefab and adds Grenado, so the copy acts
            // as the held item and not as a grid rune.
            Destroy(grenado.GetComponent<SpecialRuneScript>());
            Destroy(grenado.GetComponent<Rune>());
            grenado.AddComponent<Grenado>();
            Screen.showCursor = false;
        }
        else
        {
            // The explosion appears at the release point at depth 10.
            mousePos = new Vector3(mousePos.x, mousePos.y, 10.0f);
            GameObject grenadoExplosion = (GameObject)Instantiate(Resources.Load(MasterConstList.ResourcePaths.GetRunePrefabByName(
                                            "Bomb Explosion")), mousePos, Quaternion.identity);
            grenado.GetComponent<Grenado>().DestroyGrenado();
            Screen.showCursor = true;
        }

    }//end SetGrenado

    public void ToolbarButton(int buttonNumber)
    {
        // buttonNumber arrives 1-based and becomes 0-11. Button 3 becomes spell slot 2; button 8
        // becomes index 7, which is gear slot 1.
        buttonNumber--;

        if (buttonNumber < 6)   // For Spells
        {
            // You can't use it if it's not fully charged or it's not a spell.
            if (matchesMade[buttonNumber] != maxMatches[buttonNumber] || gameSettings.SpellButtons[buttonNumber] == string.Empty)
            {
                return;
            }

            activeButton = buttonNumber;
            // The cast is counted before the switch, so it is counted even when the cooldown stops
            // a whole-element spell.
            gameSettings.spellsCast_ELS++;

            GameObject towerGridObject = GameObject.FindWithTag("TowerGrid");
            TowerGrid grid = (TowerGrid)towerGridObject.GetComponent("TowerGrid");

            GameObject player = GameObject.FindWithTag("Player");
            Tower RainbowTower = (Tower)player.GetComponent("Tower");

            // Effect picks the case, Cnt the amount and Elem the element. A Cnt of 0 means the
            // whole grid or the whole element.
            string name = spell.FindSpellByName(gameSettings.SpellButtons[buttonNumber]).Effect;
            int count = spell.FindSpellByName(gameSettings.SpellButtons[buttonNumber]).Cnt;
            string element = spell.FindSpellByName(gameSettings.SpellButtons[buttonNumber]).Elem;
            string path = string.Empty;
            Vector3 location = Vector3.zero;
            Vector3 orientation = Vector3.zero;

            switch (name)
            {
                case "Destroy Rune":
                    // The targeted Destroy Rune branches only raise the cyan crosshairs and set up
                    // the TowerGrid; UseSpell is not called here, so the slot keeps its charge at
                    // this point.
                    if (count != 0)// Destroy X Amount of Set Rune
                    {
                        grid.DestroyRune(count, element);
                        SetCrosshairs(true, "Spell");
                    }
                    else if (element == "All")// Destroy Full X Element
                    {
                        SetCrosshairs(true, "Spell");
                        grid.DestroyRune(9, "All");
                    }
                    else
                    {
                        if (fullElemDestSpellsCoolingdown == false)
                        {
                            grid.DestroyAllElem(element);
                            gameSettings.AddToBigSpellStats(element);
                            if (element == "Air")
                            {
                                StartCoroutine(RainTimer());
                            }
                            StartCoroutine(CooldownBigSpells());
                            UseSpell();
                        }
                    }
                    break;

                case "Shuffle":
                    // A Cnt of 0 shuffles the whole grid and shows a whirlwind at a fixed world
                    // position. A non-zero Cnt reuses DestroyRune with "Shuffle" as the element
                    // for a targeted shuffle.
                    if (count == 0)// Shuffle Whole Grid
                    {
                        path = MasterConstList.ResourcePaths.GetRunePrefabByName("Whirlwind");
                        Vector3 offset = new Vector3(7.58f, -0.34f, 4.9f);

                        // Instantiate a whirlwind inside of the player's inner - mouth area
                        GameObject prefab = (GameObject)Resources.Load(path);
                        Instantiate(prefab, offset, Quaternion.Euler(180, 180, 90));
                        grid.ShuffleRunes(count);
                        UseSpell();
                    }
                    else
                    {
                        SetCrosshairs(true, "Spell");
                        grid.DestroyRune(9, "Shuffle");
                    }
                    break;

                case "Unearth":
                    grid.Unearth(4);
                    UseSpell();
                    break;

                case "Heal":
                    path = MasterConstList.ResourcePaths.GetRunePrefabByName("Healing Rain");
                    location = new Vector3(8.0f, -0.27f, 6.0f);
                    orientation = new Vector3(-90f, 0.0f, 0.0f);

                    GameObject rainPrefab = (GameObject)Resources.Load(path);
                    Instantiate(rainPrefab, location, Quaternion.Euler(orientation));

                    // Heals a tenth of the tower's MaxHealth, for example 25 when MaxHealth is
                    // 250.
                    RainbowTower.OnHeal(RainbowTower.MaxHealth/10);
                    UseSpell();
                    break;

                case "Push":
                    UseSpell();

                    location = new Vector3(13.0f, 0.0f, 12.0f);
                    orientation = new Vector3(0, -90.0f, 90.0f);

                    //Gale animation
                    path = MasterConstList.ResourcePaths.GetRunePrefabByName("Gale");
                    Instantiate(Resources.Load(path), location, Quaternion.Euler(orientation));

                    // Only mobs at x of -12 or more are pushed. Mobs without a MobMovement throw,
                    // and the empty catch skips them; bosses are pushed wherever they are.
                    GameObject[] mobs = GameObject.FindGameObjectsWithTag("Mob");

                    foreach (GameObject mob in mobs)
                    {
                        try
                        {
                            if (mob.transform.position.x >= -12.0f)
                            {
                                mob.GetComponent<MobMovement>().PushMob();
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }

                    GameObject[] bosses = GameObject.FindGameObjectsWithTag("Boss");

                    foreach (GameObject boss in bosses)
                    {
                        try
                        {
                            boss.GetComponent<BossMainAI>().Push();
                        }
                        catch (System.Exception)
                        {
                        }
                    }

                    break;

                default:
                    Debug.Log("Error: ToolbarButton() in ToolbarFuncs.cs");
                    break;

            }//end switch statment

            // At tutorial step 20, casting the spell named Gust tells the tutorial rat that it was
            // used.
            if(gameSettings.tutorialProgression == 20 && getToolbarButton(buttonNumber) == "Gust")
            {
                GameObject.FindWithTag("Teeny Giant Rat").GetComponent<TeenyGiantRat>().GustUsed();
            }

        }//end if
        else // For Gears
        {
            // You can't use a spell if there is already a powered up spell anywhere but the slot, gear is empty or tutorial progression is on panel that says explicityl otherwise.
            if ((activeGear != string.Empty && gameSettings.tutorialProgression != 15) || gameSettings.GearButtons[buttonNumber - 6] == string.Empty)
            {
                return;
            }

            // activeButton now holds the gear slot 0-5, which GearUsed needs later.
            crosshairsReady = false;
            activeButton = buttonNumber - 6;

            activeGear = gameSettings.GearButtons[activeButton];

            // A Grenado becomes an object that follows the mouse; every other gear shows the white
            // waiting crosshairs until Update places it.
            if (activeGear == "Grenado")
            {
                SetGrenado(true);
            }
            else
            {
                SetCrosshairs(true, "Waiting");
            }

        }//end else

    }//end Button

    public void GearUsed()
    {
        // Stock drops by one per use, and the slot is emptied when the count reaches 0; the gear's
        // index is taken before that, as an emptied slot no longer names it.
        int gearIndex = gameSettings.GetGearIndex(gameSettings.GearButtons[activeButton]);
        // With a stock of 1, the count falls to 0 and SetToolbarButton empties slot
        // activeButton+6, which also saves. The stats are then updated and saved again.
        gameSettings.userSettings.stockpiledGear[gearIndex]--;

        if (gameSettings.userSettings.stockpiledGear[gearIndex] == 0)
        {
            SetToolbarButton(activeButton + 6, string.Empty, 0);
        }
        gameSettings.userSettings.individualGearUsed[gearIndex]++;
        gameSettings.userSettings.totalGearUsed++;
        gameSettings.gearUsed_ELS++;

        gameSettings.SaveGameData();
    }

    /// <summary>
    /// buttonNumber here is 0-based (0-5 spells, 6-11 gear), unlike ToolbarButton. An empty name
    /// clears the slot.
    /// </summary>
    public void SetToolbarButton(int buttonNumber, string name, int enterMatchesMade)
    {
        if (buttonNumber < 6)
        {
            if (name == string.Empty)
            {
                // Clearing sets the maximum to 0 but leaves matchesMade. The next AddMatches then
                // clamps it down to 0: a charge of 5 becomes 0.
                gameSettings.SpellButtons[buttonNumber] = name;
                SpellStrings[buttonNumber] = name;
                maxMatches[buttonNumber] = 0;
                gameSettings.SaveGameData();
                return;
            }

            // A spell can occupy only one slot. Any other slot holding it is cleared and loses its
            // charge and charge target.
            for (int counter = 0; counter < 6; counter++)
            {
                if (SpellStrings[counter] == name)
                {
                    SpellStrings[counter] = string.Empty;
                    gameSettings.SpellButtons[counter] = string.Empty;
                    gameSettings.userSettings.activeSpellMatches[counter] = 0;
                    matchesMade[counter] = 0;
                    maxMatches[counter] = 0;
                }
            }

            gameSettings.SpellButtons[buttonNumber] = name;
            SpellStrings[buttonNumber] = name;
            gameSettings.userSettings.activeSpellMatches[buttonNumber] = enterMatchesMade;
            matchesMade[buttonNumber] = enterMatchesMade;
            // The new slot takes the given charge, and its maximum comes from the spell table.
            maxMatches[buttonNumber] = spell.FindSpellByName(SpellStrings[buttonNumber]).Matches;

        }
        else
        {
            if (name == string.Empty)
            {
                gameSettings.GearButtons[buttonNumber - 6] = name;
                GearStrings[buttonNumber - 6] = name;
                gameSettings.SaveGameData();
                return;

            }

            // Gear follows the same one-slot rule as spells, without any charge to reset.
            for (int counter = 0; counter < 6; counter++)
            {
                if (GearStrings[counter] == name)
                {
                    GearStrings[counter] = string.Empty;
                    gameSettings.GearButtons[counter] = string.Empty;
                }
            }

            gameSettings.GearButtons[buttonNumber - 6] = name;
            GearStrings[buttonNumber - 6] = name;
        }

        gameSettings.SaveGameData();

    }//end SetButton

    /// <summary>
    /// Valid indices are 0-11; 0-5 read the spell names and 6-11 the gear names.
    /// </summary>
    public string getToolbarButton(int buttonNumber)
    {
        if (buttonNumber < 6)
        {
            return SpellStrings[buttonNumber];
        }
        else
        {
            return GearStrings[buttonNumber - 6];
        }

    }//end getButton

    /// <summary>
    /// Checks spell then gear at each index and returns the first match as a 0-11 slot, or -1 when
    /// not found. An empty name matches the first empty slot.
    /// </summary>
    public int getToolbarButton(string name)
    {
        for (int i = 0; i < 6; i++)
        {
            if (SpellStrings[i] == name) return i;
            else if (GearStrings[i] == name) return i + 6;
        }

        return -1;

    }//end getButton()

    public string ActiveGear
    {
        get
        {
            return this.activeGear;
        }
        set
        {
            this.activeGear = value;
        }
    }

    /// <summary>
    /// Adds the same amount to every slot and caps each at its maximum. With a charge of 7, a
    /// maximum of 8 and an amount of 3, the sum is 10, capped to 8; empty slots stay at 0.
    /// </summary>
    public void AddMatches(int amount)
    {
        for (int counter = 0; counter < 6; counter++)
        {
            matchesMade[counter] += amount;

            if (matchesMade[counter] > maxMatches[counter])
            {
                matchesMade[counter] = maxMatches[counter];
            }

            gameSettings.userSettings.activeSpellMatches[counter] = matchesMade[counter];

            // At tutorial step 19, a Gust slot becoming full advances the tutorial.
            if (gameSettings.tutorialProgression == 19 && gameSettings.SpellButtons[counter] == "Gust" && 
                matchesMade[counter] == maxMatches[counter])
            {
                GameObject.FindWithTag("Waves").GetComponent<Waves>().Tutorial(gameSettings.IncreaseTutProgression());
            }
        }

        gameSettings.SaveGameData();

    }//end AddMatches

    /// <summary>
    /// Mouse position shared between the hold and release halves of SetGrenado.
    /// </summary>
    private Vector3 mousePos;

    public float maxTooltipTimer = 1.5f;
    private float tooltipTime;
    private string lastTooltip;

    private static Dictionary<string, int> dm;

    private static Dictionary<string, int> dn;

    public void HelpButtonPressed()
    {
        int progression = gameSettings.tutorialProgression;

        // Help opens only while tutorialProgression is -1; any other value ignores the press.
        if (progression != -1)
        {
            return;
        }

        int lvl = Application.loadedLevel;

        // The wave is paused only when the loaded scene number equals MainMenu.
        if (lvl == (int)MasterConstList.sceneNum.MainMenu)
        {
            GameObject wavesObject = GameObject.FindWithTag("Waves");
            Waves waves = (Waves)wavesObject.GetComponent("Waves");
            waves.PauseWave(true);
        }

        HelpWindowPanel.gameObject.SetActiveRecursively(true);
    }
}
