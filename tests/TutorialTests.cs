/*
 * Plays a new player through the level-one story scroll and the tutorial steps on the Battlefield
 * and in the Spellbook. It checks each step's text, the tutorial foes, their drops and what gets
 * saved. NewPlayer launches, seeds the random generator so runes and spawns repeat, then presses
 * Play and names the player. Match, Foe and Drop then make matches, find tutorial enemies and find
 * what they leave. Other tests cover the Hard start at level three, the skip button, and resuming
 * a saved step after quitting.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The story scroll of level 1 and the tutorial (steps 1 to 24, Battlefield and Spellbook).</summary>
public class TutorialTests : BattlefieldTest
{
    /// <summary>A new player from the main menu: Play, the difficulty (Easy is preselected) and the
    /// name, and the Battlefield opens at level 1 with the story scroll.</summary>
    void NewPlayer(string difficultyButton = null)
    {
        LaunchToMainMenu();
        // Seeded after the menu loads and before Play, so the battlefield's board and spawns
        // repeat from run to run.
        Seed(5);
        Do("click PlayButton", "wait 3");
        // With no button pressed, the preselected Easy difficulty stays.
        if (difficultyButton != null) Do("click " + difficultyButton);
        Do("type NameInput Ada", "wait 1");
    }

    /// <summary>
    /// The text of the current tutorial step.
    /// </summary>
    static string Step { get { return Text("TutorialText"); } }

    static GameObject Foe<T>() where T : Component
    {
        // The first object in the world carrying component T, or null when there is none.
        return StandIn.Objects().FirstOrDefault(g => g.GetComponent<T>() != null);
    }

    /// <summary>
    /// The name of that object, which the click commands take.
    /// </summary>
    static string Drop<T>() where T : Component { return Foe<T>().name; }

    /// <summary>Makes matches anywhere (along lane y, when given) until the condition holds.</summary>
    void Match(Func<bool> until, int? laneY = null)
    {
        // Each pass checks first, makes one swap if FindSwap finds one, waits for the board to
        // settle and checks again; after 60 seconds WaitFor fails the assert.
        Assert.True(WaitFor(() =>
        {
            if (until()) return true;
            var swap = FindSwap(laneY);
            if (swap != null) Swap(swap.Value);
            Do("wait 0.3");
            return until();
        }, 60f));
    }

    [Fact]
    public void TheLevelOneStoryTurnsChapterOnesPagesAndClosingItBeginsTheTutorialOrOnHardLevelThree()
    {
        NewPlayer("NormalButton");
        Assert.Equal("Battlefield", Application.loadedLevelName);
        // The first page has no previous button.
        Assert.Equal("(Story, chapter 1, page 1)", Text("StoryText"));
        Assert.Equal("Begin Tutorial", Text("CloseStoryLabel"));
        Assert.Null(Find("PrevPageButton"));
        // Chapter one has three pages, and the last has no next button.
        Do("click NextPageButton", "click NextPageButton");
        Assert.Equal("(Story, chapter 1, page 3)", Text("StoryText"));
        Assert.Null(Find("NextPageButton"));
        Do("click PrevPageButton");
        Assert.Equal("(Story, chapter 1, page 2)", Text("StoryText"));
        // Closing the scroll starts the tutorial, and step 1 is saved at once.
        Do("click CloseStoryButton");
        Assert.Null(Find("StoryText"));
        Assert.StartsWith("This is your TOWER.", Step);
        Assert.Equal(1, LoadProfile("Ada").tutorialProgression);

        // A Hard player at level 1 skips the tutorial: the button reads Begin Level, play jumps to
        // level 3, step −1 is saved and mobs start to spawn.
        SaveProfile(new UserInfo { characterName = "Bo", level = 1, difficulty = "Hard" });
        LaunchToMainMenu();
        Do("click PlayButton", "wait 3");
        Assert.Equal("Begin Level", Text("CloseStoryLabel"));
        Do("click CloseStoryButton");
        Assert.Null(Find("TutorialText"));
        Assert.Equal("3", Text("LevelLabel"));
        Assert.True(WaitFor(() => Mobs().Length > 0));
        UserInfo bo = LoadProfile("Bo");
        Assert.Equal(3, bo.level);
        Assert.Equal(-1, bo.tutorialProgression);
    }

    [Fact]
    public void APlayerGoesThroughTheTutorialFromTheTowerToTheOptionsGearAndEndsAtLevelThree()
    {
        NewPlayer("NormalButton");
        Do("click CloseStoryButton", "click TutorialText");
        Assert.StartsWith("This is a RUNE.", Step);
        // Hovering the rune's cell moves the text on to the matching hint.
        Do("hover 5.5,-2.5");
        Assert.StartsWith("\n\nMatch 3 or more runes", Step);
        // Dragging to the next cell swaps the two runes and makes the first match.
        Do("drag 5.5,-2.5 6.5,-2.5", "wait 0.5");
        Assert.StartsWith("When you make a match", Step);
        Do("click TutorialText");
        Assert.StartsWith("The Green Gem indicates your level.", Step);
        Do("click TutorialText");
        Assert.StartsWith("The Level Progress Bar", Step);
        Do("click TutorialText", "wait 1");
        Assert.StartsWith("An enemy is appoaching your tower!", Step);

        // Level 1: any bolt kills the Goblin Tutor, who leaves gold.
        GameObject tutor = Foe<GoblinTutor>();
        // The tutor walks on lane −4, so the matches are made along that lane.
        Assert.Equal(-4f, tutor.transform.position.y);
        Match(() => Step.StartsWith("VICTORY!"), -4);
        // Clicking the gold drop brings the gold to 100.
        Do("click " + Drop<Gold>(), "wait 0.5");
        Assert.Equal("100", Text("GoldLabel"));
        Assert.EndsWith("(Click FINISH LEVEL to Continue)", Step);
        Assert.NotNull(Find("SummaryStats1"));
        // The victory already saved level 2.
        Assert.Equal(2, LoadProfile("Ada").level);

        Do("click FinishLevelButton", "wait 2");
        Assert.Equal("Spellbook", Application.loadedLevelName);
        // The Spellbook step holds until a shortsword is bought.
        Assert.EndsWith("(Buy a Shortsword to continue)", Text("TutorialLabel"));
        Do("click ShortSwordBuy", "wait 1");
        Assert.StartsWith("Congratulations! You bought one shortsword.", Text("TutorialLabel"));
        Do("click Spellbook", "wait 2");

        // Level 2: the runes do not move while the Goblin Tutor waits for the Shortsword, which
        // kills him for a scroll.
        Assert.Equal("Battlefield", Application.loadedLevelName);
        Assert.StartsWith("Defeat the Goblin Tutor with your shortsword.", Step);
        tutor = Foe<GoblinTutor>();
        // The boss kill count is kept to compare after the kill.
        int kills = Settings.userSettings.bossKills;
        // A swap on the tutor's lane makes no match while he waits: the match count stays 0 and he
        // keeps his 1 health.
        Swap(FindSwap(-4).Value);
        Do("wait 2");
        Assert.Equal(0, Settings.matchesMade_ELS);
        Assert.Equal(1, tutor.GetComponent<GoblinTutor>().currHealth);
        // Selecting the gear and hovering the tutor turns the crosshairs ready.
        Do("click GearButton1", "hover " + tutor.name);
        Assert.Equal("CrosshairsReady", Find("Crosshairs").GetComponent<UISprite>().spriteName);
        // Clicking the tutor with the shortsword kills him and adds one boss kill.
        Do("click " + tutor.name);
        Assert.StartsWith("Victorious!", Step);
        Assert.Equal(kills + 1, Settings.userSettings.bossKills);
        // Clicking the scroll he leaves leads into the Spellbook.
        Do("wait 1", "click " + Drop<Scroll>(), "wait 1");

        Assert.Equal("Spellbook", Application.loadedLevelName);
        Assert.Equal("50", Text("XPLabel"));
        Do("click Gust", "click YesButton");
        Assert.StartsWith("You learned Gust!", Text("TutorialLabel"));
        Do("wait 1", "click Spellbook", "wait 2");

        // Gust: five matches charge it; cast on an air rune it lets bolts hurt the Teeny Giant Rat.
        Assert.StartsWith("Make 5 matches to Empower Gust.", Step);
        // Five matches charge Gust before the next step appears.
        Match(() => Step.StartsWith("Use your Gust spell"));
        GameObject rat = Foe<TeenyGiantRat>();
        Assert.Equal(-7f, rat.transform.position.y);
        Do("click SpellButton1");
        // Item2 is taken as the cell's y, so |y + 7| is its distance from the rat's lane at −7,
        // and the nearest air rune is chosen.
        var air = Grid().Where(c => c.Value == "Air").OrderBy(c => Math.Abs(c.Key.Item2 + 7)).First().Key;
        Do("click " + Cell(air), "wait 1");
        Match(() => Step.StartsWith("Congratulations!"), -7);
        Do("wait 1", "click " + Drop<Scroll>());
        Assert.StartsWith("This is the Calvatec Games HELP DICE.", Step);
        // The help button advances the step without leaving a help panel open.
        Do("click HelpButton");
        Assert.Null(Find("HelpPanel"));
        Assert.StartsWith("The GEAR icon opens the OPTIONS screen.", Step);
        // The options step ends the tutorial and reloads the Battlefield at level 3.
        Do("click OptionsButton", "wait 2");

        Assert.Equal("Battlefield", Application.loadedLevelName);
        Assert.Null(Find("TutorialText"));
        Assert.Equal("3", Text("LevelLabel"));
        UserInfo saved = LoadProfile("Ada");
        Assert.Equal(3, saved.level);
        Assert.Equal(-1, saved.tutorialProgression);
        // Gust stays on the toolbar, and two scroll types are recorded, one from each foe.
        Assert.Equal(new[] { "Gust", "" }, saved.spellButtons[..2]);
        Assert.Equal(2, saved.numberBeastScrolls.Count(n => n > 0));
        Assert.Equal(2, saved.beastScrollsSeen);
    }

    [Fact]
    public void TheSkipButtonEndsTheTutorialAtLevelThreeAndReloadsTheBattlefield()
    {
        NewPlayer();
        Do("click CloseStoryButton", "click TutorialText");
        // Skipping works from any step; the difficulty stays Easy because no button was pressed.
        Do("click SkipTutorialButton", "wait 1");
        Assert.Equal("Battlefield", Application.loadedLevelName);
        Assert.Null(Find("TutorialText"));
        Assert.Equal("3", Text("LevelLabel"));
        Assert.True(WaitFor(() => Mobs().Length > 0));
        UserInfo saved = LoadProfile("Ada");
        Assert.Equal(3, saved.level);
        Assert.Equal(-1, saved.tutorialProgression);
        Assert.Equal("Easy", saved.difficulty);
    }

    [Fact]
    public void TheTutorialStepIsSavedAndARestartResumesThere()
    {
        NewPlayer();
        Do("click CloseStoryButton", "click TutorialText", "hover 5.5,-2.5", "drag 5.5,-2.5 6.5,-2.5", "wait 0.5", "click TutorialText");
        Assert.StartsWith("The Green Gem indicates your level.", Step);
        // Quitting saves the current step, 6.
        Do("quit");
        Assert.Equal(6, LoadProfile("Ada").tutorialProgression);

        // A relaunch resumes at that step once the story is closed.
        LaunchToMainMenu();
        Do("click PlayButton", "wait 3", "click CloseStoryButton");
        Assert.StartsWith("The Green Gem indicates your level.", Step);
        Do("click TutorialText");
        Assert.StartsWith("The Level Progress Bar", Step);
    }
}
