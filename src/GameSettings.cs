/*
 * Keeps one player-settings object alive across scene loads. It holds the active user's UserInfo,
 * the six spell and gear button slots, the tutorial step and the end-of-level counters. Awake
 * reads the user list from users.xml and then loads the first user's XML file, or creates one.
 * Game events such as kills, gold, gems and purchases then add to UserInfo counters and push gold
 * and XP to the toolbar. SaveGameData copies the tutorial step and button slots into UserInfo
 * before writing persistentDataPath/<characterName>.xml, and LoadGameData reverses that copy. The
 * first entry of allUsernames is the active user, and a lone "Guest" entry stands for having no
 * users.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using MasterConstList;
using MasterSpellsList = MasterConstList.MasterSpellsList;
using MasterGearList = MasterConstList.MasterGearList;

/// <summary>
/// Awake marks this object with DontDestroyOnLoad, so a single instance carries user data and
/// statistics from menu to battle and back.
/// </summary>
public class GameSettings : MonoBehaviour
{
    private const bool DevBuild = false;
    /// <summary>
    /// LoadUsernames, LoadGameData and DeleteUsername each replace this with a new object, so other
    /// code should not hold on to an old reference.
    /// </summary>
    public UserInfo userSettings = new UserInfo();
    public int currentWave = 1;
    /// <summary>
    /// Only positive values advance in IncreaseTutProgression, so -1 stays put until ResetCurrent
    /// sets it back to 1.
    /// </summary>
    public int tutorialProgression = 1; //-1 is no tutorial
    public bool PellaRaBuild;
    /// <summary>
    /// Awake sets it false only for the web player; other code reads it through IsStandAloneBuild.
    /// </summary>
    private bool StandAloneBuild; //keeping track of whether or not it's a standalone build
    
    /// <summary>
    /// Holds the loaded scene index, which is not the game level kept in userSettings.level.
    /// </summary>
    private int level;
    /// <summary>
    /// While false, OnLevelWasLoaded looks up the toolbar again on each Battlefield or Spellbook
    /// load.
    /// </summary>
    private bool toolbarSet = false;

    // user settings variables 
    public string[] allUsernames;
    public string activeUsername;

    // references to other scripts 
    private ToolbarScript toolbar;
    /// <summary>
    /// Found only when the Battlefield scene loads, and UpdateScreen uses it only in that scene.
    /// </summary>
    private NGUIBattleFieldUIScript battlefieldUI;

    // close everything once we are complete
    public bool playClicked = false;

    // buttons for spells selection
    public string[] SpellButtons;
    /// <summary>
    /// Six slots each, and an empty string marks an unused slot. Save and load copy them index by
    /// index into userSettings.spellButtons and gearButtons, so those arrays need at least six
    /// entries.
    /// </summary>
    public string[] GearButtons;
    public System.Collections.Generic.List<string> PassiveSpellsObtained;

    // battle field settings variables 
    public int currentHealth = 0;
    public bool loser = false;

    // end level stats
    public int xpEarned_ELS = 0;
    /// <summary>
    /// These per-level counters are not written into UserInfo. ResetEndLevelStats zeroes them in
    /// Awake.
    /// </summary>
    public int goldGained_ELS = 0;
    public int monstersDefeated_ELS = 0;
    public int matchesMade_ELS = 0;
    public int match4s_ELS = 0;
    public int match5s_ELS = 0;
    public int match6s_ELS = 0;
    public int match7s_ELS = 0;
    public int damageTaken_ELS = 0;
    public int amountHealed_ELS = 0;
    public int spellsCast_ELS = 0;
    public int gearUsed_ELS = 0;
    /// <summary>
    /// IncreaseEndLevelStatsByName overwrites this value instead of adding to it, and the value it
    /// receives is an int.
    /// </summary>
    public float completionTime_ELS = 0;
    public int scrollsFound_ELS = 0;
    public int scrollsDropped_ELS = 0;
    public int goldSeen_ELS = 0;
    public int goldPickedUp_ELS = 0;

    /// <summary>
    /// Update increments this once per frame while calculatingFPS is set, so after FPSTimer's
    /// one-second window it equals the frame count for that second.
    /// </summary>
    public int framesPerSecond;
    /// <summary>
    /// Derived as 1 / framesPerSecond when a sample ends, e.g. 50 frames gives 0.02.
    /// </summary>
    public float secondsPerFrame;
    bool calculatingFPS;

    /// <summary>
    /// Sets up the build flag and empty button slots, then picks the active user and either loads
    /// that user's file or writes a fresh guest file.
    /// </summary>
    void Awake()
    {
        // Without this, the stats and the loaded user would be lost on every scene change.
        DontDestroyOnLoad(this);
        
        // Standalone is the default, and only the web player clears it.
        StandAloneBuild = true;

        if (Application.isWebPlayer)
        {
            StandAloneBuild = false;
        }
        
        // setup buttons arrays 
        SpellButtons = new string[6];
        // SaveGameData and LoadGameData loop over SpellButtons.Length and use the same index into
        // GearButtons, so both arrays must keep the same length.
        GearButtons = new string[6];
        PassiveSpellsObtained = new System.Collections.Generic.List<string>();
        toolbarSet = false;

        // Fills every slot with an empty string so that copies into UserInfo never carry nulls.
        for (int x = 0; x < SpellButtons.Length; x++)
        {
            SpellButtons[x] = string.Empty;
            GearButtons[x] = string.Empty;
        }

        // Records the starting scene, because OnLevelWasLoaded does not run for the first scene.
        level = Application.loadedLevel;

        // Leaves allUsernames filled and userSettings as a fresh UserInfo that carries only the
        // first user's name.
        LoadUsernames();
        
        //Check if there are any users to load
        if (allUsernames.Length > 1 && allUsernames[0] == "Guest")
        {
            // A guest ahead of real users is dropped. For example, ["Guest","UserA"] deletes
            // Guest.xml, leaves ["UserA"] and loads UserA through ChangeUsername.
            DeleteUsername();
        }

        // A real first user is loaded from file. A guest or a blank name instead gets the current
        // defaults saved under that name.
        if (allUsernames[0] != "Guest" && allUsernames[0] != string.Empty)
        {
            Debug.Log(allUsernames[0]);
            LoadGameData();
            tutorialProgression = userSettings.tutorialProgression;
        }
        else
        {
            //if there are no users to load, save the new user info to file
            userSettings.characterName = allUsernames[0];
            SaveGameData();
        }
        // Starts the session with all end-of-level counters at zero.
        ResetEndLevelStats();
    }

    /// <summary>
    /// Takes the first one-second FPS sample. OnLevelWasLoaded starts a new one after each later
    /// scene load.
    /// </summary>
    void Start()
    {
        StartCoroutine(FPSTimer());
    }

    void Update()
    {
        // The splash scene skips both frame counting and the level-skip keys.
        if (Application.loadedLevelName == "Splash")
        {
            return;
        }

        if (this.calculatingFPS)
        {
            this.framesPerSecond += 1;
        }

        
        // Level skipping with the arrow keys is offered only once gameCompleted[2] is set, only
        // on scenes 2 and 3 (where the toolbar is), and only for keys the player has not bound
        // to something else.
        if (Input.anyKeyDown && (Application.loadedLevel == (int)sceneNum.Battlefield || Application.loadedLevel == (int)sceneNum.Spellbook) && userSettings.gameCompleted[2])
        {
            // Each arrow key also needs gameCompleted[0] or [1]. A move ends the tutorial, saves,
            // and reloads Battlefield so the new level starts at once. Up adds 1 with a cap of 90,
            // so 90 stays 90.
            if (Input.GetKeyDown(KeyCode.UpArrow) && !userSettings.IsKeySet(KeyCode.UpArrow))
            {
                if (userSettings.gameCompleted[0] || userSettings.gameCompleted[1])
                {
                    userSettings.level++;
                    if (userSettings.level > 90)
                    {
                        userSettings.level = 90;
                    }
                    tutorialProgression = -1;
                    SaveGameData();
                    Application.LoadLevel("Battlefield");
                }
            }
            // Down subtracts 1 with a floor of 3, so level 3 stays at 3.
            if (Input.GetKeyDown(KeyCode.DownArrow) && !userSettings.IsKeySet(KeyCode.DownArrow))
            {
                if (userSettings.gameCompleted[0] || userSettings.gameCompleted[1])
                {
                    userSettings.level--;
                    if (userSettings.level < 3)
                    {
                        userSettings.level = 3;
                    }
                    tutorialProgression = -1;
                    SaveGameData();
                    Application.LoadLevel("Battlefield");
                }
            }
            // Right adds 10 and then caps, so 85 becomes 95 and is clamped to 90.
            if (Input.GetKeyDown(KeyCode.RightArrow) && !userSettings.IsKeySet(KeyCode.RightArrow))
            {
                if (userSettings.gameCompleted[0] || userSettings.gameCompleted[1])
                {
                    userSettings.level += 10;
                    if (userSettings.level > 90)
                    {
                        userSettings.level = 90;
                    }
                    tutorialProgression = -1;
                    SaveGameData();
                    Application.LoadLevel("Battlefield");
                }
            }
            // Left subtracts 10 and then floors, so 8 becomes -2 and is raised to 3.
            if (Input.GetKeyDown(KeyCode.LeftArrow) && !userSettings.IsKeySet(KeyCode.LeftArrow))
            {
                if (userSettings.gameCompleted[0] || userSettings.gameCompleted[1])
                {
                    userSettings.level -= 10;
                    if (userSettings.level < 3)
                    {
                        userSettings.level = 3;
                    }
                    tutorialProgression = -1;
                    SaveGameData();
                    Application.LoadLevel("Battlefield");
                }
            }
        }
    }

    /// <summary>
    /// Unity calls this with the new scene index. It records the index, restarts the FPS sample and
    /// shows the cursor before wiring scene objects.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        this.level = level;
        StartCoroutine(FPSTimer());
        Screen.showCursor = true;

        if (level == (int)sceneNum.Battlefield || level == (int)sceneNum.Spellbook)
        {
            if (!this.toolbarSet)
            {
                // This needs an object tagged Toolbar in both the Battlefield and Spellbook
                // scenes. Without one, toolbarObj is null and GetComponent throws.
                GameObject toolbarObj = GameObject.FindWithTag("Toolbar");
                this.toolbar = (ToolbarScript)toolbarObj.GetComponent("ToolbarScript");
                // The toolbar loads its own settings first and is then given the current XP and
                // gold, which UpdateToolbar keeps in step afterwards.
                this.toolbar.LoadGameSettings();
                this.toolbar.currentEXP = this.userSettings.currentXP;
                this.toolbar.currentGold = this.userSettings.currentGold;
            }
            if (level == (int)sceneNum.Battlefield)
            {
                // The battlefield UI script sits on the object tagged MainCamera.
                GameObject battlefieldUIObj = GameObject.FindWithTag("MainCamera");
                this.battlefieldUI = (NGUIBattleFieldUIScript)battlefieldUIObj.GetComponent("NGUIBattleFieldUIScript");
                // On Easy at level 3, gold is set to 500 on every Battlefield load, not added.
                if (userSettings.difficulty == "Easy" && userSettings.level == 3)
                {
                    userSettings.currentGold = 500;
                }
            }

            if (level == (int)sceneNum.Spellbook)
            {
                // Shows the game level in the LevelLbl label, which must exist in the Spellbook
                // scene.
                GameObject.Find("LevelLbl").GetComponent<UILabel>().text = userSettings.level.ToString();
            }
        }
    }

    public bool IsStandAloneBuild
    {
        get { return this.StandAloneBuild; }
    }
    
    /// <summary>
    /// Zeroes the counter, lets Update count frames for one second, then derives secondsPerFrame.
    /// With zero frames, 1f / 0 gives float infinity and does not throw.
    /// </summary>
    IEnumerator FPSTimer()
    {
        this.framesPerSecond = 0;
        this.calculatingFPS = true;
        yield return new WaitForSeconds(1);
        this.calculatingFPS = false;
        this.secondsPerFrame = 1f / this.framesPerSecond;
    }
    /// <summary>
    /// Waits one second and then starts a fresh FPSTimer sample.
    /// </summary>
    IEnumerator NextFPSCheck()
    {
        yield return new WaitForSeconds(1);
        StartCoroutine(FPSTimer());
    }

    void OnApplicationQuit()
    {
        // Writes the active user's file on quit.
        SaveGameData();
    }

    void OnDestroy()
    {
        // Also saves when the object is destroyed without a quit, as CloseTutorial does from the
        // main menu.
        SaveGameData();
    }

    /// <summary>
    /// Marks every mob's scroll as found and saves. The loop runs over All_Mob_Names, so
    /// beastScrolls must be at least that long.
    /// </summary>
    void GetAllScrolls()
    {
        for (int z = 0; z < MobNameConstants.All_Mob_Names.Length; ++z)
        {
            userSettings.beastScrolls[z] = true;
        }
        SaveGameData();
    }


    // Methods that the scene uses, and calls

    public void SaveGameData()
    {
        // UserInfo.Save writes only what UserInfo holds, so the tutorial step and the button slots
        // are copied in first. Otherwise they would be lost on reload.
        userSettings.tutorialProgression = this.tutorialProgression;
        for (int x = 0; x < SpellButtons.Length; x++)
        {
            userSettings.spellButtons[x] = SpellButtons[x];
            userSettings.gearButtons[x] = GearButtons[x];
        }
        // The file is named after the user, e.g. persistentDataPath/Guest.xml. Renaming
        // characterName before a save therefore writes to another file.
        userSettings.Save(Application.persistentDataPath + "/" + userSettings.characterName + ".xml");
    }

    /// <summary>
    /// Moves the current user to the front of allUsernames, saves the list, then reads that user's
    /// file. For example, ["A","B","C"] with B active becomes ["B","A","C"]. characterName must
    /// already be in the list: IndexOf would give -1 and RemoveAt would throw.
    /// </summary>
    public void LoadGameData()
    {
        System.Collections.Generic.List<string> users = new System.Collections.Generic.List<string>();
        users.AddRange(allUsernames);
        users.RemoveAt(users.IndexOf(userSettings.characterName));
        users.Insert(0, userSettings.characterName);
        allUsernames = users.ToArray();
        UserInfo.SaveAllUsers(Application.persistentDataPath + "/users.xml", allUsernames);
        var path = Application.persistentDataPath + "/" + userSettings.characterName + ".xml";
        string curUser = userSettings.characterName;
        // Load yields null when the file cannot be read. In that case a non-empty name gets a
        // fresh UserInfo saved under it, and the method runs again. The second pass leaves the
        // list order as it is and reads the file just written.
        userSettings = UserInfo.Load(path);
        if (userSettings == null)
        {
            if (curUser.Length > 0)
            {
                userSettings = new UserInfo();
                userSettings.characterName = curUser;
                userSettings.Save(path);
                LoadGameData();
                return;
            }
        }
        // Copies the saved tutorial step and button slots back into the fields the scenes use.
        this.tutorialProgression = userSettings.tutorialProgression;
        for (int x = 0; x < SpellButtons.Length; x++)
        {
            SpellButtons[x] = userSettings.spellButtons[x];
            GearButtons[x] = userSettings.gearButtons[x];
        }
    }

    /// <summary>
    /// Reads users.xml and sets userSettings to a fresh UserInfo named after the first entry. The
    /// file itself is read later by LoadGameData.
    /// </summary>
    public void LoadUsernames()
    {
        string path = Application.persistentDataPath + "/users.xml";
        allUsernames = UserInfo.LoadAllUsers(path);
        // LoadAllUsers reports failure with a first entry of "_Error". The list then becomes a
        // lone Guest.
        if (allUsernames[0] == "_Error")
        {
            allUsernames = new string[1] { "Guest" };
            userSettings = new UserInfo();
            userSettings.characterName = "Guest";
        }
        else
        {
            userSettings = new UserInfo();
            userSettings.characterName = allUsernames[0];
        }
    }

    /// <summary>
    /// Adds a user at the front of the list and makes it active. A name already in the list, with
    /// exact and case-sensitive match, returns false with no change. Fullscreen, key bindings and
    /// rune sound are kept from the previous user.
    /// </summary>
    public bool CreateNewUsername(string username)
    {
        bool fullScreen = userSettings.fullscreenOn;
        KeyCode[] keyBindings = userSettings.primeKeyBindings;
        bool runeSoundOn = userSettings.runeSoundOn;
        if (this.allUsernames.Contains(username))
        {
            return false;
        }
        // A real user is saved and then reset, so the new name starts from reset progress. A guest
        // is not reset, so the guest's current progress carries over to the new name.
        if (userSettings.characterName != "Guest")
        {
            SaveGameData();
            ResetCurrent(false);
        }
        System.Collections.Generic.List<string> users = new System.Collections.Generic.List<string>();
        users.AddRange(allUsernames);
        // The new name goes first so it becomes the active user, and Guest leaves the list once a
        // real user exists.
        users.Insert(0, username);
        if (users.Contains("Guest"))
        {
            users.Remove("Guest");
        }
        allUsernames = users.ToArray();
        UserInfo.SaveAllUsers(Application.persistentDataPath + "/users.xml", allUsernames);
        // The guest's file is removed because Guest is no longer in the list.
        string userFile = Application.persistentDataPath + "/Guest.xml";
        if (File.Exists(userFile))
        {
            File.Delete(userFile);
        }
        userSettings.characterName = username;
        userSettings.version = MainMenuScript.GetVersion();
        userSettings.fullscreenOn = fullScreen;
        userSettings.primeKeyBindings = keyBindings;
        userSettings.runeSoundOn = runeSoundOn;
        // Saving first writes the new user's file, so the LoadGameData that follows finds it and
        // rewrites users.xml with this user first.
        SaveGameData();
        LoadGameData();
        return true;
    }

    /// <summary>
    /// Switches the active user by name. The name must be in allUsernames because LoadGameData
    /// removes it by index.
    /// </summary>
    public void ChangeUsername(string username)
    {
        userSettings.characterName = username;
        LoadGameData();
    }

    /// <summary>
    /// Deletes the first user's file and removes the user from the list, then activates the new
    /// first entry. For example, ["A","B"] leaves ["B"] with B loaded. A lone ["A"] becomes
    /// ["Guest"], and a fresh Guest.xml is written and then loaded.
    /// </summary>
    public void DeleteUsername()
    {
        int usersLen = allUsernames.Length;
        File.Delete(Application.persistentDataPath + "/" + allUsernames[0] + ".xml");
        System.Collections.Generic.List<string> users = new System.Collections.Generic.List<string>();
        users.AddRange(allUsernames);
        users.RemoveAt(0);
        if (usersLen == 1)
        {
            allUsernames = new string[1] { "Guest" };
            userSettings = new UserInfo();
            userSettings.characterName = "Guest";
            userSettings.Save(Application.persistentDataPath + "/Guest.xml");
        }
        else
        {
            allUsernames = users.ToArray();
        }
        UserInfo.SaveAllUsers(Application.persistentDataPath + "/users.xml", allUsernames);
        ChangeUsername(allUsernames[0]);
    }

    /// <summary>
    /// Picks a reset mode by string, and any other string changes nothing. UpdateScreen runs
    /// afterwards in every case.
    /// </summary>
    public void ClearGameData(string amount)
    {
        switch (amount)
        {
            case "Username":
                DeleteUsername();
                break;
            case "GameOver":
                // On Uber a game over costs one level, with a floor of 0, and 90 percent of XP and
                // gold by integer division. For example, 1234 gold becomes 123.
                if (userSettings.difficulty == "Uber")
                {
                    userSettings.level--;
                    if (userSettings.level < 0)
                    {
                        userSettings.level = 0;
                    }
                    userSettings.currentXP /= 10;
                    userSettings.currentGold /= 10;
                }
                // Each game over restarts at wave 1 and is saved at once.
                this.userSettings.gameOvers++;
                this.userSettings.wave = 1;
                this.currentHealth = 0;
                SaveGameData();
                break;
            case "All Users":
                // Deletes each listed user's file and then the list file itself.
                foreach (string name in allUsernames)
                {
                    File.Delete(Application.persistentDataPath + "/" + name + ".xml");
                }
                File.Delete(Application.persistentDataPath + "/users.xml");
                // Every file is deleted, so the list starts again with a fresh guest, as on a
                // first start; LoadGameData writes the guest's file and the list.
                allUsernames = new string[1] { "Guest" };
                userSettings.characterName = "Guest";
                LoadGameData();
                break;
        }
        UpdateScreen();
    }

    /// <summary>
    /// Clears progress through UserInfo.Reset, empties the button slots and restarts the tutorial.
    /// The name is restored afterwards, so the next save still writes the same user's file. Here
    /// level is the scene field, not userSettings.level.
    /// </summary>
    public void ResetCurrent(bool runOnly)
    {
        string curUser = userSettings.characterName;
        userSettings.Reset(runOnly);
        for (int x = 0; x < SpellButtons.Length; x++)
        {
            GearButtons[x] = string.Empty;
            SpellButtons[x] = string.Empty;
        }
        this.tutorialProgression = 1;
        this.currentWave = 1;
        this.level = 1;
        userSettings.characterName = curUser;
    }

    /// <summary>
    /// Only Regular kills count toward monstersDefeated_ELS, while bosses go to bossKills only.
    /// Every kill adds to that mob's kill count and its XP, then updates the toolbar.
    /// </summary>
    public void MobDied(string mobClass, string mobType, string mobName, int xpGained)
    {
        if (mobType == "Regular") { userSettings.mobKills++; monstersDefeated_ELS++; }
        else if (mobType == "Boss") { userSettings.bossKills++; }
        userSettings.individualMobKills[MobNameConstants.FindIndexOfMobByName(mobName)]++;
        userSettings.totalXP += xpGained;
        userSettings.currentXP += xpGained;
        xpEarned_ELS += xpGained;
        UpdateToolbar();
    }

    public void DamageDelt(string mobName, int amount)
    {
        // Keeps a running total of damage per mob, indexed by the same mob lookup as the kill
        // counts.
        userSettings.totalDamageEachMobHasDelt[MobNameConstants.FindIndexOfMobByName(mobName)] += amount;
    }

    /// <summary>
    /// Types 1 to 4 are gold stacks counted in goldTiers[type-1], so type 3 lands in goldTiers[2].
    /// Type 5 is coins and 6 is treasure chests. Any type of 5 or above also counts as gold from
    /// runes. A type of 0 or less would index -1 and throw.
    /// </summary>
    public void AddGold(int amount, int type)
    {
        userSettings.currentGold += amount;
        userSettings.totalGold += amount;
        goldGained_ELS += amount;
        if (type < 5)
        {
            userSettings.goldTiers[type-1]++;
            goldPickedUp_ELS++;
            userSettings.goldStacksPillaged++;
        }
        else if (type >= 5)
        {
            userSettings.goldFromRunes += amount;
            if (type == 5)
            {
                userSettings.coinsFound++;
                userSettings.goldFromCoins += amount;
            }
            else if (type == 6)
            {
                userSettings.treasureChestsFound++;
                userSettings.goldFromTreasureChests += amount;
            }
        }
        UpdateToolbar();
    }

    /// <summary>
    /// Random.Range with ints excludes the top value, so Fire adds 25 to 100 and Earth 1 to 10. The
    /// float range for Air includes both ends. Other names add nothing.
    /// </summary>
    public void AddToBigSpellStats(string spellName)
    {
        switch (spellName)
        {
            case "Fire":
                userSettings.treesBurntDown += UnityEngine.Random.Range(25, 101);
                break;
            case "Water":
                userSettings.mosquitosSpawned += UnityEngine.Random.Range(100, 1001);
                break;
            case "Air":
                userSettings.inchesRainfall += UnityEngine.Random.Range(.5f, 1.5f);
                break;
            case "Earth":
                userSettings.housesDestroyed += UnityEngine.Random.Range(1, 11);
                break;
        }
    }

    /// <summary>
    /// Gem XP counts toward current, total and this level's XP, and the gem tally grows by one per
    /// call.
    /// </summary>
    public void XPFromGems(int amount)
    {
        userSettings.currentXP += amount;
        userSettings.totalXP += amount;
        xpEarned_ELS += amount;
        userSettings.gemsFound += 1;
        userSettings.XPFromGems += amount;
        UpdateToolbar();
    }

    /// <summary>
    /// Every heal counts toward totals. Only the "Rune" type also adds to rune health and the rune
    /// count.
    /// </summary>
    public void AddHealth(int amount, string type)
    {
        userSettings.totalHealed += amount;
        amountHealed_ELS += amount;
        if (type == "Rune")
        {
            userSettings.healthFromRunes += amount;
            userSettings.healthRunesFound++;
        }
    }

    /// <summary>
    /// The per-element slots are 0 Fire, 1 Water, 2 Void, 3 Earth and 4 Air. An unknown element
    /// still counts toward the total.
    /// </summary>
    public void RuneDestroyed(string elem)
    {
        userSettings.totalRunesDestroyed++;
        switch (elem)
        {
            case "Fire":
                userSettings.individualRunesDestroyed[0]++;
                break;
            case "Water":
                userSettings.individualRunesDestroyed[1]++;
                break;
            case "Void":
                userSettings.individualRunesDestroyed[2]++;
                break;
            case "Earth":
                userSettings.individualRunesDestroyed[3]++;
                break;
            case "Air":
                userSettings.individualRunesDestroyed[4]++;
                break;
        }
    }

    /// <summary>
    /// A spell already owned returns true without charging, and too little XP returns false.
    /// Otherwise the spell is marked, paid for and saved. The name sets the cost and idx sets the
    /// flag, so both must refer to the same spell.
    /// </summary>
    public bool BuySkill(string name, int idx)
    {
        MasterSpellsList.Spells msl = new MasterSpellsList.Spells();
        if (HaveSkill(idx))
        {
            return true;
        }
        if (userSettings.currentXP < msl.FindSpellByName(name).XPCost)
        {
            return false;
        }
        userSettings.individualSpellsObtained[idx] = true;
        userSettings.obtainedSpells++;
        userSettings.currentXP -= msl.FindSpellByName(name).XPCost;
        SaveGameData();
        UpdateToolbar();
        return true;
    }

    /// <summary>
    /// Names ending in "Mastery" can be bought to rank 10, and others to rank 5. The next rank
    /// costs PassiveCost(rank + 1) and needs a level from PassiveAvailable. Excellency ranks 1 to 5
    /// use entries 1 to 5, and Mastery ranks 1 to 10 use entries 6 to 15.
    /// </summary>
    public bool BuyPassiveSkill(string name)
    {
        MasterSpellsList.Spells msl = new MasterSpellsList.Spells();
        string passiveID = "Excellency";
        int maxBought = 5;
        if (Regex.Match(name, "Mastery$").Success)
        {
            passiveID = "Mastery";
            maxBought = 10;
        }
        if (HavePassiveSkill(name) == maxBought)
        {
            return false;
        }
        if (userSettings.currentXP < msl.FindSpellByName(name).PassiveCost(HavePassiveSkill(name) + 1))
        {
            return false;
        }
        if (passiveID == "Mastery")
        {
            // For example, with no Fire Mastery yet, the level must reach PassiveAvailable(6).
            int available = MasterSpellsList.Spells.PassiveAvailable(HavePassiveSkill(name) + 6);
            if (userSettings.level < available)
            {
                return false;
            }
        }
        else if (passiveID == "Excellency")
        {
            int available = MasterSpellsList.Spells.PassiveAvailable(HavePassiveSkill(name) + 1);
            if (userSettings.level < available)
            {
                return false;
            }
        }
        switch (name)
        {
            case "Air Excellency":
                userSettings.passiveSpellsObtained[0]++;
                break;
            case "Earth Excellency":
                userSettings.passiveSpellsObtained[1]++;
                break;
            case "Fire Excellency":
                userSettings.passiveSpellsObtained[2]++;
                break;
            case "Water Excellency":
                userSettings.passiveSpellsObtained[3]++;
                break;
            case "Air Mastery":
                // A Mastery is sold only after the matching Excellency reaches its cap of 5.
                if (HavePassiveSkill("Air Excellency") != 5)
                {
                    return false;
                }
                userSettings.passiveSpellsObtained[4]++;
                break;
            case "Earth Mastery":
                if (HavePassiveSkill("Earth Excellency") != 5)
                {
                    return false;
                }
                userSettings.passiveSpellsObtained[5]++;
                break;
            case "Fire Mastery":
                if (HavePassiveSkill("Fire Excellency") != 5)
                {
                    return false;
                }
                userSettings.passiveSpellsObtained[6]++;
                break;
            case "Water Mastery":
                if (HavePassiveSkill("Water Excellency") != 5)
                {
                    return false;
                }
                userSettings.passiveSpellsObtained[7]++;
                break;
            default:
                return false;
        }
        userSettings.obtainedSpells++;
        // The count has already gone up, so this charges the same rank's cost the XP check used.
        // For example, owning 2 checks PassiveCost(3), raises the count to 3 and charges
        // PassiveCost(3).
        userSettings.currentXP -= msl.FindSpellByName(name).PassiveCost(HavePassiveSkill(name));
        UpdateToolbar();
        SaveGameData();
        return true;
    }

    /// <summary>
    /// Checks gold against the listed cost, bumps the stock slot, then charges, updates the toolbar
    /// and saves. An unknown name returns false without charging. The slot order matches
    /// GearCountByName and GetGearIndex.
    /// </summary>
    public bool BuyGear(string name)
    {
        MasterGearList.Gears ml = new MasterGearList.Gears();

        if (this.userSettings.currentGold < ml.FindGearByName(name).GoldCost)
        {
            return false;
        }

        switch (name)
        {
            case "Shortsword":
                // At tutorial step 13, buying a Shortsword advances the tutorial and passes the
                // new step to the Spellbook object. That object must be present in the scene.
                if (this.tutorialProgression == 13)
                {
                    Input.ResetInputAxes();
                    GameObject spellBookObj = GameObject.Find("Spellbook");
                    NGUISpellBookScript spellBook = (NGUISpellBookScript)spellBookObj.GetComponent("NGUISpellBookScript");
                    spellBook.Tutorial(this.IncreaseTutProgression());
                }
                userSettings.stockpiledGear[0]++;
                break;
            case "Bone Longsword":
                userSettings.stockpiledGear[1]++;
                break;
            case "Silver Longsword":
                userSettings.stockpiledGear[2]++;
                break;
            case "Attack Dummy":
                userSettings.stockpiledGear[3]++;
                break;
            case "Blockade":
                userSettings.stockpiledGear[4]++;
                break;
            case "Fishing Net":
                userSettings.stockpiledGear[5]++;
                break;
            case "Web":
                userSettings.stockpiledGear[6]++;
                break;
            case "Grease":
                userSettings.stockpiledGear[7]++;
                break;
            case "Frost Wand":
                userSettings.stockpiledGear[8]++;
                break;
            case "Grenado":
                userSettings.stockpiledGear[9]++;
                break;
            case "Amplifier":
                userSettings.stockpiledGear[10]++;
                break;
            default:
                return false;
        }
        userSettings.obtainedGear++;
        userSettings.currentGold -= ml.FindGearByName(name).GoldCost;
        UpdateToolbar();
        SaveGameData();
        return true;
    }

    /// <summary>
    /// Marks the mob's scroll as found, adds one to its scroll count, adds to obtainedBeastScrolls
    /// and saves at once. scrollsFound_ELS counts every call.
    /// </summary>
    public void AddScroll(string name)
    {
        scrollsFound_ELS++;
        userSettings.beastScrolls[MobNameConstants.FindIndexOfMobByName(name)] = true;
        if (!userSettings.beastScrolls[MobNameConstants.FindIndexOfMobByName(name)])
        {
            userSettings.obtainedBeastScrolls++;
        }
        userSettings.numberBeastScrolls[MobNameConstants.FindIndexOfMobByName(name)] += 1;
        userSettings.obtainedBeastScrolls++;
        SaveGameData();
    }

    private void UpdateScreen()
    {
        // level is the field set in Awake and OnLevelWasLoaded to the loaded scene's index, and
        // in ResetCurrent.
        if (level == (int)sceneNum.Battlefield || level == (int)sceneNum.Spellbook)
        {
            UpdateToolbar();
        }
        // battlefieldUI is assigned only when Battlefield loads, so it is used only in that scene.
        if (level == (int)sceneNum.Battlefield)
        {
            this.battlefieldUI.currentWave = this.currentWave;
            this.battlefieldUI.currentLevel = this.userSettings.level;
        }
    }

    /// <summary>
    /// Needs the toolbar found by OnLevelWasLoaded. Without it, the gold and XP calls from MobDied,
    /// AddGold, XPFromGems and the Buy methods would throw.
    /// </summary>
    private void UpdateToolbar()
    {
        this.toolbar.currentGold = userSettings.currentGold;
        this.toolbar.currentEXP = userSettings.currentXP;
    }

    /// <summary>
    /// Ends the tutorial, puts the player at level 3, saves, and reloads the current scene.
    /// </summary>
    public void CloseTutorial()
    {
        this.tutorialProgression = -1;
        userSettings.level = 3;
        SaveGameData();
        Application.LoadLevel(Application.loadedLevel);
        // LoadLevel takes effect later, so loadedLevel here still names the current scene. In the
        // main menu this object is destroyed, and OnDestroy saves again.
        if (Application.loadedLevel == (int)sceneNum.MainMenu)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Advances only positive steps, so -1 is returned unchanged. For example, 13 becomes 14.
    /// </summary>
    public int IncreaseTutProgression()
    {
        if (this.tutorialProgression > 0)
        {
            this.tutorialProgression++;
        }
        return this.tutorialProgression;
    }

    /// <summary>
    /// Alternate spellings map to the same sound. An object tagged SFXControl must exist, and
    /// unknown classes play nothing.
    /// </summary>
    public void PlayDeathSoundFX(string mobClass)
    {
        switch (mobClass)
        {
            case "Goblin":
                ((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound("Goblin Death");
                break;
            case "D'orc":
            case "Dorc":
                ((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound("Dorc Death");
                break;
            case "Rat":
                ((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound("Rat Death");
                break;
            case "Turtoom":
                ((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound("Turtoom Death");
                break;
            case "Void":
                ((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound("Void Death");
                break;
            case "Garguantupine":
            case "Gargauntupine":
            case "Beast":
                ((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PlaySound("Garguantupine Death");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// idx must be within individualSpellsObtained.
    /// </summary>
    public bool HaveSkill(int idx)
    {
        return userSettings.individualSpellsObtained[idx];
    }

    /// <summary>
    /// Returns the number of ranks bought. Unknown names give 0, the same as an unbought passive.
    /// </summary>
    public int HavePassiveSkill(string name)
    {
        switch (name)
        {
            case "Air Excellency": return userSettings.passiveSpellsObtained[0];
            case "Earth Excellency": return userSettings.passiveSpellsObtained[1];
            case "Fire Excellency": return userSettings.passiveSpellsObtained[2];
            case "Water Excellency": return userSettings.passiveSpellsObtained[3];
            case "Air Mastery": return userSettings.passiveSpellsObtained[4];
            case "Earth Mastery": return userSettings.passiveSpellsObtained[5];
            case "Fire Mastery": return userSettings.passiveSpellsObtained[6];
            case "Water Mastery": return userSettings.passiveSpellsObtained[7];
        }
        return 0;
    }

    /// <summary>
    /// Unknown gear names give a count of 0.
    /// </summary>
    public int GearCountByName(string name)
    {
        switch (name)
        {
            case "Shortsword": return userSettings.stockpiledGear[0];
            case "Bone Longsword": return userSettings.stockpiledGear[1];
            case "Silver Longsword": return userSettings.stockpiledGear[2];
            case "Attack Dummy": return userSettings.stockpiledGear[3];
            case "Blockade": return userSettings.stockpiledGear[4];
            case "Fishing Net": return userSettings.stockpiledGear[5];
            case "Web": return userSettings.stockpiledGear[6];
            case "Grease": return userSettings.stockpiledGear[7];
            case "Frost Wand": return userSettings.stockpiledGear[8];
            case "Grenado": return userSettings.stockpiledGear[9];
            case "Amplifier": return userSettings.stockpiledGear[10];
        }
        return 0;
    }

    /// <summary>
    /// An unknown name also returns 0, which cannot be told apart from Shortsword.
    /// </summary>
    public int GetGearIndex(string name)
    {
        switch (name)
        {
            case "Shortsword": return 0;
            case "Bone Longsword": return 1;
            case "Silver Longsword": return 2;
            case "Attack Dummy": return 3;
            case "Blockade": return 4;
            case "Fishing Net": return 5;
            case "Web": return 6;
            case "Grease": return 7;
            case "Frost Wand": return 8;
            case "Grenado": return 9;
            case "Amplifier": return 10;
        }
        return 0;
    }

    /// <summary>
    /// Searches spell indices 0 to 15 by name. A miss returns 0, which cannot be told apart from
    /// the first spell.
    /// </summary>
    public int GetSpellIndex(string name)
    {
        for (int i = 0; i < 16; i++)
        {
            if (userSettings.GetSpellName(i) == name)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Zeroes every end-of-level counter, including completionTime_ELS.
    /// </summary>
    public void ResetEndLevelStats()
    {
        this.xpEarned_ELS = 0;
        this.goldGained_ELS = 0;
        this.monstersDefeated_ELS = 0;
        this.matchesMade_ELS = 0;
        this.match4s_ELS = 0;
        this.match5s_ELS = 0;
        this.match6s_ELS = 0;
        this.match7s_ELS = 0;
        this.damageTaken_ELS = 0;
        this.amountHealed_ELS = 0;
        this.spellsCast_ELS = 0;
        this.gearUsed_ELS = 0;
        this.completionTime_ELS = 0;
        this.scrollsFound_ELS = 0;
        this.scrollsDropped_ELS = 0;
        this.goldSeen_ELS = 0;
        this.goldPickedUp_ELS = 0;
    }

    /// <summary>
    /// Adds amount to the named counter, except Completion Time, which is overwritten. Names
    /// without a case, and counters with no name here such as spellsCast_ELS, are left unchanged.
    /// </summary>
    public void IncreaseEndLevelStatsByName(string stat, int amount)
    {
        switch (stat)
        {
            case "XP":
                this.xpEarned_ELS += amount;
                break;
            case "Gold":
                this.goldGained_ELS += amount;
                break;
            case "Monsters Defeated":
                this.monstersDefeated_ELS += amount;
                break;
            case "Matches Made":
                this.matchesMade_ELS += amount;
                break;
            case "Match 4":
                this.match4s_ELS += amount;
                break;
            case "Match 5":
                this.match5s_ELS += amount;
                break;
            case "Match 6":
                this.match6s_ELS += amount;
                break;
            case "Match 7":
                this.match7s_ELS += amount;
                break;
            case "Damage Taken":
                this.damageTaken_ELS += amount;
                break;
            case "Amount Healed":
                this.amountHealed_ELS += amount;
                break;
            case "Completion Time":
                this.completionTime_ELS = amount;
                break;
        }
    }
}
