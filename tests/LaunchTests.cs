/*
 * Drives the game from launch through the splash screen, the main menu and the first scene
 * changes, using StartTest's commands to wait, press keys and click. The tests then check scene
 * names, sprite alpha, label text, save files and camera audio. Each test writes its save folder
 * with SaveProfile before Launch or LaunchToMainMenu, because the game reads the profile and user
 * list when it starts. Several tests launch twice, so the second run reads back what the first one
 * wrote.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class LaunchTests : StartTest
{
    /// <summary>
    /// Reads the current alpha of the named sprite's UISprite, so the sprite must exist in the
    /// scene that is loaded.
    /// </summary>
    static float Alpha(string sprite) { return Find(sprite).GetComponent<UISprite>().alpha; }

    [Fact]
    public void SplashFadesEachSpriteInTurnAKeySkipsAPhaseThenTheMainMenuOpens()
    {
        SaveProfile(new UserInfo { characterName = "Ada" });
        Launch();
        Assert.Equal("Splash", Application.loadedLevelName);
        // After half a second the first logo is mid-fade and the second is still at zero, so the
        // sprites fade one after another rather than together.
        Do("wait 0.5");
        Assert.InRange(Alpha("CompanyLogo"), 0.05f, 0.85f);
        Assert.Equal(0f, Alpha("EngineLogo"));

        // A key press ends the running phase at once: the first logo drops straight to zero
        // instead of finishing its fade, and the next logo begins.
        Do("key Space");
        Assert.Equal(0f, Alpha("CompanyLogo"));
        Do("wait 0.5");
        Assert.InRange(Alpha("EngineLogo"), 0.05f, 0.85f);

        // Twelve more seconds lets the remaining phases run out and the main menu load.
        Do("wait 12");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal("v1.20.02", Text("VersionLabel"));
        // A named profile puts its character name on a second line after "Play"; a guest sees
        // plain "Play", as the next test shows.
        Assert.Equal("Play\nAda", Text("PlayLabel"));
    }

    [Fact]
    public void TheSavedVersionIsReadUnderALocaleWithADecimalCommaAndASaveWithNoVersionIsCleared()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // A culture whose decimal separator is a comma; the saved version must still parse, or the
        // profile would be cleared as unversioned.
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
        try
        {
            SaveProfile(new UserInfo { characterName = "Ada", level = 5 });
            LaunchToMainMenu();
            Assert.Equal("Play\nAda", Text("PlayLabel"));
            Assert.Equal(5, LoadProfile("Ada").level);
        }
        finally { CultureInfo.CurrentCulture = culture; }

        // A save with no version is cleared, and the menu opens for a guest.
        UserInfo old = new UserInfo { characterName = "Ada", level = 5 };
        // Saved directly rather than through SaveProfile, so no current version is stamped on it,
        // while users.xml still lists the name from the run above.
        old.Save(SaveFolder + "/Ada.xml");
        LaunchToMainMenu();
        // The launch drops the unversioned save: the label has no name, the user list falls back
        // to Guest and the profile file is deleted.
        Assert.Equal("Play", Text("PlayLabel"));
        Assert.Equal(new[] { "Guest" }, Settings.allUsernames);
        Assert.False(File.Exists(SaveFolder + "/Ada.xml"));
    }

    [Fact]
    public void TheProfileAndUserListAreSavedEncryptedAndLoadedOnTheNextStart()
    {
        LaunchToMainMenu();
        // With no saved profile the menu starts as a guest, and typing a name on the Normal
        // difficulty creates the player.
        Do("click ProfileButton", "wait 2", "click NormalButton", "type NameInput Ada");
        string users = File.ReadAllText(SaveFolder + "/users.xml");
        string profile = File.ReadAllText(SaveFolder + "/Ada.xml");
        // Neither the name in the user list nor the profile's root element appears as plain text,
        // so both files are written encrypted.
        Assert.DoesNotContain("Ada", users);
        Assert.DoesNotContain("<UserInfo", profile);
        // No Guest file stays behind once a named player exists.
        Assert.False(File.Exists(SaveFolder + "/Guest.xml"));

        LaunchToMainMenu();
        Assert.Equal("Play\nAda", Text("PlayLabel"));
        Assert.Equal("Normal", Settings.userSettings.difficulty);
        Assert.Equal(new[] { "Ada" }, Settings.allUsernames);
    }

    [Fact]
    public void MusicPlaysAtTheProfileVolumeAndFadesOutBeforeTheNextScene()
    {
        SaveProfile(new UserInfo { characterName = "Ada", musicVolume = 0.6f });
        LaunchToMainMenu();
        // The music is the AudioSource on the camera tagged MainCamera.
        AudioSource music = GameObject.FindWithTag("MainCamera").audio;
        Assert.True(music.isPlaying);
        // The third argument is decimal precision, so the volume is compared to three places.
        Assert.Equal(0.6f, music.volume, 3);

        // 0.3 seconds after the click the menu is still loaded and the volume is partway down from
        // 0.6, so the scene change waits for a fade-out.
        Do("click BestiaryButton", "wait 0.3");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.InRange(GameObject.FindWithTag("MainCamera").audio.volume, 0.1f, 0.55f);
        Do("wait 2");
        Assert.Equal("Bestiary", Application.loadedLevelName);
        // The camera is looked up again after the load, so the check reads whatever camera the
        // Bestiary scene has.
        music = GameObject.FindWithTag("MainCamera").audio;
        Assert.True(music.isPlaying);
        Assert.Equal(0.6f, music.volume, 3);
    }

    [Fact]
    public void PlayLeadsANamedPlayerIntoTheBattlefieldWithTheToolbarAndAGuestToTheProfileScreen()
    {
        LaunchToMainMenu();
        // A guest who presses Play goes to the profile screen first.
        Do("click PlayButton", "wait 2");
        Assert.Equal("Profile", Application.loadedLevelName);
        Do("type NameInput Ada", "wait 1");
        // Naming the player loads scene index 2 at once.
        Assert.Equal(2, Application.loadedLevel);
        Assert.NotNull(GameObject.FindWithTag("Toolbar").GetComponent<ToolbarScript>());

        LaunchToMainMenu();
        Do("click PlayButton", "wait 2");
        // A named player goes straight from Play to scene 2, and only one Toolbar object exists
        // after a second launch.
        Assert.Equal(2, Application.loadedLevel);
        Assert.Single(GameObject.FindGameObjectsWithTag("Toolbar"));
    }
}
