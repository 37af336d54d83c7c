/*
 * Builds the Battlefield scene and registers the prefabs its scripts spawn. Battlefield first puts
 * the main scripts on the camera, then creates the rune grid, the tower, the sound parts, the HUD
 * and toolbar, and the options, summary, story, popup and tutorial panels. It assigns each widget
 * to the script field that uses it and ends with the lane markers. BattlefieldPrefabs registers,
 * under ResourcePaths names, blank particle effects, the ten rune kinds, the five missiles, scroll
 * and gold drops, and the gear objects. Effect is the helper both parts use for blank effects.
 */
using System;
using System.IO;
using System.Linq;
using MasterConstList;
using UnityEngine;

/// <summary>Scene 2, the Battlefield, and the prefabs it loads: mobs, runes, missiles, drops, gear.</summary>
public static partial class Scenes
{
    /// <summary>
    /// The five element runes get a Rune_ tag, and the missile prefabs are built from the same
    /// names.
    /// </summary>
    static readonly string[] Elements = { "Fire", "Water", "Earth", "Air", "Void" };
    /// <summary>
    /// Runes outside the elements stay Untagged and get SpecialRuneScript. Together with Elements
    /// they give ten names, in the same order as RuneNames in Commands.
    /// </summary>
    static readonly string[] SpecialRunes = { "Coin", "Gem", "Health", "TreasureChest", "Bomb" };

    /// <summary>The sound purposes the scripts play; SFXControl keeps its groups in this order, and
    /// group 0 is the priority voice, group 1 the narration.</summary>
    static readonly string[] SoundPurposes =
    {
        "Priority", "Voice", "Rune Click", "Rune Drag", "Rune Drag Fail", "Fire Missile", "Wave", "Gear",
        "Spell", "Amplify", "Boss Death", "Goblin Death", "Dorc Death", "Rat Death", "Turtoom Death",
        "Void Death", "Garguantupine Death", "Turtoom Attack", "Goblin Wizard Attack",
        "The Obliterator Attack", "The Obliterati Attack", "Gold Pile Collection", "Scroll Collection",
    };

    /// <summary>
    /// Builds the Battlefield scene, wiring each widget into the script fields that use it.
    /// </summary>
    static partial void Battlefield()
    {
        // The main camera carries most of the battlefield scripts, and the boss music is given a
        // length of 180 seconds.
        GameObject cam = MainCamera("Battlefield", false);
        cam.GetComponent<MusicControl>().bossMusic = new AudioClip { name = "Boss Music", length = 180f };
        Add<GlowEffect>(cam);
        NGUIBattleFieldUIScript ui = Add<NGUIBattleFieldUIScript>(cam);
        BattleFieldToolbar bar = Add<BattleFieldToolbar>(cam);
        Add<OptionsScript>(cam);
        // The second camera hosts UICamera and has depth 1, so it draws after any camera of lower
        // depth.
        GameObject uiCam = Obj("UI Camera");
        Add<Camera>(uiCam).depth = 1;
        Add<UICamera>(uiCam);
        GameObject root = Obj("UI Root");

        // The rune grid, the tower and the sound effects.
        GameObject gridObj = Obj("TowerGrid", null, "TowerGrid");
        // A centre of 8,-0.5 with a scale of 8 by 15 spans x 4 to 12 and y -8 to 7, which are the
        // cells Commands.ShowField prints as x 4..11 and y -8..6.
        gridObj.transform.position = new Vector3(8f, -0.5f, 5f);
        gridObj.transform.localScale = new Vector3(8f, 15f, 10f);
        Add<MeshRenderer>(gridObj);
        TowerGrid grid = Add<TowerGrid>(gridObj);
        grid.gridMat = new Material { name = "GridMat" };
        // The tower sets the grid's missile damage once the grid has started, so it comes second.
        GameObject tower = Obj("Tower", null, "Player");
        tower.transform.position = new Vector3(3.5f, -1f, 5f);
        Add<Tower>(tower);
        GameObject sfx = Obj("SFXControl", null, "SFXControl");
        // SFXControl receives the purposes as its list, and the loop below creates one child per
        // purpose in the same order.
        Add<SFXControl>(sfx).SFXList = SoundPurposes;
        foreach (string purpose in SoundPurposes)
        {
            GameObject part = Obj(purpose, sfx);
            Add<AudioSource>(part).clip = new AudioClip { name = purpose };
            SFXPart p = Add<SFXPart>(part);
            p.Purpose = purpose;
            // The Priority part gets priority 1 and every other part gets 2; each part cuts off
            // after ten seconds.
            p.Priority = purpose == "Priority" ? 1 : 2;
            p.cutoffTime = 10f;
        }

        // The HUD: health, level progress and boss bars, level/wave, gold and XP.
        GameObject hud = Panel(root, "HUD").gameObject;
        ui.playerHealth = Slider(hud, "TowerHealthBar", null, null);
        ui.bossHealth = Slider(hud, "BossHealthBar", null, null);
        ui.LevelProgBar = Slider(hud, "LevelProgressBar", null, null, 0f);
        ui.Level = Label(hud, "LevelLabel");
        ui.Wave = Label(hud, "WaveLabel");
        bar.gold = Label(hud, "GoldLabel");
        bar.xp = Label(hud, "XPLabel");
        // The toolbar keeps a reference to the crosshairs sprite, which starts hidden.
        bar.crosshairsImg = Child<UISlicedSprite>(hud, "Crosshairs");
        Hide(bar.crosshairsImg);

        // The toolbar: six spell and six gear buttons, the first bound to key slot 0.
        battlefieldToolbarButton[] slots = new battlefieldToolbarButton[12];
        // Indexes 0 to 5 become SpellButton1 to SpellButton6, and indexes 6 to 11 become
        // GearButton1 to GearButton6, since i - 5 turns 6 into 1; buttonNumber keeps the overall
        // index.
        for (int i = 0; i < 12; i++)
        {
            string name = i < 6 ? "SpellButton" + (i + 1) : "GearButton" + (i - 5);
            GameObject b = Button(hud, name, null, "CastSpell");
            Child<UISprite>(b, "Sprite");
            Child<UIFilledSprite>(b, "FilledSprite").fillAmount = 0f;
            Label(b, "Labelcount");
            slots[i] = Add<battlefieldToolbarButton>(b);
            slots[i].buttonNumber = i;
            slots[i].isSpell = i < 6;
            slots[i].buttonString = Label(b, "KeyLabel");
        }
        // The twelve slots go to the toolbar's fixed fields in index order.
        bar.spellslot1 = slots[0]; bar.spellslot2 = slots[1]; bar.spellslot3 = slots[2];
        bar.spellslot4 = slots[3]; bar.spellslot5 = slots[4]; bar.spellslot6 = slots[5];
        bar.gearslot1 = slots[6]; bar.gearslot2 = slots[7]; bar.gearslot3 = slots[8];
        bar.gearslot4 = slots[9]; bar.gearslot5 = slots[10]; bar.gearslot6 = slots[11];
        // This button is kept in a variable because it joins the toolbar buttons in the summary's
        // collidersToDisable.
        GameObject optionsButton = Button(hud, "OptionsButton", cam, "ShowOptions");

        // The options panel: as on the main menu, with Resume and Main Menu.
        UIPanel options = OptionsPanel(root, cam);
        // Resume sends the same ShowOptions message to the main camera as the HUD's options button
        // does.
        Button(options.gameObject, "ResumeGameButton", cam, "ShowOptions");
        Button(options.gameObject, "MainMenuButton", cam, "HitMenu");
        // The panel starts hidden, and NGUIBattleFieldUIScript holds it as optionsPanel.
        Hide(options);
        ui.optionsPanel = options;

        // Waves with the level summary and the story scroll on the same object.
        GameObject wavesObj = Obj("Waves", null, "Waves");
        // Waves, EndOfLevel and StoryScroll share one object, which is also the message target of
        // the summary, story and tutorial buttons below.
        Waves waves = Add<Waves>(wavesObj);
        EndOfLevel end = Add<EndOfLevel>(wavesObj);
        StoryScroll story = Add<StoryScroll>(wavesObj);
        waves.waveClips = new[] { new AudioClip { name = "Wave Start 0" }, new AudioClip { name = "Wave Start 1" } };

        UIPanel summary = Panel(root, "LevelSummaryPanel");
        GameObject s = summary.gameObject;
        end.LevelSummaryPanel = summary;
        end.StatLabels = new[] { Label(s, "SummaryStats1"), Label(s, "SummaryStats2") };
        GameObject finishGroup = Obj("FinishButtonGroup", s);
        // Finish Level sends FinishLevelClicked to the Waves object.
        end.FinishLevelButton = Button<UIImageButton>(finishGroup, "FinishLevelButton", wavesObj, "FinishLevelClicked");
        Label(end.FinishLevelButton.gameObject, "Label", "Finish Level");
        Child<UISlicedSprite>(end.FinishLevelButton.gameObject, "Background");
        waves.storyButton = Button<UIImageButton>(s, "StoryButton", wavesObj, "StoryClicked");
        end.storyButtonLbl = Label(waves.storyButton.gameObject, "StoryButtonLabel");
        end.DisabledButton = Button<UIButton>(s, "DisabledButton", null, null);
        // Thirteen objects in total: the twelve toolbar buttons and the options button.
        end.collidersToDisable = slots.Select(b => b.gameObject).Concat(new[] { optionsButton }).ToArray();
        Hide(summary);

        story.storyPanel = Panel(root, "StoryPanel");
        GameObject st = story.storyPanel.gameObject;
        story.spritePage = Child<UISprite>(st, "StoryPage");
        story.StoryTextLabel = Label(st, "StoryText");
        story.buttons = new[] { Button<UIImageButton>(st, "NextPageButton", wavesObj, "NextPage"), Button<UIImageButton>(st, "PrevPageButton", wavesObj, "PrevPage") };
        story.backButtonLbl = Label(Button(st, "CloseStoryButton", wavesObj, "CloseStoryScroll"), "CloseStoryLabel");
        // Ten chapter voice clips, named Chapter 1 to Chapter 10.
        story.chapterVoiceClips = Enumerable.Range(1, 10).Select(c => new AudioClip { name = "Chapter " + c }).ToArray();
        // Story.txt is read from the program's base directory each time the scene is built, and
        // CRLF pairs become \n.
        story.textAsset = new TextAsset { name = "Story", text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Story.txt")).Replace("\r\n", "\n") };

        // The first-time popup of the special runes, and the tutorial panel.
        UIPanel popup = Panel(root, "FirstTimePopupPanel");
        grid.firstTimePopupLbl = Label(popup.gameObject, "FirstTimePopupText");
        Hide(popup);
        waves.tutPanel = Panel(root, "TutorialPanel");
        GameObject t = waves.tutPanel.gameObject;
        waves.tutBackground = Child<UISlicedSprite>(t, "TutorialBackground");
        waves.tutLabel = Label(t, "TutorialText");
        waves.tutImage = Child<UISprite>(t, "TutorialImage");
        waves.tutArrow = Child<UISprite>(t, "TutorialArrow");
        // Skip sends CloseTutorial to the Waves object.
        waves.skipTutButton = Button<UIImageButton>(t, "SkipTutorialButton", wavesObj, "CloseTutorial");
        Hide(waves.tutPanel);

        HelpButtonScript help = Help(root, st, options.gameObject);
        // The help button is given the options, summary, story and popup panels.
        help.BattlefieldObjects = new[] { options.gameObject, s, st, popup.gameObject };

        // The ground of the fifteen lanes, where gear is put down (rows 0 to 14, y = 6 - row).
        for (int row = 0; row < 15; row++)
            Obj("Lane" + (row + 1), root).transform.position = new Vector3(-3f, 6.5f - row, 5f);
    }

    /// <summary>
    /// Registers, by path, everything the battlefield scripts load.
    /// </summary>
    static partial void BattlefieldPrefabs()
    {
        // StandIn.Kind pairs each of these resource names with a Unity type; no object is built
        // for them.
        StandIn.Kind("f_StoryImages", typeof(Texture2D));
        StandIn.Kind("f_GameProgressionTitles", typeof(Texture2D));
        StandIn.Kind("f_WallTextures", typeof(Texture2D));
        StandIn.Kind("TowerWallMat", typeof(Material));
        foreach (string effect in new[] { "Rune Drag", "Rune Drag Fail", "Rune Click", "Missile Fired" })
            StandIn.Kind(ResourcePaths.GetSFXByEffect(effect), typeof(AudioClip));

        // The particle effects: blank, gone after a second like a spent effect (the mouse-over
        // rings stay until the rune removes them).
        string[] runeEffects =
        {
            "Rune Destruction", "Coin Collection", "Chest Collection", "Gem Collection", "Health Collection",
            "Bomb Explosion", "Bomb Full Grid Explosion", "Match 4", "Match 5 Gem", "Match 5 Health", "Match 6", "Match 7",
            "Air Destruction", "Fire Destruction", "Water Destruction", "Earth Destruction", "Geyser", "Healing Rain",
            "Inferno", "Burn", "Sandblast", "Whirlwind", "Tsunami", "Hurricane", "Firestorm", "Firestorm Explosion",
            "Earthquake", "Bury", "Gale",
        };
        // Every listed rune effect is registered as spent, so it gets a particle system and
        // removes itself.
        foreach (string effect in runeEffects) Effect(ResourcePaths.GetRunePrefabByName(effect), true);
        // Three full effects come in four numbered variants each, the path with 1 to 4 appended.
        foreach (string full in new[] { "Tsunami - Full", "Firestorm - Full", "Earthquake - Full" })
            for (int n = 1; n <= 4; n++) Effect(ResourcePaths.GetRunePrefabByName(full) + n, true);
        // Hurricane's full effect has one path, with no number appended.
        Effect(ResourcePaths.GetRunePrefabByName("Hurricane - Full"), true);
        // The six selection rings, one plain and one per element, get neither the particle system
        // nor the self-removing script.
        foreach (string ring in new[] { "", " Air", " Water", " Fire", " Earth", " Void" })
            Effect(ResourcePaths.GetRunePrefabByName("Rune Selection" + ring), false);
        foreach (string effect in new[] { "Missile Hit", "Air PE", "Earth PE", "Fire PE", "Void PE", "Water PE" })
            Effect(ResourcePaths.GetMissilePrefabByName(effect), true);
        foreach (string effect in new[] { "Web PE", "Fishing Net PE", "Frost Wand PE", "Frost Wand Burst PE", "Sword PE", "Bone Sword PE", "Silver Sword PE" })
            Effect(ResourcePaths.GetGearPrefabByName(effect), true);
        Effect(ResourcePaths.GoldCollectionPE, true);
        Effect(ResourcePaths.ScrollCollectionPE, true);
        Effect("PE_GameOverFire", true);

        // One TextMesh object serves as the RuneText prefab and as every rune's Text.
        GameObject text = Obj("Text");
        Add<TextMesh>(text);
        StandIn.Prefab("RuneText", text);
        foreach (string element in Elements.Concat(SpecialRunes))
        {
            // Element runes are tagged Rune_ plus the element, and special runes stay Untagged.
            GameObject rune = Obj("Prefab_Rune_" + element, null, Elements.Contains(element) ? "Rune_" + element : "Untagged");
            BoxCollider box = Add<BoxCollider>(rune);
            // With centre 0.5,0.5 and size 1, the collider covers the square from the rune's
            // position to one unit up and right, so the rune in cell x,y is hit at x+0.5,y+0.5.
            box.center = new Vector3(0.5f, 0.5f, 0f);
            box.size = new Vector3(1f, 1f, 10f);
            Add<MeshRenderer>(rune);
            Rune r = Add<Rune>(rune);
            r.element = element;
            r.Text = text;
            // Only the five special runes get SpecialRuneScript.
            if (!Elements.Contains(element)) Add<SpecialRuneScript>(rune);
            StandIn.Prefab(ResourcePaths.GetRunePrefabByName(element), rune);
        }

        foreach (string element in Elements)
        {
            GameObject missile = Obj("Prefab_MagicMissile_" + element, null, "Projectile");
            BoxCollider box = Add<BoxCollider>(missile);
            // Missiles are triggers 0.4 units wide and tagged Projectile, the tag the missile
            // count in Commands.ShowField reads.
            box.isTrigger = true;
            box.size = new Vector3(0.4f, 0.4f, 1f);
            Add<MeshRenderer>(missile);
            Add<Projectile>(missile).element = element;
            StandIn.Prefab(ResourcePaths.GetMissilePrefabByName(element), missile);
        }

        // The scroll and gold drops carry plain box colliders, not triggers.
        GameObject scroll = Obj("Prefab_Scroll");
        Add<BoxCollider>(scroll);
        Add<Scroll>(scroll);
        StandIn.Prefab(ResourcePaths.ScrollPrefab, scroll);
        // Gold drops come in types 1 to 3, with one prefab per type.
        foreach (int type in new[] { 1, 2, 3 })
        {
            GameObject gold = Obj("Prefab_Gold" + type);
            Add<BoxCollider>(gold);
            Add<Gold>(gold);
            StandIn.Prefab(ResourcePaths.GetGoldPrefabByType(type), gold);
        }

        // Blockade and Attack Dummy share one setup: tagged Barrier, a trigger, lasting 20 seconds
        // with 50 health, and each with a clip named after itself.
        foreach (string gear in new[] { "Blockade", "Attack Dummy" })
        {
            GameObject go = Obj(gear, null, "Barrier");
            Add<BoxCollider>(go).isTrigger = true;
            Barrier barrier = Add<Barrier>(go);
            barrier.duration = 20f;
            barrier.health = 50;
            barrier.clip = new AudioClip { name = gear };
            StandIn.Prefab(ResourcePaths.GetGearPrefabByName(gear), go);
        }
        // Grease lasts 15 seconds; the amplifier gets no duration here.
        GameObject grease = Obj("Grease");
        Add<BoxCollider>(grease).isTrigger = true;
        Grease g = Add<Grease>(grease);
        g.duration = 15f;
        g.clip = new AudioClip { name = "Grease" };
        StandIn.Prefab(ResourcePaths.GetGearPrefabByName("Grease"), grease);
        GameObject amplifier = Obj("Amplifier");
        Add<BoxCollider>(amplifier).isTrigger = true;
        Add<Amplifier>(amplifier);
        StandIn.Prefab(ResourcePaths.GetGearPrefabByName("Amplifier"), amplifier);
    }

    /// <summary>
    /// Registers a blank effect under path.
    /// </summary>
    static void Effect(string path, bool spent)
    {
        // LastIndexOf gives -1 when there is no '/', so for "PE_GameOverFire" the whole path
        // becomes the object's name.
        GameObject go = Obj(path.Substring(path.LastIndexOf('/') + 1));
        // Spent effects get a particle system and a ParticleEffectScript set to destroy just this
        // object; otherwise the object has neither.
        if (spent)
        {
            Add<ParticleSystem>(go);
            Add<ParticleEffectScript>(go).destroyThisOnly = true;
        }
        StandIn.Prefab(path, go);
    }
}
