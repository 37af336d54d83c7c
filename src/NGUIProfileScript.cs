/*
 * Drives the profile screen. It finds or creates the shared GameSettings object, fills the
 * character popup from its usernames, and uses InitStats to show the selected profile's stats,
 * level, difficulty and boss badges. UI callbacks move between the main panel, the new-player
 * panel, the delete prompt and the new-game panel by switching them on and off. Profile changes go
 * through GameSettings, most of them followed by SaveGameData. The toGame flag is set in Start or
 * on the new-game panel, so that creating a profile can lead straight into play. A profile at
 * level 91 or more is sent to the new-game panel instead of the battlefield.
 */
using UnityEngine;
using MasterConstList;
using System.Text.RegularExpressions;

public class NGUIProfileScript : MonoBehaviour
{
    /// <summary>
    /// Found by the GameSettings tag in Start. Most handlers read and write the current profile
    /// through it and assume Start has already set it; only MainWindowEnabled checks for null.
    /// </summary>
    private GameSettings gameSettings;
    
    public UILabel lblName, lblLevel;
    public UIInput newPlayerInput;
    public UIPanel mainPanel, newPlayerPanel;
    public UIPopupList chars;
    public UIImageButton easyButton;
    public UIPanel easyButtonPressed;
    public UIImageButton normalButton;
    public UIPanel normalButtonPressed;
    public UIImageButton hardButton;
    public UIPanel hardButtonPressed;
    
    public UILabel statColumn1;
    public UILabel statColumn2;
    /// <summary>
    /// Assigned in the inspector. HideBossBadges touches the first 11 entries, so the array needs
    /// at least 11. InitBossBadges uses indices 0 and 1 for two scroll badges and indices 2 onward
    /// for level badges.
    /// </summary>
    public UISlicedSprite[] BossBadges = new UISlicedSprite[0];
    public UILabel lblDifficulty;
    public UIImageButton cancelButton;
    public UILabel warningLbl;
    public UILabel goldHelpLbl;
    public GameObject disabledHardColliderObj;
    
    /// <summary>
    /// Copied from playClicked in Start, or set when the new-game panel opens. When it is true,
    /// OnSubmitNewPlayer calls PlayButtonPressed instead of returning to the main panel.
    /// </summary>
    private bool toGame = false;
    public GameObject toolbarScript;
    public GameObject gsPrefab;
    public UIPopupList difficultyList;
    public UIPanel StartNewGamePanel;
    
    public UIPanel deletePromptPanel;
    
    public UILabel characterLimitLabel;
    
    /// <summary>
    /// Difficulty picked on the new-player panel. It is reset to Easy each time the panel opens and
    /// is copied into the profile only when OnSubmitNewPlayer gets past validation and the
    /// duplicate check.
    /// </summary>
    private string newPlayerDiff = "Easy";
    
    private void Start()
    {
        // Reuses a GameSettings object already in the scene. Otherwise the prefab is instantiated
        // and then looked up by the same tag, so gsPrefab must carry that tag and the GameSettings
        // component.
        if(GameObject.FindWithTag("GameSettings"))
        {
            gameSettings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
        }
        else
        {            
            
            Instantiate(gsPrefab);
            gameSettings = GameObject.FindWithTag("GameSettings").GetComponent<GameSettings>();
        }

        for (int i = 0; i < gameSettings.allUsernames.Length; i++ )
        {
            chars.items.Add(gameSettings.allUsernames[i]);
        }
        
        // The difficulty popup holds the three difficulties however the screen opens, as
        // MainWindowEnabled may show it later.
        difficultyList.items.Add("Easy");
        difficultyList.items.Add("Normal");
        difficultyList.items.Add("Hard");
        
        lblName.text = "Name: ";
        
        // A Guest profile goes straight to the create panel with its cancel button hidden, so a
        // name has to be entered. toGame keeps whether Play led here, so that creation can
        // continue into the game.
        if (gameSettings.userSettings.characterName == "Guest")
        {
            toGame = gameSettings.playClicked;
            CreatePlayerHit();
            cancelButton.gameObject.SetActiveRecursively(false);
        }
        else if (gameSettings.userSettings.level >= 91 && gameSettings.playClicked)
        {
            // A profile at level 91 or more that arrived through Play skips the stats view;
            // PlayButtonPressed opens the new-game panel for it.
            toGame = gameSettings.playClicked;
            PlayButtonPressed();
        }
        else
        {
            // Any other profile is selected in the popup and its stats are drawn.
            chars.selection = gameSettings.userSettings.characterName;
            
            InitStats();
        }
    }
    
    /// <summary>
    /// Can run before Start has found GameSettings, hence the null check. The difficulty popup is
    /// editable only once gameCompleted[2] is set; until then the read-only label shows the
    /// difficulty.
    /// </summary>
    public void MainWindowEnabled()
    {
        if(gameSettings == null)
            return;
        
        if(!gameSettings.userSettings.gameCompleted[2])
        {
            difficultyList.gameObject.SetActiveRecursively(false);
            lblDifficulty.gameObject.SetActiveRecursively(true);
        }
        else
        {
            difficultyList.gameObject.SetActiveRecursively(true);
            difficultyList.selection = gameSettings.userSettings.difficulty;
            lblDifficulty.gameObject.SetActiveRecursively(false);
        }
    }
    
    /// <summary>
    /// Returns from the delete prompt to the main panel and redraws the stats.
    /// DeletePlayerConfirmed also calls it after a deletion.
    /// </summary>
    public void CancelDelete()
    {
        deletePromptPanel.gameObject.SetActiveRecursively(false);
        mainPanel.gameObject.SetActiveRecursively(true);
        InitStats();
    }
    
    public void MainMenuHit()
    {
        Destroy(gameSettings.gameObject);
        Application.LoadLevel((int)sceneNum.MainMenu);
    }
    
    /// <summary>
    /// Ten stored names is the cap. At 10 or more only the limit label appears and the panels stay
    /// as they are. Otherwise the new-player panel opens with its help text cleared and Easy shown
    /// as pressed.
    /// </summary>
    public void CreatePlayerHit()
    {
        if (gameSettings.allUsernames.Length >= 10)
        {
            characterLimitLabel.gameObject.SetActiveRecursively(true);
        }
        else
        {
            mainPanel.gameObject.SetActiveRecursively(false);
            
            newPlayerPanel.gameObject.SetActiveRecursively(true);
            warningLbl.text = string.Empty;
            goldHelpLbl.text = string.Empty;
            HideDifficulty();
            newPlayerDiff = "Easy";
            easyButton.gameObject.SetActiveRecursively(false);
            easyButtonPressed.gameObject.SetActiveRecursively(true);
            
            // Hard stays locked until gameCompleted[0] or gameCompleted[1] is set. While locked,
            // its collider is off and disabledHardColliderObj is shown in its place.
            if(!gameSettings.userSettings.gameCompleted[0] && !gameSettings.userSettings.gameCompleted[1])
            {
                hardButton.collider.enabled = false;
                disabledHardColliderObj.active = true;
            }
            else
            {
                hardButton.collider.enabled = true;
                disabledHardColliderObj.active = false;
            }
        }
    }
    
    /// <summary>
    /// Dropping the level to 90 and saving makes PlayButtonPressed take its below-91 branch and
    /// load the battlefield.
    /// </summary>
    public void FinalBattleClicked()
    {
        gameSettings.userSettings.level = 90;
        gameSettings.SaveGameData();
        PlayButtonPressed();
    }
    
    /// <summary>
    /// At level 91 or above the profile does not go to battle: the new-game panel opens and toGame
    /// is set. Below 91, the toolbar prefab is instantiated and the battlefield scene is loaded.
    /// </summary>
    public void PlayButtonPressed()
    {
        if(gameSettings.userSettings.level >= 91)
        {
            mainPanel.gameObject.SetActiveRecursively(false);
            StartNewGamePanel.gameObject.SetActiveRecursively(true);
            toGame = true;
        }
        else
        {
            Instantiate(toolbarScript);
            Application.LoadLevel((int)sceneNum.Battlefield);
        }
    }
    
    public void DeletePlayerHit()
    {
        deletePromptPanel.gameObject.SetActiveRecursively(true);
        mainPanel.gameObject.SetActiveRecursively(false);
    }
    
    /// <summary>
    /// The count is taken before DeleteUsername runs, so count == 1 means the last profile was
    /// deleted; the create panel is then forced open without a cancel button. Otherwise the popup
    /// is rebuilt from the remaining names and set to whatever profile GameSettings now reports as
    /// current.
    /// </summary>
    public void DeletePlayerConfirmed()
    {
        int count = gameSettings.allUsernames.Length;
        
        gameSettings.DeleteUsername();
        
        if(count == 1)
        {
            deletePromptPanel.gameObject.SetActiveRecursively(false);
            CreatePlayerHit();
            cancelButton.gameObject.SetActiveRecursively(false);
        }
        else
        {
            chars.selection = gameSettings.userSettings.characterName;
            chars.items.Clear();
            
            for (int i = 0; i < gameSettings.allUsernames.Length; i++ )
            {
                chars.items.Add(gameSettings.allUsernames[i]);
            }
            
            CancelDelete();
            InitStats();
        }
    }
    
    /// <summary>
    /// ResetCurrent(true) runs before the save, so the stats are redrawn from the values that were
    /// just stored.
    /// </summary>
    public void ResetPlayerHit()
    {
        gameSettings.ResetCurrent(true);
        gameSettings.SaveGameData();
        InitStats();
    }
    
    /// <summary>
    /// Validate writes its own warning, so only the duplicate-name case needs a message here. When
    /// CreateNewUsername returns false, the panel stays open for another try.
    /// </summary>
    public void OnSubmitNewPlayer()
    {
        if(!Validate()) return;        
        
        if(!gameSettings.CreateNewUsername(newPlayerInput.text))
        {
            warningLbl.text = "Invalid Input: Name Already Exists";
            return;
        }
        // The chosen difficulty is stored on the settings after creation and saved before the
        // Guest entry is dealt with.
        gameSettings.userSettings.difficulty = newPlayerDiff;
        gameSettings.SaveGameData();
        
        if(gameSettings.allUsernames[0] == "Guest")
        {
            gameSettings.DeleteUsername();
        }
        
        // With toGame set, the new profile goes straight to PlayButtonPressed. Otherwise the popup
        // is rebuilt, the new name is selected, and the input and difficulty are reset for the
        // next use.
        if(toGame)
        { 
            PlayButtonPressed();
        }
        else
        {
            mainPanel.gameObject.SetActiveRecursively(true);
            newPlayerPanel.gameObject.SetActiveRecursively(false);
            chars.items.Clear();
        
            for (int i = 0; i < gameSettings.allUsernames.Length; i++ )
            {
                chars.items.Add(gameSettings.allUsernames[i]);
            }
        
            chars.selection = newPlayerInput.text;
            newPlayerInput.text = string.Empty;
            newPlayerDiff = "Easy";
        
            InitStats();
        }
    }
    
    /// <summary>
    /// This popup is shown only once gameCompleted[2] is set; each choice is saved straight to the
    /// profile.
    /// </summary>
    public void OnDifficultyChange()
    {
        gameSettings.userSettings.difficulty = difficultyList.selection;
        gameSettings.SaveGameData();
    }
    
    /// <summary>
    /// Switches the current profile to the chosen name and redraws every stat from it.
    /// </summary>
    public void OnSelectionChange()
    {
        gameSettings.ChangeUsername(chars.selection);
        InitStats();
    }
    
    /// <summary>
    /// Serves two panels. At level 91 or more it resets the profile to Easy, saves and calls
    /// PlayButtonPressed; that method re-checks the level, so the battlefield loads only if
    /// ResetCurrent brought the level below 91. On the new-player panel it only records the choice
    /// and shows Easy as pressed once HideDifficulty has unpressed all three buttons.
    /// </summary>
    public void EasyButtonPressed()
    {
        if(gameSettings.userSettings.level >= 91)
        {
            gameSettings.ResetCurrent(true);
            gameSettings.userSettings.difficulty = "Easy";
            gameSettings.SaveGameData();
            
            PlayButtonPressed();
        }
        else
        {
            newPlayerDiff = "Easy";
            HideDifficulty();
            easyButton.gameObject.SetActiveRecursively(false);
            easyButtonPressed.gameObject.SetActiveRecursively(true);
        }
    }
    
    /// <summary>
    /// Same two roles as EasyButtonPressed, using Normal.
    /// </summary>
    public void NormalButtonPressed()
    {
        if(gameSettings.userSettings.level >= 91)
        {
            gameSettings.ResetCurrent(true);
            gameSettings.userSettings.difficulty = "Normal";
            gameSettings.SaveGameData();
            
            PlayButtonPressed();
        }
        else
        {
            newPlayerDiff = "Normal";
            HideDifficulty();
            normalButton.gameObject.SetActiveRecursively(false);
            normalButtonPressed.gameObject.SetActiveRecursively(true);
        }
    }
    
    /// <summary>
    /// Same two roles as EasyButtonPressed, using Hard. On the new-player panel it can only be
    /// clicked once CreatePlayerHit has enabled its collider.
    /// </summary>
    public void HardButtonPressed()
    {
        if(gameSettings.userSettings.level >= 91)
        {
            gameSettings.ResetCurrent(true);
            gameSettings.userSettings.difficulty = "Hard";
            gameSettings.SaveGameData();
            
            PlayButtonPressed();
        }
        else
        {
            newPlayerDiff = "Hard";
            HideDifficulty();
            hardButton.gameObject.SetActiveRecursively(false);
            hardButtonPressed.gameObject.SetActiveRecursively(true);
        }        
    }
    
    /// <summary>
    /// Cancel does nothing for a Guest or for a profile at level exactly 91. Otherwise the
    /// new-player panel closes and the stats are redrawn.
    /// </summary>
    public void CancelButtonHit()
    {
        if(gameSettings.userSettings.characterName == "Guest")
        {
            //do nothing
        }
        else if(gameSettings.userSettings.level == 91)
        {
            //do nothing
        }
        else
        {
            newPlayerPanel.gameObject.SetActiveRecursively(false);
            mainPanel.gameObject.SetActiveRecursively(true);
            InitStats();
        }
    }
    
    /// <summary>
    /// Checks run in order, and the first failure sets warningLbl and returns false. The empty-name
    /// check comes before Substring(0,1), which would throw on an empty string. For example, "Bob
    /// 2" passes, " Bob" fails on the leading space, "Bob!" fails the pattern (which rejects
    /// anything but letters, digits and whitespace), and an 11-character name fails the length
    /// test.
    /// </summary>
    public bool Validate()
    {
        string newName = newPlayerInput.text;
        
        if( newName.Length > 10)
        {
            warningLbl.text = "Invalid Input: Name Can Be a Maximum of 10 Characters";
            return false;
        }
        else if(newName.Length == 0)
        {
            warningLbl.text = "Invalid Input: A Minimum of 1 Character is Required";
            return false;
        }
        else if(newName.Substring(0,1) == " ")
        {
            warningLbl.text = "Invalid Input: Name Cannot Start with a Space";
            return false;
        }
        else if(Regex.Match(newName, @"[^A-Za-z0-9\s]").Success)
        {
            warningLbl.text = "Invalid Input: Only Letters, Numbers and Spaces are Accepted";
            return false;
        }
        else
        {
            warningLbl.text = string.Empty;
            return true;
        }
    }
    
    /// <summary>
    /// Help text for the Hard button. e is "Enter", "Exit", or any other value, which toggles the
    /// text depending on whether it is currently empty. Once any gameCompleted entry is set, the
    /// normal Hard description is shown instead. While locked, the unlock hint goes to warningLbl
    /// and goldHelpLbl is cleared, so only one help text is visible.
    /// </summary>
    public void HardPressedTextToggle(string e)
    {
        if(gameSettings.userSettings.gameCompleted[0] || gameSettings.userSettings.gameCompleted[1] || gameSettings.userSettings.gameCompleted[2])
        {
            HardButtonTextToggle(e);
            return;
        }
        
        string text;
        
        if(e == "Enter")
        {
            text = "You must beat Easy or Normal difficulty first.";
        }
        else if(e == "Exit")
        {
            text = string.Empty;
        }
        else
        {
            if(warningLbl.text == string.Empty)
            {
                text = "You must beat Easy or Normal difficulty first.";
            }
            else
            {
                text = string.Empty;
            }
        }
        
        warningLbl.text = text;
        goldHelpLbl.text = string.Empty;
    }
    
    /// <summary>
    /// Follows the same Enter/Exit/toggle pattern, writing to goldHelpLbl and clearing warningLbl.
    /// For example, any other event while goldHelpLbl is empty shows the text, and a second such
    /// event hides it.
    /// </summary>
    public void EasyButtonTextToggle(string e)
    {
        string text;
        
        if (e == "Enter")
        {
            text = "Monsters deal lower damage.\nMonsters have lower health.\n\nAverage scroll drop chance.";
        }
        else if (e == "Exit")
        {
            text = string.Empty;
        }
        else
        {
            if (goldHelpLbl.text == string.Empty)
            {
                text = "Monsters deal lower damage.\nMonsters have lower health.\n\nAverage scroll drop chance.";
            }
            else
            {
                text = string.Empty;
            }
        }
        
        
        goldHelpLbl.text = text;
        warningLbl.text = string.Empty;
    }
    
    /// <summary>
    /// Same pattern as EasyButtonTextToggle, with the Normal description.
    /// </summary>
    public void NormalButtonTextToggle(string e)
    {
        string text;
        
        if (e == "Enter")
        {
            text = "Monsters deal normal damage.\nMonsters have normal health.\n\nAbove average scroll drop chance.";
        }
        else if (e == "Exit")
        {
            text = string.Empty;
        }
        else
        {
            if (goldHelpLbl.text == string.Empty)
            {
                text = "Monsters deal normal damage.\nMonsters have normal health.\n\nAbove average scroll drop chance.";
            }
            else
            {
                text = string.Empty;
            }
        }
        
        
        goldHelpLbl.text = text;
        warningLbl.text = string.Empty;
    }
    
    /// <summary>
    /// Same pattern as EasyButtonTextToggle, with the Hard description.
    /// </summary>
    public void HardButtonTextToggle(string e)
    {
        string text;
        
        if (e == "Enter")
        {
            text = "Monsters deal higher damage.\nMonster have higher health.\n\nHigh scroll drop chance.";
        }
        else if (e == "Exit")
        {
            text = string.Empty;
        }
        else
        {
            if (goldHelpLbl.text == string.Empty)
            {
                text = "Monsters deal higher damage.\nMonster have higher health.\n\nHigh scroll drop chance.";
            }
            else
            {
                text = string.Empty;
            }
        }
        
        
        goldHelpLbl.text = text;
        warningLbl.text = string.Empty;
    }
    
    /// <summary>
    /// Hides every badge, then turns on badges 0 and 1 from beastScrolls[48] and [49], and level
    /// badges from index 2 up to badgeCounter. For example, level 35 gives (34/10)+2 = 5, so badges
    /// 2, 3 and 4 show, while level 1 gives 2 and shows none. Any completed difficulty shows every
    /// badge from index 2 to the end of the array.
    /// </summary>
    public void InitBossBadges()
    {
        int level        = gameSettings.userSettings.level-1;
        int badgeCounter = (level/10)+2;
        
        HideBossBadges();
        
        if(gameSettings.userSettings.beastScrolls[ 48 ])
        {
            BossBadges[ 0 ].gameObject.active = true;
        }
        
        if(gameSettings.userSettings.beastScrolls[ 49 ])
        {
            BossBadges[ 1 ].gameObject.active = true;
        }
        
        if(gameSettings.userSettings.gameCompleted[0] || gameSettings.userSettings.gameCompleted[1] || gameSettings.userSettings.gameCompleted[2])
        {
            badgeCounter = BossBadges.Length;
        }
            
        for (int i = 2; i < badgeCounter; i++ )
        {
            BossBadges[ i ].gameObject.active = true;
        }
        
        characterLimitLabel.gameObject.SetActiveRecursively (false);
    }
    
    /// <summary>
    /// Rebuilds every stat label from the current profile. Each column is a single string joined
    /// with "\n", so its row order is fixed by the order of concatenation.
    /// </summary>
    private void InitStats()
    {
        int totalUserDMG = 0;

        foreach(int i in gameSettings.userSettings.totalDamageEachMobHasDelt)
        {
            totalUserDMG += i;    
        }

        characterLimitLabel.gameObject.SetActiveRecursively (false);
        
        int goldPillagedPercent = 0;
        int beastScrollPercent  = 0;
        UserInfo user           = gameSettings.userSettings;
        
        // A percentage stays 0 when nothing was seen, which avoids dividing by zero. Otherwise it
        // is truncated: 3 pillaged of 8 seen gives 37.5, shown as 37.
        if(user.goldStacksSeen > 0)
            goldPillagedPercent = (int)(((float)(user.goldStacksPillaged)/(float)(user.goldStacksSeen)) * 100);
        
        if(user.beastScrollsSeen > 0)
            beastScrollPercent  = (int)(((float)(user.obtainedBeastScrolls)/(float)(user.beastScrollsSeen)) * 100);
        
        statColumn1.text = user.totalGold.ToString()+"\n"
                         + user.totalXP.ToString()+"\n"
                         + user.gemsFound.ToString()+"\n"
                         + user.XPFromGems.ToString()+"\n"
                         + user.coinsFound.ToString()+"\n"
                         + user.goldFromCoins.ToString()+"\n"
                         + user.healthRunesFound.ToString()+"\n"
                         + user.healthFromRunes.ToString()+"\n"
                         + user.totalHealed.ToString()+"\n"
                         + user.treasureChestsFound.ToString()+"\n"
                         + user.goldFromTreasureChests.ToString()+"\n"
                         + user.bombsFound.ToString()+"\n"
                         + user.treesBurntDown.ToString()+"\n"
                         + ((int)user.inchesRainfall).ToString()+"\n"
                         + user.mosquitosSpawned.ToString()+"\n"
                         + user.housesDestroyed.ToString();
        
        // In this column the individual rune counts are listed in index order 4, 3, 0, 1, 2, not
        // ascending.
        statColumn2.text = user.goldStacksPillaged.ToString()+" / "+user.goldStacksSeen.ToString()+" ("+goldPillagedPercent.ToString()+"%)\n"
                        + user.bossKills.ToString()+"\n"
                        + user.mobKills.ToString()+"\n"
                        + user.totalSpellsUsed.ToString()+"\n"
                        + user.obtainedGear.ToString()+"\n"
                        + user.totalGearUsed.ToString()+"\n"
						+ user.totalRunesDestroyed.ToString()+"\n"
                        + user.individualRunesDestroyed[4].ToString()+"\n"
                        + user.individualRunesDestroyed[3].ToString()+"\n"
                        + user.individualRunesDestroyed[0].ToString()+"\n"
                        + user.individualRunesDestroyed[1].ToString()+"\n"
                        + user.individualRunesDestroyed[2].ToString()+"\n"
						+ totalUserDMG.ToString()+"\n"
                        + user.obtainedBeastScrolls.ToString()+" / "+user.beastScrollsSeen.ToString()+" ("+beastScrollPercent.ToString()+"%)";
        
        lblLevel.text = gameSettings.userSettings.level.ToString();
        lblDifficulty.text = gameSettings.userSettings.difficulty;
        
        // Same popup-or-label switch as MainWindowEnabled, so the control matches the profile just
        // drawn.
        if(!gameSettings.userSettings.gameCompleted[2])
        {
            difficultyList.gameObject.SetActiveRecursively(false);
            lblDifficulty.gameObject.SetActiveRecursively(true);
        }
        else
        {
            difficultyList.gameObject.SetActiveRecursively(true);
            difficultyList.selection = gameSettings.userSettings.difficulty;
            lblDifficulty.gameObject.SetActiveRecursively(false);
        }
        
        InitBossBadges();
    }
    
    /// <summary>
    /// Puts all three difficulty buttons back in their unpressed state; callers then show the
    /// chosen one as pressed.
    /// </summary>
    private void HideDifficulty()
    {
        easyButton.gameObject.SetActiveRecursively(true);
        easyButtonPressed.gameObject.SetActiveRecursively(false);
        normalButton.gameObject.SetActiveRecursively(true);
        normalButtonPressed.gameObject.SetActiveRecursively(false);
        hardButton.gameObject.SetActiveRecursively(true);
        // The line above also shows the "Disabled" child, which only a locked Hard should show.
        hardButton.transform.FindChild("Disabled").gameObject.active = !gameSettings.userSettings.gameCompleted[0] && !gameSettings.userSettings.gameCompleted[1];
        hardButtonPressed.gameObject.SetActiveRecursively(false);
    }
    
    /// <summary>
    /// Clears only the first 11 badges, so BossBadges must hold at least 11 entries.
    /// </summary>
    private void HideBossBadges()
    {
        for(int i = 0; i < 11; i++)
        {
            BossBadges[i].gameObject.active = false;
        }
    }
}
