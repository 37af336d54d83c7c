/*
 * Builds each scene of the game as plain GameObjects carrying the scripts, names, tags and links
 * those scripts expect, and registers the prefabs they load. RegisterPrefabs fills the shared
 * toolbarPrefab and gameSettingsPrefab fields and registers the mob, toolbar-button, boss and
 * tutorial prefabs. Build then creates one scene by index, and because MainMenu and Profile read
 * those two fields, RegisterPrefabs has to run first. Small helpers create named children with one
 * component each, buttons with a UIButtonMessage, and sliders, checkboxes and popups that name a
 * receiver and a handler. Larger helpers assemble the options panel, the help panel and the mob
 * models shared across scenes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MasterConstList;
using UnityEngine;

/// <summary>
/// What the editor's scenes and prefabs hand the scripts, and nothing else: per scene the objects
/// with their names, tags, scripts and links; the buttons a player clicks (an object named for the
/// button with a UIButtonMessage naming the script's handler); the prefabs registered with
/// Resources. No art: sprites, clips and models are blank placeholders.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Set by RegisterPrefabs and handed to the scripts of MainMenu and Profile; they stay null if
    /// either scene is built before registration.
    /// </summary>
    static GameObject toolbarPrefab, gameSettingsPrefab;

    /// <summary>The host's scene builder (StandIn.SceneBuilder).</summary>
    public static void Build(int index)
    {
        // Indices 0 to 6 each build one scene; any other index builds nothing.
        switch (index)
        {
            case 0: Splash(); break;
            case 1: MainMenu(); break;
            case 2: Battlefield(); break;
            case 3: Spellbook(); break;
            case 4: Bestiary(); break;
            case 5: Profile(); break;
            case 6: Credits(); break;
        }
    }

    /// <summary>The prefabs the scripts load or instantiate.</summary>
    public static void RegisterPrefabs()
    {
        // The registered toolbar and settings objects are also kept in the fields, so scenes can
        // pass those same objects to their scripts.
        toolbarPrefab = Obj("Toolbar", null, "Toolbar");
        Add<ToolbarScript>(toolbarPrefab);
        StandIn.Prefab("Toolbar", toolbarPrefab);

        gameSettingsPrefab = Obj("GameSettings", null, "GameSettings");
        Add<GameSettings>(gameSettingsPrefab);
        StandIn.Prefab("GameSettings", gameSettingsPrefab);

        // Every mob name is registered first, then the toolbar buttons, battlefield prefabs,
        // bosses and tutorial foes. The boss and tutorial registrations come after the loop, so
        // they are the later ones under the mob paths MobPrefab already filled.
        foreach (string mob in MobNameConstants.All_Mob_Names) MobPrefab(mob);
        SpellbookPrefabs();
        BattlefieldPrefabs();
        BossPrefabs();
        TutorialPrefabs();
    }

    // Scenes 2 and 3 and their prefabs (Scenes.Battlefield.cs, Scenes.Spellbook.cs).
    static partial void Battlefield();
    static partial void BattlefieldPrefabs();
    static partial void Spellbook();
    static partial void SpellbookPrefabs();
    // The boss prefabs (Scenes.Bosses.cs) and the tutorial's Goblin Tutor and Teeny Giant Rat
    // (Scenes.Tutorial.cs); they replace the plain models MobPrefab registers under the same paths.
    static partial void BossPrefabs();
    static partial void TutorialPrefabs();

    // ---- building blocks ----------------------------------------------------------------------

    static GameObject Obj(string name, GameObject parent = null, string tag = null)
    {
        // A null tag or parent leaves that property as the new object had it, so Obj(name) makes
        // an object at the scene root.
        GameObject go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    /// <summary>
    /// Each call makes a new child, so two calls with the same name give two siblings with that
    /// name.
    /// </summary>
    static T Child<T>(GameObject parent, string name) where T : Component { return Add<T>(Obj(name, parent)); }

    static UILabel Label(GameObject parent, string name, string text = "")
    {
        UILabel label = Child<UILabel>(parent, name);
        // Text defaults to an empty string; only a few labels here get fixed text.
        label.text = text;
        return label;
    }

    static UIPanel Panel(GameObject parent, string name) { return Child<UIPanel>(parent, name); }

    /// <summary>An object named for the button, with a collider and a UIButtonMessage that sends
    /// function to target on a click.</summary>
    static GameObject Button(GameObject parent, string name, GameObject target, string function)
    {
        // The collider is what lets NGUI's event camera hit the object, which is why every
        // clickable object built here gets one.
        GameObject go = Obj(name, parent);
        Add<BoxCollider>(go);
        UIButtonMessage message = Add<UIButtonMessage>(go);
        message.target = target;
        message.functionName = function;
        return go;
    }

    static T Button<T>(GameObject parent, string name, GameObject target, string function) where T : Component
    {
        // The extra component goes on the button object itself, so the returned component's
        // gameObject is the clickable one; the Bestiary cards and the Profile image buttons rely
        // on this.
        return Add<T>(Button(parent, name, target, function));
    }

    /// <summary>A slider, checkbox, popup or input that sends function to receiver when it changes.</summary>
    static UISlider Slider(GameObject parent, string name, GameObject receiver, string function, float value = 1f)
    {
        UISlider slider = Child<UISlider>(parent, name);
        // value sets the starting position; it defaults to 1, and the Bestiary spinner passes 0.
        slider.sliderValue = value;
        slider.eventReceiver = receiver;
        slider.functionName = function;
        return slider;
    }

    static UICheckbox Checkbox(GameObject parent, string name, GameObject receiver, string function)
    {
        UICheckbox box = Child<UICheckbox>(parent, name);
        Add<BoxCollider>(box.gameObject);
        box.eventReceiver = receiver;
        box.functionName = function;
        return box;
    }

    static UIPopupList Popup(GameObject parent, string name, GameObject receiver, string function)
    {
        UIPopupList list = Child<UIPopupList>(parent, name);
        Add<BoxCollider>(list.gameObject);
        list.eventReceiver = receiver;
        list.functionName = function;
        // The list gets a child Label alongside its collider.
        Label(list.gameObject, "Label");
        return list;
    }

    /// <summary>
    /// Deactivates the component's whole object and every child, which is why panels are hidden
    /// only after their contents are added.
    /// </summary>
    static void Hide(Component c) { c.gameObject.SetActiveRecursively(false); }

    /// <summary>The camera tagged MainCamera, with the NGUI event camera and the music player.</summary>
    static GameObject MainCamera(string musicScene, bool eventCamera = true)
    {
        GameObject cam = Obj("Main Camera", null, "MainCamera");
        Add<Camera>(cam);
        // Every caller in this class leaves eventCamera true; Splash builds its camera without
        // this helper, so it has no UICamera or music.
        if (eventCamera) Add<UICamera>(cam);
        AudioSource source = Add<AudioSource>(cam);
        // The clip carries only a name built from the scene, such as "Bestiary Music", and a
        // 180-second length; the same scene string also goes to MusicControl.scene.
        source.clip = new AudioClip { name = musicScene + " Music", length = 180f };
        source.loop = true;
        MusicControl music = Add<MusicControl>(cam);
        music.scene = musicScene;
        return cam;
    }

    static GameObject GameSettingsObject()
    {
        GameObject go = Obj("GameSettings", null, "GameSettings");
        Add<GameSettings>(go);
        return go;
    }

    /// <summary>The options panel of MainMenu, Battlefield and Spellbook: volume sliders, fullscreen
    /// and rune sound checkboxes, the 12 key-bind buttons "b1 1".."b12 1" with their "Label", Reset.
    /// Hidden; the scene adds its own navigation buttons.</summary>
    static UIPanel OptionsPanel(GameObject root, GameObject camera)
    {
        // The camera must already carry an OptionsScript; otherwise GetComponent gives null and
        // the first field write throws.
        OptionsScript options = camera.GetComponent<OptionsScript>();
        UIPanel panel = Panel(root, "OptionsPanel");
        GameObject p = panel.gameObject;
        options.musicslider = Slider(p, "MusicSlider", camera, "MusicSliderChanged");
        options.sfxslider = Slider(p, "SFXSlider", camera, "sfxSliderChanged");
        options.fullscreenbox = Checkbox(p, "FullscreenCheckbox", camera, "OnActivateFS");
        options.toggleRuneSound = Checkbox(p, "RuneSoundCheckbox", camera, "ToggleRuneSound");
        options.spells = Panel(p, "KeyBindings");
        for (int i = 1; i <= 12; i++)
        {
            // Key-bind buttons are named "b1 1" to "b12 1" with x running from 0 to 11, so for i =
            // 12 the object is "b12 1" with x = 11.
            GameObject b = Obj("b" + i + " 1", options.spells.gameObject);
            Add<BoxCollider>(b);
            Add<KeyBindButton>(b).x = i - 1;
            UIButtonMessage message = Add<UIButtonMessage>(b);
            // The message targets the button itself, so ButtonPressed reaches the scripts on that
            // same object, including its KeyBindButton.
            message.target = b;
            message.functionName = "ButtonPressed";
            Label(b, "Label");
        }
        Button(p, "ResetButton", camera, "ResetClicked");
        Label(p, "CalvatecURLLabel", "www.calvatec.com");
        // The panel is returned active; MainMenu and Spellbook add their own buttons and then hide
        // it.
        return panel;
    }

    /// <summary>The help dice and the help panel (topics, home, index, resume).</summary>
    static HelpButtonScript Help(GameObject root, GameObject story, GameObject options)
    {
        // The help button is given no target object, and its HelpButtonScript is added to that
        // same object.
        GameObject buttonObj = Button(root, "HelpButton", null, "HelpPressed");
        HelpButtonScript button = Add<HelpButtonScript>(buttonObj);
        // This is an empty array by default; Bestiary replaces it with its clickable objects.
        button.BattlefieldObjects = new GameObject[0];
        UIPanel panel = Panel(root, "HelpPanel");
        GameObject p = panel.gameObject;
        HelpNavagationDisplay nav = Add<HelpNavagationDisplay>(p);
        button.HelpPanel = panel;
        nav.HelpButton = buttonObj;
        // A null story or options argument is replaced by a new empty child of the help panel, so
        // these navigation fields are never left null.
        nav.story = story ?? Obj("Story", p);
        nav.options = options ?? Obj("Options", p);
        nav.LocPanelArrow = Child<UISprite>(p, "LocPanelArrow");
        nav.LocPanelTopic1Lbl = Label(p, "TopicLocation");
        nav.SceneLbl = Label(p, "SceneLabel");
        nav.IndexLbl = Label(p, "IndexLabel", "Index");
        nav.ExploreLbl = Label(p, "HelpText");
        nav.TopicLbls = new UILabel[16];
        // There are sixteen clickable topic labels, Topic1 to Topic16, and each points back at the
        // help panel through its HelpTextLink.
        for (int i = 0; i < 16; i++)
        {
            UILabel topic = Label(p, "Topic" + (i + 1));
            Add<BoxCollider>(topic.gameObject);
            HelpTextLink link = Add<HelpTextLink>(topic.gameObject);
            link.Label = topic;
            link.MainNavPanel = panel;
            nav.TopicLbls[i] = topic;
        }
        // Home, Index and Resume send to the panel object, which carries the
        // HelpNavagationDisplay.
        Button(p, "HomeButton", p, "HomePressed");
        Button(p, "IndexButton", p, "RootPressed");
        Button(p, "ResumeButton", p, "ResumePressed");
        // The panel is hidden only once its children are all attached.
        Hide(panel);
        return button;
    }

    /// <summary>A mob or boss model: a mesh, the clips "prefix@Idle/Walk/Attack/Hit/Death", a shadow
    /// plane, a collider around the body. Regular mobs carry Mob, MobMovement, MobAttack (switched on
    /// when the mob reaches the tower) and AnimationTimer, tagged Mob, under both paths that load them.</summary>
    static void MobPrefab(string name)
    {
        string path = ResourcePaths.GetMobPrefabByName(name);
        // Names with no prefab path get no prefab at all.
        if (string.IsNullOrEmpty(path)) return;
        int index = MobNameConstants.FindIndexOfMobByName(name);
        // Indices at or after firstRealBossIndex are bosses. The regular branch below also needs
        // the index to be below firstTutorialBossIndex, so any mob at or past that index gets only
        // the bare model.
        bool boss = index >= MobNameConstants.firstRealBossIndex;
        string mobClass = ClassOf(name);
        string prefix = AnimationNaming.GetAnimationName(mobClass, name);
        // When no animation name is known, the mob name without spaces or apostrophes is used, so
        // "A B'c" gives clips such as ABc@Idle.
        if (prefix.Length == 0) prefix = name.Replace(" ", "").Replace("'", "");
        GameObject go = Model(name, new[] { "Idle", "Walk", "Attack", "Hit", "Death" }.Select(clip => prefix + "@" + clip));
        if (!boss && index < MobNameConstants.firstTutorialBossIndex)
        {
            go.tag = "Mob";
            Mob mob = Add<Mob>(go);
            mob.mobName = name;
            mob.mobClass = mobClass;
            mob.mobType = "Regular";
            mob.level = 1;
            Add<MobMovement>(go);
            // MobAttack starts disabled.
            Add<MobAttack>(go).enabled = false;
            Add<AnimationTimer>(go);
            // Regular mobs are registered under the class-and-name path as well as under the path
            // below, both as the same object.
            StandIn.Prefab(ResourcePaths.GetMobPrefabByClassAndName(mobClass, name), go);
        }
        StandIn.Prefab(path, go);
    }

    /// <summary>A mob's model: a mesh, a collider around the body, the clips (hit and death play
    /// once, the others loop) and a shadow plane.</summary>
    static GameObject Model(string name, IEnumerable<string> clips)
    {
        GameObject go = Obj(name);
        // Two vertices at the origin and at (1,1,1) give the mesh the bounds of a unit cube once
        // RecalculateBounds runs.
        Mesh mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.one } };
        mesh.RecalculateBounds();
        Add<MeshFilter>(go).mesh = mesh;
        BoxCollider body = Add<BoxCollider>(go);
        // The collider spans y from 0.1 to 0.9, and x and z from -0.5 to 0.5, around the object's
        // origin.
        body.center = new Vector3(0f, 0.5f, 0f);
        body.size = new Vector3(1f, 0.8f, 1f);
        Animation anim = Add<Animation>(go);
        foreach (string clip in clips)
            anim.AddClip(new AnimationClip { wrapMode = clip.EndsWith("@Hit") || clip.EndsWith("@Death") ? WrapMode.Once : WrapMode.Loop }, clip);
        // The shadow plane is a child with a renderer but no mesh filter.
        Add<MeshRenderer>(Obj("Prefab_ShadowPlane", go));
        return go;
    }

    static string ClassOf(string name)
    {
        // The checks run in order and the first match wins, and Contains is case-sensitive. "Teeny
        // Giant Rat" gives Rat, a name containing Bat gives Flying, and a name matching none of
        // them gives Slemor.
        if (name.Contains("Goblin")) return "Goblin";
        if (name.Contains("Rat")) return "Rat";
        if (name.Contains("D'orc")) return "Dorc";
        if (name.Contains("Turtoom")) return "Turtoom";
        if (name.Contains("Void")) return "Void";
        if (name.Contains("Bat")) return "Flying";
        if (name.Contains("Gargauntupine")) return "Beast";
        return "Slemor";
    }

    // ---- scene 0: Splash ----------------------------------------------------------------------

    static void Splash()
    {
        // Splash builds a bare camera with no UICamera or music, and the three logo sprites go
        // into appearanceOrder in the order listed.
        GameSettingsObject();
        GameObject cam = Obj("Main Camera", null, "MainCamera");
        Add<Camera>(cam);
        GameObject splash = Obj("Splash");
        SplashScreen screen = Add<SplashScreen>(splash);
        screen.appearanceOrder = new[] { "CompanyLogo", "EngineLogo", "TitleLogo" }
            .Select(n => Child<UISprite>(splash, n)).ToArray();
    }

    // ---- scene 1: MainMenu --------------------------------------------------------------------

    static void MainMenu()
    {
        // Splash and MainMenu create their own GameSettings object; Bestiary, Profile and Credits
        // do not, and Profile instead gets the registered prefab.
        GameSettingsObject();
        GameObject cam = MainCamera("Main Menu");
        MainMenuScript menu = Add<MainMenuScript>(cam);
        Add<OptionsScript>(cam);
        GameObject root = Obj("UI Root");

        UIPanel main = Panel(root, "MainPanel");
        GameObject m = main.gameObject;
        // The play label is a child of the PlayButton object and starts with the text Play.
        menu.playButtonLbl = Label(Button(m, "PlayButton", cam, "PlayClicked"), "PlayLabel", "Play");
        Button(m, "ProfileButton", cam, "ProfileClicked");
        Button(m, "BestiaryButton", cam, "BeastiaryClicked");
        Button(m, "OptionsButton", cam, "OptionsClicked");
        Button(m, "QuitButton", cam, "QuitClicked");
        menu.VersionLabel = Label(m, "VersionLabel");
        menu.webLinkLabel = Child<UISprite>(m, "WebLinkLabel");
        menu.DeleteButton = Child<UIImageButton>(m, "DeleteButton");
        menu.mainPanel = main;
        // This needs RegisterPrefabs to have run; otherwise toolbar is null.
        menu.toolbar = toolbarPrefab;

        UIPanel options = OptionsPanel(root, cam);
        // The menu's own navigation buttons are added before the panel is hidden.
        Button(options.gameObject, "MainMenuButton", cam, "MainMenuClicked");
        Button(options.gameObject, "CreditsButton", cam, "CreditsClicked");
        Hide(options);
        menu.optionsPanel = options;
        menu.tutPanel = Panel(root, "TutorialPanel");
        Hide(menu.tutPanel);
        menu.nagPanel = Panel(root, "NagPanel");
        Hide(menu.nagPanel);

        // The help panel receives the options panel and the menu panel, and Help supplies an empty
        // Story object.
        Help(root, null, options.gameObject).MainMenuPanel = m;
    }

    // ---- scene 4: Bestiary --------------------------------------------------------------------

    static void Bestiary()
    {
        GameObject cam = MainCamera("Bestiary");
        GameObject book = Obj("Bestiary");
        NGUIBestiary b = Add<NGUIBestiary>(book);
        GameObject pages = Obj("Pages", book);
        b.cards = new UISlicedSprite[8];
        for (int i = 0; i < 8; i++)
        {
            // Eight cards, Card1 to Card8, are built; each is a button sending Clicked with no
            // target set, plus a BestiaryCard, and each is kept as its sliced sprite.
            UISlicedSprite card = Button<UISlicedSprite>(pages, "Card" + (i + 1), null, "Clicked");
            Add<BestiaryCard>(card.gameObject);
            b.cards[i] = card;
        }
        b.pageNumbers = new[] { Label(book, "LeftPageNumber"), Label(book, "RightPageNumber") };
        b.nextbutton = Button(book, "NextButton", book, "Next");
        b.prevbutton = Button(book, "PrevButton", book, "Back");
        GameObject menuButton = Button(book, "MainMenuButton", book, "MainMenuHit");

        b.mobshow = Panel(book, "MobViewer");
        GameObject v = b.mobshow.gameObject;
        b.mobname = Label(v, "MobName");
        b.statsLbl = Label(v, "MobStats");
        // The spinner starts at 0 rather than the default of 1.
        b.mobspinner = Slider(v, "Spinner", book, "OnSpinChange", 0f);
        b.animlist = Popup(v, "AnimationList", book, "OnSelectionChangeAnim");
        Button(v, "BackButton", book, "BackButtonDoll");
        b.mobCamera = Obj("MobCamera", v);
        // The mob camera is an empty object set at z = -10; no Camera component is added to it
        // here.
        b.mobCamera.transform.position = new Vector3(0f, 0f, -10f);
        Hide(b.mobshow);

        b.firstTimeLabel = Panel(book, "FirstVisitPanel");
        Label(b.firstTimeLabel.gameObject, "FirstVisitText", "Welcome to the Bestiary!\n\n(Click to Continue)");
        Hide(b.firstTimeLabel);
        // This makes eleven objects: the eight cards, then the next, previous and main-menu
        // buttons; the help script receives the same array.
        b.colliders = b.cards.Select(c => c.gameObject).Concat(new[] { b.nextbutton, b.prevbutton, menuButton }).ToArray();

        // Help gets a fresh UI Root and empty Story and Options objects.
        HelpButtonScript help = Help(Obj("UI Root"), null, null);
        help.BattlefieldObjects = b.colliders;
    }

    // ---- scene 5: Profile ---------------------------------------------------------------------

    static void Profile()
    {
        MainCamera("Profile");
        GameObject profileObj = Obj("Profile");
        NGUIProfileScript p = Add<NGUIProfileScript>(profileObj);
        // Both fields take the registered prefabs, so RegisterPrefabs must have run first.
        p.gsPrefab = gameSettingsPrefab;
        p.toolbarScript = toolbarPrefab;

        p.mainPanel = Panel(profileObj, "MainPanel");
        GameObject m = p.mainPanel.gameObject;
        OnEnabledScript onEnabled = Add<OnEnabledScript>(m);
        onEnabled.target = profileObj;
        onEnabled.functionName = "MainWindowEnabled";
        p.lblName = Label(m, "NameLabel");
        p.chars = Popup(m, "PlayerList", profileObj, "OnSelectionChange");
        p.lblLevel = Label(m, "LevelLabel");
        p.lblDifficulty = Label(m, "DifficultyLabel");
        p.difficultyList = Popup(m, "DifficultyList", profileObj, "OnDifficultyChange");
        p.statColumn1 = Label(m, "StatColumn1");
        p.statColumn2 = Label(m, "StatColumn2");
        p.characterLimitLabel = Label(m, "CharacterLimitLabel", "You can have at most 10 players.");
        UILabel badgeLabel = Label(m, "BadgeLabel");
        // Badges are the mob names from firstTutorialBossIndex to the end, so their count is the
        // number of names minus that index; with 30 names and an index of 24 there would be 6.
        string[] badges = MobNameConstants.All_Mob_Names.Skip(MobNameConstants.firstTutorialBossIndex).ToArray();
        p.BossBadges = new UISlicedSprite[badges.Length];
        for (int i = 0; i < badges.Length; i++)
        {
            p.BossBadges[i] = Child<UISlicedSprite>(m, badges[i]);
            Add<BoxCollider>(p.BossBadges[i].gameObject);
            // All badges write to the one shared BadgeLabel.
            Add<BossBadgeHover>(p.BossBadges[i].gameObject).displayLbl = badgeLabel;
        }
        Button(m, "CreatePlayerButton", profileObj, "CreatePlayerHit");
        Button(m, "DeletePlayerButton", profileObj, "DeletePlayerHit");
        Button(m, "ResetPlayerButton", profileObj, "ResetPlayerHit");
        Button(m, "PlayButton", profileObj, "PlayButtonPressed");
        Button(m, "MainMenuButton", profileObj, "MainMenuHit");

        p.newPlayerPanel = Panel(profileObj, "NewPlayerPanel");
        GameObject n = p.newPlayerPanel.gameObject;
        p.newPlayerInput = Child<UIInput>(n, "NameInput");
        p.newPlayerInput.eventReceiver = profileObj;
        p.newPlayerInput.functionName = "OnSubmitNewPlayer";
        p.easyButton = DifficultyButton(n, "EasyButton", profileObj, "EasyButtonPressed", "EasyButtonTextToggle");
        p.easyButtonPressed = Panel(n, "EasySelected");
        p.normalButton = DifficultyButton(n, "NormalButton", profileObj, "NormalButtonPressed", "NormalButtonTextToggle");
        p.normalButtonPressed = Panel(n, "NormalSelected");
        p.hardButton = DifficultyButton(n, "HardButton", profileObj, "HardButtonPressed", "HardButtonTextToggle");
        // The hard button gets an empty Disabled child, and the separate HardLocked object carries
        // its own collider and hover.
        Obj("Disabled", p.hardButton.gameObject);
        p.hardButtonPressed = Panel(n, "HardSelected");
        p.disabledHardColliderObj = Obj("HardLocked", n);
        Add<BoxCollider>(p.disabledHardColliderObj);
        Hover(p.disabledHardColliderObj, profileObj, "HardPressedTextToggle");
        p.cancelButton = Button<UIImageButton>(n, "CancelButton", profileObj, "CancelButtonHit");
        p.warningLbl = Label(n, "WarningLabel");
        p.goldHelpLbl = Label(n, "DifficultyHelpLabel");
        Hide(p.newPlayerPanel);

        p.deletePromptPanel = Panel(profileObj, "DeletePrompt");
        Label(p.deletePromptPanel.gameObject, "DeletePromptText", "Delete this player?");
        Button(p.deletePromptPanel.gameObject, "YesButton", profileObj, "DeletePlayerConfirmed");
        Button(p.deletePromptPanel.gameObject, "NoButton", profileObj, "CancelDelete");
        Hide(p.deletePromptPanel);

        p.StartNewGamePanel = Panel(profileObj, "NewGamePanel");
        GameObject g = p.StartNewGamePanel.gameObject;
        // The new-game buttons reuse the same difficulty handlers as the new-player panel.
        Button(g, "NewEasyGameButton", profileObj, "EasyButtonPressed");
        Button(g, "NewNormalGameButton", profileObj, "NormalButtonPressed");
        Button(g, "NewHardGameButton", profileObj, "HardButtonPressed");
        Button(g, "FinalBattleButton", profileObj, "FinalBattleClicked");
        Hide(p.StartNewGamePanel);

        HelpButtonScript help = Help(Obj("UI Root"), null, null);
        help.spellbook = m;
        help.MainMenuPanel = profileObj;
    }

    static UIImageButton DifficultyButton(GameObject parent, string name, GameObject target, string function, string hoverFunction)
    {
        UIImageButton button = Button<UIImageButton>(parent, name, target, function);
        // The hover sends its own handler to the same target as the click.
        Hover(button.gameObject, target, hoverFunction);
        return button;
    }

    static void Hover(GameObject go, GameObject target, string function)
    {
        OnHover hover = Add<OnHover>(go);
        hover.target = target;
        hover.functionName = function;
        // passEvent is set on every hover this helper adds.
        hover.passEvent = true;
    }

    // ---- scene 6: Credits ---------------------------------------------------------------------

    static void Credits()
    {
        MainCamera("Credits");
        GameObject credits = Obj("Credits");
        CreditsTimeline c = Add<CreditsTimeline>(credits);
        c.VictoryMessage = Label(credits, "VictoryMessage");
        c.CongratsLabel = Label(credits, "CongratsLabel");
        c.UnlockedLabel = Label(credits, "UnlockedLabel");
        c.CalvatecLogo = Panel(credits, "CalvatecLogo");
        UILabel link = Label(c.CalvatecLogo.gameObject, "LinkLabel", "www.calvatec.com");
        Add<BoxCollider>(link.gameObject);
        // The link label gets a collider so that its LinkClickedScript can receive clicks.
        Add<LinkClickedScript>(link.gameObject).webLink = "http://www.calvatec.com";
        c.BackButton = Button(credits, "BackButton", credits, "GotoMenu");
        // The back button starts inactive, and the Panel object below is left empty.
        c.BackButton.SetActiveRecursively(false);
        c.Panel = Obj("Panel", credits);
    }
}
