/*
 * Drives the game's menus with Do, Text and Find to check the help panel and the credits scene.
 * Each test saves or launches its own profile first, then reads labels and the saved profile after
 * each step.
 */
using UnityEngine;
using Xunit;

public class HelpAndCreditsTests : StartTest
{
    [Fact]
    public void HelpListsTheScenesTopicsShowsATopicsTextListsTheScenesAndResumes()
    {
        LaunchToMainMenu();
        Do("click HelpButton");
        Assert.Equal("Main Menu", Text("SceneLabel"));
        Assert.Equal("Play", Text("Topic1"));
        // No sixth topic for the main menu, and the open panel hides the menu's Play button.
        Assert.Null(Find("Topic6"));
        Assert.Null(Find("PlayButton"));

        Do("click Topic2");
        Assert.Equal(MasterConstList.HelpTexts.GetTextByTopic("Profile"), Text("HelpText"));
        Do("click IndexButton");
        Assert.Equal("Index", Text("SceneLabel"));
        Assert.Equal("Battlefield", Text("Topic4"));
        // In the index, Topic2 opens the Profile scene's topic list rather than a text.
        Do("click Topic2");
        Assert.Equal("Profile", Text("SceneLabel"));
        Assert.Equal("Create Player", Text("Topic1"));

        Do("click ResumeButton");
        Assert.Null(Find("HelpPanel"));
        Assert.NotNull(Find("PlayButton"));

        // Help opened and resumed over the profile screen leaves the difficulty list closed and
        // its label at Easy.
        Do("click ProfileButton", "wait 2", "type NameInput Ada", "click HelpButton", "click ResumeButton");
        Assert.Null(Find("DifficultyList"));
        Assert.Equal("Easy", Text("DifficultyLabel"));
    }

    [Fact]
    public void CreditsRollFromTheOptionsPanelAndGoBackToTheMainMenu()
    {
        SaveProfile(new UserInfo { characterName = "Ada", level = 40 });
        LaunchToMainMenu();
        Do("click OptionsButton", "click CreditsButton", "wait 2");
        Assert.Equal("Credits", Application.loadedLevelName);
        Assert.Contains("Executive Producer", Text("VictoryMessage"));
        float start = Find("VictoryMessage").transform.localPosition.y;
        Do("wait 5");
        Assert.True(Find("VictoryMessage").transform.localPosition.y > start);
        // Rolling the credits from the options at level 40 does not mark the game completed.
        Assert.False(LoadProfile("Ada").gameCompleted[0]);

        Do("click BackButton", "wait 1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal("Play\nAda", Text("PlayLabel"));
    }

    [Fact]
    public void CreditsAfterTheLastLevelSaveTheCompletedGameAndShowTheUnlockMessage()
    {
        // Past the last level on Normal, merely reaching the credits saves completion in slot 1.
        SaveProfile(new UserInfo { characterName = "Ada", level = 91, difficulty = "Normal" });
        LaunchToMainMenu();
        Do("click OptionsButton", "click CreditsButton", "wait 2");
        Assert.Equal("Credits", Application.loadedLevelName);
        Assert.True(LoadProfile("Ada").gameCompleted[1]);
        Assert.StartsWith("Congratulations!", Text("CongratsLabel"));
        // No way back until the congratulations are clicked away, which also clears the unlock
        // message.
        Assert.Null(Find("BackButton"));

        Do("wait 17");
        Assert.Equal("You have unlocked Hard Difficulty!", Text("UnlockedLabel"));
        Do("click CongratsLabel", "wait 2");
        Assert.Null(Find("UnlockedLabel"));
        Assert.NotNull(Find("BackButton"));
    }
}
