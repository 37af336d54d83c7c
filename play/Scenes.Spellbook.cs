/*
 * Builds the Spellbook scene and the toolbar-button prefabs that its icons are copied into.
 * SpellbookPrefabs registers one icon object for each spell and each gear under
 * f_SpellBookTBButtons. These objects use the same SpellIcon and GearIcon child layouts as the
 * scene's own icons, so a copy has the children DropItem and DropItemGear look for. Spellbook then
 * creates twelve toolbar slots, the NGUISpellBookScript, the spell, gear and passive buttons, the
 * options and help panels and the news popup. It wires each into the book's public fields either
 * directly or by name through Link, which needs a matching field for every name it is given.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Scene 3, the Spellbook, and its toolbar-button prefabs (see Scenes.cs).</summary>
public static partial class Scenes
{
    /// <summary>The spells in the order of the saved spell list; the icon, its NGUISpellBookScript
    /// field and its toolbar prefab are named after each.</summary>
    static readonly string[] spellNames = { "Gust", "Crack", "Ignite", "Burst", "Whirlwind", "Sandblast", "Burn", "Healing Well",
        "Blast", "Bury", "Inferno", "Geyser", "Hurricane", "Earthquake", "Firestorm", "Tsunami" };
    /// <summary>The gear in the order of the saved stock list.</summary>
    static readonly string[] gearNames = { "Shortsword", "Bone Longsword", "Silver Longsword", "Attack Dummy", "Blockade",
        "Fishing Net", "Web", "Grease", "Frost Wand", "Grenado", "Amplifier" };

    /// <summary>The copies the toolbar slots show: f_SpellBookTBButtons/&lt;Name&gt;TB, a spell icon
    /// (DropItem) or a gear icon (DropItemGear).</summary>
    static partial void SpellbookPrefabs()
    {
        // Each spell prefab is named from its spell with the spaces dropped, so "Healing Well"
        // becomes HealingWellTB and is registered as f_SpellBookTBButtons/HealingWellTB; the
        // object has no parent.
        foreach (string spell in spellNames)
        {
            GameObject go = Obj(spell.Replace(" ", "") + "TB");
            Add<BoxCollider>(go);
            // The fill sprite that SpellIcon returns is only needed in the scene, where it is
            // linked to the book, so here it is discarded.
            SpellIcon(Add<DropItem>(go));
            StandIn.Prefab("f_SpellBookTBButtons/" + go.name, go);
        }
        // Gear prefabs follow the same naming, so "Bone Longsword" gives BoneLongswordTB.
        foreach (string gear in gearNames)
        {
            GameObject go = Obj(gear.Replace(" ", "") + "TB");
            Add<BoxCollider>(go);
            GearIcon(Add<DropItemGear>(go));
            StandIn.Prefab("f_SpellBookTBButtons/" + go.name, go);
        }
    }

    /// <summary>The children DropItem finds; returns the fill sprite that covers an unlearned spell.</summary>
    static UIFilledSprite SpellIcon(DropItem drop)
    {
        // Background is created but not stored; only Glow goes into a field, and the filled sprite
        // is handed back so the caller decides where it goes.
        Child<UISprite>(drop.gameObject, "Background");
        drop.glow = Child<UISlicedSprite>(drop.gameObject, "Glow");
        return Child<UIFilledSprite>(drop.gameObject, "FilledSprite (BlackTransparent)");
    }

    /// <summary>
    /// Gives a gear icon a Background sprite and an Amount label stored in amountLabel; unlike
    /// SpellIcon it adds no glow or fill sprite.
    /// </summary>
    static void GearIcon(DropItemGear gear)
    {
        Child<UISprite>(gear.gameObject, "Background");
        gear.amountLabel = Label(gear.gameObject, "Amount");
    }

    /// <summary>Sets the script's field of that name (any case).</summary>
    static void Link(object script, string field, object value)
    {
        // The lookup matches a public instance field whose name equals field in any casing. When
        // no such field exists, GetField returns null and the SetValue call throws a
        // NullReferenceException, so every name passed here must match a field of the script.
        script.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).SetValue(script, value);
    }

    // ---- scene 3: Spellbook -------------------------------------------------------------------

    static partial void Spellbook()
    {
        // The slots come first: their Start must run before the book's, which restores the saved
        // toolbar through them, and before OptionsScript's, which writes their key labels.
        GameObject bookObj = Obj("Spellbook");
        GameObject spellSlots = Obj("SpellSlots", bookObj), gearSlots = Obj("GearSlots", bookObj);
        // Indices 0 to 5 hold the spell surfaces and 6 to 11 the gear surfaces, so both kinds can
        // be made in one loop and linked once the book exists.
        Component[] slots = new Component[12];
        for (int i = 1; i <= 6; i++)
        {
            GameObject s = Obj("SpellSlot" + i, spellSlots);
            Add<BoxCollider>(s);
            DragDropSurface spellSlot = Add<DragDropSurface>(s);
            spellSlot.buttonnumber = i;
            spellSlot.buttonString = Label(s, "Label");
            slots[i - 1] = spellSlot;
            GameObject g = Obj("GearSlot" + i, gearSlots);
            Add<BoxCollider>(g);
            DragDropSurfaceGear gearSlot = Add<DragDropSurfaceGear>(g);
            // Spell slots get button numbers 1 to 6 and gear slots 7 to 12; for i = 3 the spell
            // slot sits at index 2 with number 3, and the gear slot at index 8 with number 9.
            gearSlot.buttonnumber = 6 + i;
            gearSlot.BindLabel = Label(g, "Label");
            slots[5 + i] = gearSlot;
        }
        // The book is added only after all twelve slots exist, which keeps the creation order the
        // comment above relies on.
        NGUISpellBookScript book = Add<NGUISpellBookScript>(bookObj);
        for (int i = 1; i <= 6; i++)
        {
            // The fields spellslotN and gearslotN, for N from 1 to 6, read the same array
            // positions the first loop filled.
            Link(book, "spellslot" + i, slots[i - 1]);
            Link(book, "gearslot" + i, slots[5 + i]);
        }

        GameObject spells = Obj("Spells", bookObj);
        foreach (string spell in spellNames)
        {
            GameObject icon = Obj(spell, spells, "SpellButton");
            Add<BoxCollider>(icon);
            // The field that receives each spell's fill sprite is the spell name without spaces,
            // such as HealingWell, so spellNames must agree with the book's field names.
            Link(book, spell.Replace(" ", ""), SpellIcon(Add<DropItem>(icon)));
        }
        GameObject gear = Obj("Gear", bookObj);
        foreach (string name in gearNames)
        {
            GameObject icon = Obj(name, gear, "SpellButton");
            Add<BoxCollider>(icon);
            GearIcon(Add<DropItemGear>(icon));
            Child<UISlicedSprite>(icon, "SlicedSprite (BlackTransparent)");
            // Each buy button is a child of its icon and sends buy to that icon. Its name is the
            // gear without spaces plus Buy, except Shortsword, which becomes ShortSwordBuy with a
            // capital S.
            Button(icon, name == "Shortsword" ? "ShortSwordBuy" : name.Replace(" ", "") + "Buy", icon, "buy").tag = "SpellButton";
        }
        GameObject passives = Obj("Passives", bookObj);
        // Two ranks by four elements give eight passive buttons, from "Air Excellency" to "Water
        // Mastery", each linked to a field such as AirMasteryButton.
        foreach (string rank in new[] { "Excellency", "Mastery" })
            foreach (string element in new[] { "Air", "Earth", "Fire", "Water" })
            {
                GameObject b = Button(passives, element + " " + rank, null, "buy");
                b.tag = "SpellButton";
                PassiveButton passive = Add<PassiveButton>(b);
                passive.count = Label(b, "Label");
                // Only the Mastery buttons get a BoughtCover sprite, and their count label starts
                // hidden.
                if (rank == "Mastery")
                {
                    Child<UISprite>(b, "BoughtCover");
                    Hide(passive.count);
                }
                Link(book, element + rank + "Button", b);
            }

        Label(bookObj, "LevelLbl");
        book.gold = Label(bookObj, "GoldLabel");
        book.xp = Label(bookObj, "XPLabel");
        Button(bookObj, "FinishedButton", bookObj, "FinishedButtonHit");
        Button(bookObj, "OptionsButton", bookObj, "OpenOptions");
        book.buybox = Obj("BuyBox", bookObj);
        Button(book.buybox, "YesButton", bookObj, "BuySpell");
        Button(book.buybox, "NoButton", bookObj, "CancelBuy");
        // Deactivating the box after the Yes and No buttons are attached hides them together with
        // it.
        book.buybox.SetActiveRecursively(false);
        book.popPanel = Panel(bookObj, "PopupPanel");
        book.popupDisplay = Label(book.popPanel.gameObject, "PopupLabel");
        Hide(book.popPanel);
        book.tutPanel = Panel(bookObj, "TutorialPanel");
        book.tutBackground = Child<UISlicedSprite>(book.tutPanel.gameObject, "TutorialBackground");
        book.tutLabel = Label(book.tutPanel.gameObject, "TutorialLabel");

        GameObject cam = MainCamera("Spellbook");
        // DropItem drags an icon on a plane in front of the camera.
        cam.transform.position = new Vector3(0f, 0f, -10f);
        // OptionsScript must be on the camera before OptionsPanel runs, because OptionsPanel
        // fetches it with GetComponent and writes its slider, checkbox and key-binding fields.
        Add<OptionsScript>(cam);
        GameObject root = Obj("UI Root");
        book.optionsPanel = OptionsPanel(root, cam);
        Button(book.optionsPanel.gameObject, "ResumeButton", bookObj, "ResumeClicked");
        Button(book.optionsPanel.gameObject, "MainMenuButton", bookObj, "MainMenuHit");
        Hide(book.optionsPanel);
        // Passing null for the story makes Help create an empty Story object under the help panel.
        HelpButtonScript help = Help(root, null, book.optionsPanel.gameObject);
        help.spellbook = bookObj;
        EscapeKey escape = Add<EscapeKey>(bookObj);
        escape.target = bookObj;
        // Escape sends the same OpenOptions handler that the OptionsButton uses.
        escape.functionName = "OpenOptions";
        escape.checkActive = new[] { book.buybox, help.HelpPanel.gameObject };

        GameObject popup = Obj("NewShitPopup", root);
        NewShitPopup news = Add<NewShitPopup>(popup);
        // The loop writes entries 0 to 2 of each of the popup's arrays, so those arrays must
        // already hold at least three slots; the objects are numbered from 1, as in Line1 and
        // LineItems1.
        for (int i = 0; i < 3; i++)
        {
            news.Lines[i] = Label(popup, "Line" + (i + 1));
            news.LineItemContainers[i] = Panel(popup, "LineItems" + (i + 1));
            GameObject items = news.LineItemContainers[i].gameObject;
            news.ItemImgs[i] = Child<UISprite>(items, "ItemImg" + (i + 1));
            news.ItemLbls[i] = Label(items, "ItemLbl" + (i + 1));
            // The Excellency and Mastery image panels sit inside each line's item container, so
            // deactivating that container hides them as well.
            news.extraImagesE[i] = Panel(items, "ExcellencyImg" + (i + 1));
            news.extraImagesM[i] = Panel(items, "MasteryImg" + (i + 1));
        }
        // The popup names Blast by its shown name, Gale.
        news.spells = spellNames.Select(n => new SpriteNamesNSP { Name = n == "Blast" ? "Gale" : n, Sprite = "" }).ToArray();
        // Both lists follow spellNames and gearNames in order, giving 16 spell entries and 11 gear
        // entries, each with an empty sprite name.
        news.gear = gearNames.Select(n => new SpriteNamesNSP { Name = n, Sprite = "" }).ToArray();
        Button(popup, "OKButton", popup, "OKClicked");
    }
}
