/*
 * Runs the profile screen reached from the main menu and checks how its player list, name input
 * and buttons change the save files and GameSettings. Each test first writes its profiles, and
 * SaveProfile puts one player at the head of users.xml. ToProfileScreen then launches and walks
 * in. The tests cover name checks and creation, switching players, deleting with a confirmation
 * down to a Guest, resetting a run, and the stat columns and boss badges.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProfileTests : StartTest
{
    /// <summary>
    /// Profiles must already be saved, since launching reads them; the two-second wait lets the
    /// scene change finish before the name check.
    /// </summary>
    void ToProfileScreen()
    {
        LaunchToMainMenu();
        Do("click ProfileButton", "wait 2");
        Assert.Equal("Profile", Application.loadedLevelName);
    }

    /// <summary>
    /// The popup list of player names, looked up on each use so it follows scene reloads.
    /// </summary>
    static UIPopupList Players { get { return Find("PlayerList").GetComponent<UIPopupList>(); } }

    [Fact]
    public void ANameWithABadCharacterOrOverTenLettersIsRefusedAGoodOneIsCreated()
    {
        SaveProfile(new UserInfo { characterName = "Ada" });
        ToProfileScreen();
        // A name holding '!' is refused with the letters, numbers and spaces warning.
        Do("click CreatePlayerButton", "click NormalButton", "type NameInput Bad!Name");
        Assert.Equal("Invalid Input: Only Letters, Numbers and Spaces are Accepted", Text("WarningLabel"));
        // Eleven letters is one over the limit of ten, so the name is refused and no file is
        // written.
        Do("type NameInput Abcdefghijk");
        Assert.Equal("Invalid Input: Name Can Be a Maximum of 10 Characters", Text("WarningLabel"));
        Assert.False(File.Exists(SaveFolder + "/Abcdefghijk.xml"));

        Do("type NameInput Bob");
        Assert.True(File.Exists(SaveFolder + "/Bob.xml"));
        Assert.Equal("Normal", LoadProfile("Bob").difficulty);
        // A new player goes to the front of the list and becomes the selection.
        Assert.Equal(new[] { "Bob", "Ada" }, Players.items);
        Assert.Equal("Bob", Players.selection);
        Assert.Equal("Normal", Text("DifficultyLabel"));

        // Typing with no name is refused for being empty.
        Do("click CreatePlayerButton", "type NameInput");
        Assert.Equal("Invalid Input: A Minimum of 1 Character is Required", Text("WarningLabel"));
        // A name that already exists is refused, the existing profile keeps its difficulty and the
        // input stays open.
        Do("type NameInput Ada");
        Assert.Equal("Invalid Input: Name Already Exists", Text("WarningLabel"));
        Assert.Equal("Normal", LoadProfile("Bob").difficulty);
        Assert.NotNull(Find("NameInput"));
    }

    [Fact]
    public void SwitchingProfileShowsThatProfilesStatsAndLevel()
    {
        UserInfo bob = new UserInfo { characterName = "Bob", level = 12, totalGold = 4321, difficulty = "Normal" };
        bob.gameCompleted[0] = true;
        // The second player is saved with its own file; SaveProfile then lists the other player
        // first and this one second.
        bob.Save(SaveFolder + "/Bob.xml");
        SaveProfile(new UserInfo { characterName = "Ada", level = 4 }, "Bob");
        ToProfileScreen();
        Assert.Equal("4", Text("LevelLabel"));

        // Selecting a player moves it to the head of the user list and makes it the current
        // settings, and its level and difficulty replace the labels.
        Do("select PlayerList Bob");
        Assert.Equal("12", Text("LevelLabel"));
        Assert.Equal("Normal", Text("DifficultyLabel"));
        // The first line of the first stat column is total gold.
        Assert.StartsWith("4321\n", Text("StatColumn1"));
        Assert.Equal("Bob", Settings.userSettings.characterName);
        Assert.Equal("Bob", Settings.allUsernames[0]);

        // Only the second player has gameCompleted[0] set, and the Hard button is disabled for the
        // other player and enabled for it.
        Do("click CreatePlayerButton", "click CancelButton", "select PlayerList Ada", "click CreatePlayerButton");
        Assert.NotNull(Find("HardButton/Disabled"));
        Do("click CancelButton", "select PlayerList Bob", "click CreatePlayerButton", "click NormalButton");
        Assert.Null(Find("HardButton/Disabled"));
        Do("click HardButton");
        Assert.NotNull(Find("HardSelected"));
        // No exception was written to the game's output during the switching.
        Assert.DoesNotContain("Exception", Output.ToString());
    }

    [Fact]
    public void DeletingAfterTheConfirmationAndDeletingTheLastLeavesAGuest()
    {
        new UserInfo { characterName = "Bob" }.Save(SaveFolder + "/Bob.xml");
        SaveProfile(new UserInfo { characterName = "Ada" }, "Bob");
        ToProfileScreen();
        // Answering No keeps the profile file.
        Do("click DeletePlayerButton", "click NoButton");
        Assert.True(File.Exists(SaveFolder + "/Ada.xml"));

        // Answering Yes deletes the file and the remaining player becomes current.
        Do("click DeletePlayerButton", "click YesButton");
        Assert.False(File.Exists(SaveFolder + "/Ada.xml"));
        Assert.Equal(new[] { "Bob" }, Players.items);
        Assert.Equal("Bob", Settings.userSettings.characterName);

        // Deleting the last player leaves a Guest profile and opens the name input with no cancel
        // button, so a name has to be given.
        Do("click DeletePlayerButton", "click YesButton");
        Assert.False(File.Exists(SaveFolder + "/Bob.xml"));
        Assert.True(File.Exists(SaveFolder + "/Guest.xml"));
        Assert.Equal("Guest", Settings.userSettings.characterName);
        Assert.NotNull(Find("NameInput"));
        Assert.Null(Find("CancelButton"));
    }

    [Fact]
    public void ResettingTheRunPutsLevelGoldXPSpellsAndGearBackAndSaves()
    {
        // A run in progress with level, gold, XP, a spell, gear stock and a toolbar spell, all of
        // which the reset must clear.
        UserInfo ada = new UserInfo { characterName = "Ada", level = 20, currentGold = 900, currentXP = 700, totalGold = 5000 };
        ada.individualSpellsObtained[3] = true;
        ada.stockpiledGear[2] = 4;
        ada.spellButtons[0] = "Gust";
        SaveProfile(ada);
        ToProfileScreen();
        Do("click ResetPlayerButton");

        UserInfo saved = LoadProfile("Ada");
        Assert.Equal(1, saved.level);
        Assert.Equal(0, saved.currentGold);
        Assert.Equal(0, saved.currentXP);
        Assert.False(saved.individualSpellsObtained[3]);
        Assert.Equal(0, saved.stockpiledGear[2]);
        Assert.Equal("", saved.spellButtons[0]);
        // Reset sets the tutorial back to step 1 but keeps the lifetime total gold of 5000.
        Assert.Equal(1, saved.tutorialProgression);
        Assert.Equal(5000, saved.totalGold);
        Assert.Equal("1", Text("LevelLabel"));
    }

    [Fact]
    public void StatColumnsAndBossBadgesShowWhatTheProfileHolds()
    {
        UserInfo ada = new UserInfo { characterName = "Ada", level = 35, totalGold = 250, totalXP = 900, goldStacksSeen = 8, goldStacksPillaged = 3, mobKills = 42 };
        ada.beastScrolls[48] = true;
        SaveProfile(ada);
        ToProfileScreen();

        Assert.StartsWith("250\n900\n", Text("StatColumn1"));
        string[] column2 = Text("StatColumn2").Split('\n');
        // 3 pillaged of 8 seen is 37.5%, shown as 37, so the percentage is cut down rather than
        // rounded.
        Assert.Equal("3 / 8 (37%)", column2[0]);
        // The third line of the second column is the mob kill count.
        Assert.Equal("42", column2[2]);
        // Mob names from index 48 onward that have a badge object in the scene; exactly these four
        // are found.
        string[] shown = MasterConstList.MobNameConstants.All_Mob_Names.Skip(48).Where(n => Find(n) != null).ToArray();
        Assert.Equal(new[] { "Goblin Tutor", "Super D'orc", "Master Void Minion", "Angry Turtoom" }, shown);

        // Hovering a badge shows its name in the badge label.
        Do("hover Angry Turtoom");
        Assert.Equal("Angry Turtoom", Text("BadgeLabel"));
    }
}
