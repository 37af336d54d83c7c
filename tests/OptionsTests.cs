/*
 * Checks the options screen opened from the main menu. Sliders and checkboxes act at once and are
 * written to the saved profile. A key is bound to one action at a time and a reset restores the
 * defaults. A binding made from the battlefield's pause menu takes effect without a restart. A
 * second test covers when binding is refused.
 */
using UnityEngine;
using Xunit;

public class OptionsTests : StartTest
{
    [Fact]
    public void VolumesTogglesAndKeyBindingsChangeAndSave()
    {
        // A player past the tutorial (key binding is refused during it).
        UserInfo ada = new UserInfo { characterName = "Ada", level = 5, tutorialProgression = -1 };
        // A shortsword in gear slot one with one in stock, so the key pressed later on the
        // battlefield has something to equip.
        ada.gearButtons[0] = "Shortsword";
        ada.stockpiledGear[0] = 1;
        SaveProfile(ada);
        LaunchToMainMenu();
        Do("click OptionsButton");
        // The options panel replaces the menu panel, so the menu's items are gone while it is
        // open.
        Assert.Null(Find("PlayButton"));
        Assert.Null(Find("CalvatecURLLabel"));

        Do("slide MusicSlider 0.7", "slide SFXSlider 0.3");
        Assert.Equal(0.7f, GameObject.FindWithTag("MainCamera").audio.volume, 3);
        // Each check command toggles its box, and here that turns both rune sound and fullscreen
        // off, as the saved flags below show.
        Do("check RuneSoundCheckbox", "check FullscreenCheckbox");
        Assert.False(Screen.fullScreen);
        UserInfo saved = LoadProfile("Ada");
        Assert.Equal(0.7f, saved.musicVolume, 3);
        Assert.Equal(0.3f, saved.soundEffectVolume, 3);
        Assert.False(saved.runeSoundOn);
        Assert.False(saved.fullscreenOn);

        Do("click b3 1", "key P");
        Assert.Equal(KeyCode.P, LoadProfile("Ada").primeKeyBindings[2]);
        Assert.Equal("P", Text("b3 1/Label"));
        // Binding P to the fifth action while the third holds it moves the key: the third action
        // becomes None and its label shows so.
        Do("click b5 1", "key P");
        saved = LoadProfile("Ada");
        Assert.Equal(KeyCode.P, saved.primeKeyBindings[4]);
        Assert.Equal(KeyCode.None, saved.primeKeyBindings[2]);
        Assert.Equal("None", Text("b3 1/Label"));

        // Reset puts the default number keys back, Alpha3 for index 2 and Alpha5 for index 4.
        Do("click ResetButton");
        saved = LoadProfile("Ada");
        Assert.Equal(KeyCode.Alpha3, saved.primeKeyBindings[2]);
        Assert.Equal(KeyCode.Alpha5, saved.primeKeyBindings[4]);
        Assert.Equal("Alpha5", Text("b5 1/Label"));

        Do("click MainMenuButton");
        Assert.Null(Find("MusicSlider"));
        Assert.NotNull(Find("PlayButton"));

        // On the battlefield a new key works right away and the old one no longer does.
        Do("click PlayButton", "wait 5", "key Escape", "click b7 1", "key V", "click ResumeGameButton", "key Q");
        ToolbarScript toolbar = GameObject.FindWithTag("Toolbar").GetComponent<ToolbarScript>();
        Assert.Equal("", toolbar.activeGear);
        Do("key V");
        Assert.Equal("Shortsword", toolbar.activeGear);
    }

    [Fact]
    public void KeyBindingIsRefusedDuringTheTutorialAndEscapeIsNeverBound()
    {
        SaveProfile(new UserInfo { characterName = "Ada" });
        LaunchToMainMenu();
        Do("click OptionsButton", "click b1 1", "key P");
        // A fresh UserInfo has not finished the tutorial, so P is refused and the first action
        // keeps Alpha1.
        Assert.Equal(KeyCode.Alpha1, LoadProfile("Ada").primeKeyBindings[0]);

        // Marks the tutorial as finished, yet Escape is still not accepted as a binding.
        Settings.tutorialProgression = -1;
        Do("click b1 1", "key Escape");
        Assert.Equal(KeyCode.Alpha1, LoadProfile("Ada").primeKeyBindings[0]);
    }
}
