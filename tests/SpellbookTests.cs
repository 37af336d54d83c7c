/*
 * Exercises the Spellbook scene: buying spells with XP, buying gear with gold, ranking passive
 * spells, dragging owned items onto toolbar slots, the unlocks popup and the options panel.
 * ToSpellbook saves the given profile past the tutorial, launches, presses Play so the persistent
 * Toolbar exists, then loads scene 3 directly. Each test sets level, XP, gold and ownership in the
 * UserInfo up front, so each purchase and refusal can be checked against known numbers. The tests
 * read labels, slot contents and the saved profile.
 */
using UnityEngine;
using Xunit;

public class SpellbookTests : StartTest
{
    /// <summary>Saves Ada past the tutorial, then walks into the Spellbook. Until the Battlefield's
    /// Finish button leads there, the way in is Play (which makes the persistent Toolbar) and a
    /// direct load of scene 3.</summary>
    void ToSpellbook(UserInfo ada = null)
    {
        // With no profile the files already saved are reused, which the drag test relies on for
        // its second visit.
        if (ada != null)
        {
            ada.characterName = "Ada";
            ada.tutorialProgression = -1;
            SaveProfile(ada);
        }
        LaunchToMainMenu();
        Do("click PlayButton", "wait 2");
        // Scene 3 is loaded directly after Play, so the Toolbar made by Play is already there.
        Application.LoadLevel(3);
        Do("wait 1");
        Assert.Equal("Spellbook", Application.loadedLevelName);
    }

    static string InSlot(string slot)
    {
        GameObject s = Find(slot);
        // Slot names starting with "Spell" hold a DragDropSurface and the others a
        // DragDropSurfaceGear; both expose the button currently placed on them.
        GameObject item = slot.StartsWith("Spell") ? s.GetComponent<DragDropSurface>().currentButton : s.GetComponent<DragDropSurfaceGear>().currentButton;
        // Unity's object truth test gives an empty string when the slot holds no button.
        return item ? item.name : "";
    }

    [Fact]
    public void BuyingASpellSpendsXPSavesItAndPutsItInTheFirstEmptySlotUnlessTooDearOrLocked()
    {
        UserInfo ada = new UserInfo { level = 7, currentXP = 1050 };
        ada.individualSpellsObtained[0] = true;
        ada.spellButtons[0] = "Gust";
        ToSpellbook(ada);
        // The first click opens a confirmation, and No closes it with the XP still at 1050.
        Do("click Crack");
        Assert.NotNull(Find("YesButton"));
        Do("click NoButton");
        Assert.Null(Find("BuyBox"));
        Assert.Equal("1050", Text("XPLabel"));

        // Yes buys the spell: 1050 drops to 950, so it costs 100 XP.
        Do("click Crack", "click YesButton");
        Assert.Null(Find("BuyBox"));
        Assert.Equal("950", Text("XPLabel"));
        // Once owned, the dark fill over the icon drops to zero.
        Assert.Equal(0f, Find("Crack/FilledSprite (BlackTransparent)").GetComponent<UIFilledSprite>().fillAmount);
        // Slot 1 holds Gust, so the new spell goes into slot 2, the first empty one.
        Assert.Equal("Crack", InSlot("SpellSlot2"));
        UserInfo saved = LoadProfile("Ada");
        Assert.Equal(950, saved.currentXP);
        Assert.True(saved.individualSpellsObtained[1]);
        // The range takes the first three toolbar entries, which show the spell added after Gust.
        Assert.Equal(new[] { "Gust", "Crack", "" }, saved.spellButtons[..3]);

        // Ignite costs more than the 950 left, so a popup shows and no buy box opens.
        Do("click Ignite");
        Assert.Equal("You need more XP to learn that Spell.", Text("PopupLabel"));
        Assert.Null(Find("BuyBox"));
        // The popup clears itself within three seconds.
        Do("wait 3");
        Assert.Null(Find("PopupLabel"));
        // Burst needs level 9 and the player is level 7.
        Do("click Burst");
        Assert.Equal("You must be level 9 to learn that Spell", Text("PopupLabel"));
        // A spell not owned is refused by the slots too.
        Do("wait 3", "drag Ignite SpellSlot3", "wait 3", "drag Burst SpellSlot4");
        Assert.Equal("", InSlot("SpellSlot3") + InSlot("SpellSlot4"));
        Assert.Equal(new[] { "Gust", "Crack", "", "" }, LoadProfile("Ada").spellButtons[..4]);
    }

    [Fact]
    public void BuyingGearSpendsGoldRaisesTheStockAndSavesUnlessTooDearOrLocked()
    {
        // 150 gold drops to 50, so a shortsword costs 100, and it fills the first gear slot.
        ToSpellbook(new UserInfo { level = 7, currentGold = 150 });
        Do("click ShortSwordBuy");
        Assert.Equal("1", Text("Shortsword/Amount"));
        Assert.Equal("50", Text("GoldLabel"));
        Assert.Equal("Shortsword", InSlot("GearSlot1"));
        UserInfo saved = LoadProfile("Ada");
        Assert.Equal(1, saved.stockpiledGear[0]);
        Assert.Equal(50, saved.currentGold);
        Assert.Equal("Shortsword", saved.gearButtons[0]);

        // The 50 gold left is short of the 100 price.
        Do("click ShortSwordBuy");
        Assert.Equal("You need more gold to buy that item.", Text("PopupLabel"));
        Do("wait 3", "click FishingNetBuy");
        // The fishing net needs level 8, one above the player's 7.
        Assert.Equal("You must be level 8 to buy that item.", Text("PopupLabel"));
        Assert.Equal(1, LoadProfile("Ada").stockpiledGear[0]);
    }

    [Fact]
    public void PassiveRanksCostXPExcellencyStopsAtFiveMasteryNeedsItAndStopsAtTen()
    {
        // Index 0 is Air Excellency at 4 of 5, index 2 is at 5 and index 6 is Fire Mastery at its
        // cap of 10.
        UserInfo ada = new UserInfo { level = 25, currentXP = 40000 };
        ada.passiveSpellsObtained[0] = 4;
        ada.passiveSpellsObtained[2] = 5;
        ada.passiveSpellsObtained[6] = 10;
        ToSpellbook(ada);
        Assert.Equal("4/5", Text("Air Excellency/Label"));
        // Air Mastery shows no rank label while Air Excellency is below 5.
        Assert.Null(Find("Air Mastery/Label"));
        Assert.Equal("10/10", Text("Fire Mastery/Label"));

        // Buying Air Mastery while it is still locked is refused with the XP message.
        Do("click Air Mastery");
        Assert.Equal("You need more XP to learn that Spell.", Text("PopupLabel"));
        // The fifth excellency rank unlocks Air Mastery at 0/10 and removes its cover.
        Do("wait 3", "click Air Excellency");
        Assert.Equal("5/5", Text("Air Excellency/Label"));
        Assert.Equal("0/10", Text("Air Mastery/Label"));
        Assert.Null(Find("Air Mastery/BoughtCover"));
        // Clicks on Air Excellency at 5/5 and Fire Mastery at 10/10, after which the XP label
        // reads 32000.
        Do("click Air Excellency", "click Fire Mastery");
        Assert.Equal("32000", Text("XPLabel"));
        // One mastery rank is bought, moving the label from 0 to 1.
        Do("click Air Mastery");
        Assert.Equal("1/10", Text("Air Mastery/Label"));

        // The battle reads these: Tower (health) and TowerGrid (missile damage) take index 0 as
        // Air Excellency and index 4 as Air Mastery.
        UserInfo saved = LoadProfile("Ada");
        // 32000 drops to 22000, so the first Air Mastery rank cost 10000.
        Assert.Equal(22000, saved.currentXP);
        Assert.Equal(new[] { 5, 0, 5, 0, 1, 0, 10, 0 }, saved.passiveSpellsObtained);
    }

    [Fact]
    public void DraggingOwnedItemsOntoSlotsSavesTheToolbarOneSlotPerItemAndItShowsOnTheNextVisit()
    {
        UserInfo ada = new UserInfo { level = 10 };
        // Gust and Crack are owned and two shortswords are stocked, while only Gust sits on the
        // toolbar.
        ada.individualSpellsObtained[0] = ada.individualSpellsObtained[1] = true;
        ada.stockpiledGear[0] = 2;
        ada.spellButtons[0] = "Gust";
        ToSpellbook(ada);
        Assert.Equal("Gust", InSlot("SpellSlot1"));
        // Each slot shows its key: slot 1 shows 1 and gear slot 1 shows Q.
        Assert.Equal("1", Text("SpellSlot1/Label"));
        Assert.Equal("Q", Text("GearSlot1/Label"));

        // Dragging Gust into slot 2 takes it out of slot 1, so an item fills only one slot.
        Do("drag Crack SpellSlot3", "drag Gust SpellSlot2", "drag Shortsword GearSlot2");
        Assert.Equal("", InSlot("SpellSlot1"));
        Assert.Equal("Gust", InSlot("SpellSlot2"));
        Assert.Equal("Crack", InSlot("SpellSlot3"));
        // Dragging a toolbar item onto a non-slot target, here the level label, empties its slot.
        Do("drag SpellSlots/Crack LevelLbl");
        Assert.Equal("", InSlot("SpellSlot3"));
        UserInfo saved = LoadProfile("Ada");
        // Each toolbar keeps six entries, and empty ones are saved as empty strings.
        Assert.Equal(new[] { "", "Gust", "", "", "", "" }, saved.spellButtons);
        Assert.Equal(new[] { "", "Shortsword", "", "", "", "" }, saved.gearButtons);

        // The second visit is given no profile, so the slots come from what the drags saved.
        ToSpellbook();
        Assert.Equal("Gust", InSlot("SpellSlot2"));
        Assert.Equal("Shortsword", InSlot("GearSlot2"));
        // Dragging the gear off the toolbar is saved as well.
        Do("drag GearSlots/Shortsword LevelLbl");
        Assert.Equal("", LoadProfile("Ada").gearButtons[1]);
    }

    [Fact]
    public void TheNewUnlocksPopupShowsWhatThisLevelAndTheNextBringAndOKClosesIt()
    {
        // At level 4 Crack unlocks now, there is no second line, and the third line lists what
        // level 5 brings.
        ToSpellbook(new UserInfo { level = 4 });
        Assert.Equal("New Spell Available", Text("Line1"));
        Assert.Equal("Crack", Text("ItemLbl1"));
        Assert.Null(Find("Line2"));
        Assert.Equal("Spell Available Next Level", Text("Line3"));
        Assert.Equal("Mastery:\nExcellency 2", Text("ItemLbl3"));
        Do("click OKButton");
        // OK removes the popup together with its labels.
        Assert.Null(Find("NewShitPopup"));
        Assert.Null(Find("ItemLbl1"));

        // At level 26 the first line announces gear instead of a spell.
        ToSpellbook(new UserInfo { level = 26 });
        Assert.Equal("New Gear Available", Text("Line1"));
        Assert.Equal("Amplifier", Text("ItemLbl1"));
    }

    [Fact]
    public void OptionsOpenAndCloseByButtonOrEscapeAndFinishedGoesToTheBattlefield()
    {
        ToSpellbook(new UserInfo { level = 4 });
        // Clears the output so the exception check covers only the options actions.
        Output.GetStringBuilder().Clear();
        Do("click OptionsButton");
        Assert.NotNull(Find("MusicSlider"));
        // Item colliders are disabled while the panel is open, so clicks cannot reach the items
        // behind it.
        Assert.False(Find("Crack").collider.enabled);
        Do("click ResumeButton");
        Assert.Null(Find("MusicSlider"));
        Assert.True(Find("Crack").collider.enabled);
        // Escape toggles the panel open and closed as the Resume button does.
        Do("key Escape");
        Assert.NotNull(Find("MusicSlider"));
        Do("key Escape");
        Assert.Null(Find("MusicSlider"));
        Assert.DoesNotContain("Exception", Output.ToString());

        // Finished returns to the Battlefield with the Toolbar still present.
        Do("click FinishedButton", "wait 1");
        Assert.Equal("Battlefield", Application.loadedLevelName);
        Assert.NotNull(GameObject.FindWithTag("Toolbar"));
    }
}
