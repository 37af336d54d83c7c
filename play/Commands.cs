/*
 * Drives the game from text commands. Launch resets StandIn, clears NGUI's static touch, hover and
 * tooltip state, registers the prefabs and starts scene 0. Each later Run call splits one line
 * into a verb and its argument. Find resolves object arguments, either as a slash-separated name
 * path or as an X,Y screen point. Each action feeds StandIn and UICamera the mouse, key or widget
 * change and then advances frames of Step seconds. Mistakes in a command surface as
 * CommandException, whose message Run prints before carrying on, and the hovered field carries the
 * last hover target from one command to the next.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The host's part: loads the game, runs frames and turns a player's typed commands into the input
/// Unity and NGUI would deliver. Program reads the commands from standard input; tests call Run.
/// </summary>
public class Commands
{
    /// <summary>Game time of one frame.</summary>
    public const float Step = 0.02f;

    /// <summary>
    /// Every message the commands print goes here, and Launch also hands this writer to
    /// StandIn.Output.
    /// </summary>
    readonly TextWriter output;
    /// <summary>
    /// Holds the object the last hover command pointed at, kept across commands so that Hover can
    /// send it OnMouseExit before entering another; it is null until the first hover.
    /// </summary>
    GameObject hovered;

    public Commands(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>Resets the engine, points the save folder at saveFolder (null: save/), registers the
    /// prefabs, loads scene 0 and lets it run its first frames.</summary>
    public void Launch(string saveFolder)
    {
        // Reset runs before the assignments below, so the output, save folder and scene builder
        // set here land on the fresh engine state.
        StandIn.Reset();
        StandIn.Output = output;
        StandIn.PersistentDataPath = saveFolder;
        StandIn.SceneBuilder = Scenes.Build;
        // UICamera and UITooltip keep this state in static members, which outlive an earlier
        // Launch in the same process; clearing them stops a relaunch from starting with an old
        // touch, hover or tooltip.
        UICamera.currentTouch = null;
        UICamera.hoveredObject = null;
        UITooltip.ShowText(null);
        // Prefabs are registered before scene 0 starts, so scripts in the scene can load them from
        // their first frame.
        StandIn.Build(Scenes.RegisterPrefabs);
        StandIn.Start(0);
        StandIn.Frame(Step);
    }

    /// <summary>Runs one command line; false once the game has quit.</summary>
    public bool Run(string line)
    {
        // Splits into at most two parts, the verb and everything after it, so names and values
        // with spaces stay whole; "drag Rune A 5.5,2.5" gives "drag" and "Rune A 5.5,2.5".
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # do nothing, but they still report whether the game
        // has quit.
        if (words.Length == 0 || words[0].StartsWith("#")) return !StandIn.QuitRequested;
        string rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                // Runs the game for the given number of seconds in frames of Step; the invariant
                // culture means the decimal separator is a dot.
                case "wait": StandIn.Run(float.Parse(rest, CultureInfo.InvariantCulture), Step); break;
                case "click": Click(Find(rest)); break;
                case "hover": Hover(Find(rest)); break;
                case "drag": Drag(rest); break;
                // Key names are matched against KeyCode without regard to case, so "key escape"
                // and "key Escape" name the same key.
                case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
                case "type": Type(rest); break;
                case "select": Select(rest); break;
                case "slide": Slide(rest); break;
                case "check": Check(Find(rest)); break;
                case "show": Show(); break;
                case "quit": Application.Quit(); break;
                default: output.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (CommandException e) { output.WriteLine(e.Message); }
        // The check comes after the command, so "quit" or any command that ends the game makes
        // this call return false and stops the caller's loop.
        return !StandIn.QuitRequested;
    }

    /// <summary>
    /// Marks errors caused by the player's input; Run catches just this type and prints its
    /// message, and other exceptions pass out of Run.
    /// </summary>
    class CommandException : Exception { public CommandException(string m) : base(m) { } }

    /// <summary>
    /// Matches a point such as "5.5,-2.5": an optional minus followed by digits or dots on each
    /// side of one comma, with no spaces.
    /// </summary>
    static readonly Regex Point = new Regex(@"^(-?[0-9.]+),(-?[0-9.]+)$");

    /// <summary>The first active object with that name; "Parent/Child" names an object by its parent;
    /// "X,Y" is the nearest object whose collider covers that point on the screen.</summary>
    public static GameObject Find(string name)
    {
        // The point form is tried first, so an argument shaped like X,Y is never looked up as a
        // name.
        Match point = Point.Match(name);
        if (point.Success)
        {
            float x = float.Parse(point.Groups[1].Value, CultureInfo.InvariantCulture), y = float.Parse(point.Groups[2].Value, CultureInfo.InvariantCulture);
            // Among enabled colliders whose bounds contain the point in x and y (z is not
            // compared), the one with the smallest transform z wins; with no hit, the point
            // resolves to the ground object rather than null.
            return StandIn.Objects().Where(g => g.collider != null && g.collider.enabled)
                .Where(g => { Bounds b = g.collider.bounds; return x >= b.min.x && x <= b.max.x && y >= b.min.y && y <= b.max.y; })
                .OrderBy(g => g.transform.position.z).FirstOrDefault() ?? Ground(x, y);
        }
        // The last segment must be the object's own name, and each earlier segment must name the
        // next parent up; "Panel/Label" matches an object named Label whose parent is Panel,
        // whatever lies above Panel.
        string[] path = name.Split('/');
        foreach (GameObject go in StandIn.Objects())
        {
            Transform t = go.transform;
            bool match = true;
            // Moves up one parent per segment; running out of parents before the segments are used
            // up sets match to false.
            for (int i = path.Length - 1; i >= 0 && match; i--, t = t == null ? null : t.parent)
                match = t != null && t.gameObject.name == path[i];
            // Objects are tried in the order StandIn.Objects yields them, and the first full match
            // is returned.
            if (match) return go;
        }
        return null;
    }

    /// <summary>
    /// A single object is shared by every empty point, and Ground moves it instead of making a new
    /// one.
    /// </summary>
    static GameObject ground;

    /// <summary>A point of the screen with nothing on it: the mouse goes there and nothing is hit.</summary>
    static GameObject Ground(float x, float y)
    {
        // The object is created and registered as the (ground) prefab on first use, or again
        // whenever the check on ground fails.
        if (!ground) { ground = new GameObject("(ground)"); StandIn.Prefab("(ground)", ground); }
        ground.transform.position = new Vector3(x, y, 0f);
        return ground;
    }

    /// <summary>
    /// Turns a failed lookup into the message the player sees; name serves just the message.
    /// </summary>
    static GameObject Need(GameObject go, string name)
    {
        if (go == null) throw new CommandException("no active object named " + name);
        return go;
    }

    /// <summary>
    /// Resolves name and fetches its component of type T, with separate errors for a missing object
    /// and a missing component.
    /// </summary>
    static T Widget<T>(string name) where T : Component
    {
        GameObject go = Need(Find(name), name);
        T w = go.GetComponent<T>();
        if (w == null) throw new CommandException(name + " is not a " + typeof(T).Name);
        return w;
    }

    /// <summary>Splits "NAME VALUE" where NAME is the longest prefix naming an active object.</summary>
    static string[] NameAndValue(string rest)
    {
        string[] words = rest.Split(' ');
        // Tries the longest name first: "Main Label hello there" tries "Main Label hello", then
        // "Main Label", then "Main". Because i stops at 1 and never reaches the word count, the
        // value keeps at least one word.
        for (int i = words.Length - 1; i >= 1; i--)
        {
            string name = string.Join(" ", words.Take(i));
            if (Find(name) != null) return new[] { name, string.Join(" ", words.Skip(i)) };
        }
        throw new CommandException("no active object named in: " + rest);
    }

    /// <summary>
    /// An object with no collider counts as clickable; one with a collider takes clicks while that
    /// collider is enabled.
    /// </summary>
    static bool Clickable(GameObject go)
    {
        Collider c = go.collider;
        return c == null || c.enabled;
    }

    /// <summary>Where the mouse goes to point at the object: its collider's centre, else its position.</summary>
    static Vector3 PointAt(GameObject go)
    {
        Collider c = go.collider;
        return c != null ? c.bounds.center : go.transform.position;
    }

    /// <summary>
    /// The mouse moves to the object, the button goes down, NGUI is told of the press, and then the
    /// object's OnMouseDown handler runs, in that order.
    /// </summary>
    void Press(GameObject go)
    {
        StandIn.MousePosition = PointAt(go);
        StandIn.MouseButton(0, true);
        UICamera.Press(go);
        StandIn.Message(go, "OnMouseDown");
    }

    /// <summary>
    /// Takes the pressed object rather than the one under the mouse, so after a drag OnMouseUp
    /// still reaches the object that got OnMouseDown.
    /// </summary>
    void Release(GameObject pressed)
    {
        StandIn.MouseButton(0, false);
        UICamera.Release();
        if (pressed) StandIn.Message(pressed, "OnMouseUp");
    }

    /// <summary>
    /// A click is a press, one frame, a release and one more frame, so scripts see the press and
    /// the release in separate frames.
    /// </summary>
    void Click(GameObject go)
    {
        if (go == null) throw new CommandException("nothing to click by that name");
        if (!Clickable(go)) throw new CommandException(go.name + " does not take clicks now");
        Press(go);
        StandIn.Frame(Step);
        Release(go);
        StandIn.Frame(Step);
    }

    void Hover(GameObject go)
    {
        if (go == null) throw new CommandException("nothing to hover by that name");
        // Exit and enter messages go out only when the target changes; hovering the same object
        // twice just moves the mouse and runs a frame.
        if (hovered && hovered != go) StandIn.Message(hovered, "OnMouseExit");
        StandIn.MousePosition = PointAt(go);
        UICamera.Hover(go);
        if (hovered != go) StandIn.Message(go, "OnMouseEnter");
        hovered = go;
        StandIn.Frame(Step);
    }

    /// <summary>
    /// Takes "FROM TO": the longest leading words that name something become the source, and the
    /// rest, a name or an X,Y point, is the target.
    /// </summary>
    void Drag(string rest)
    {
        string[] parts = NameAndValue(rest);
        GameObject from = Need(Find(parts[0]), parts[0]), to = Need(Find(parts[1]), parts[1]);
        if (!Clickable(from)) throw new CommandException(from.name + " does not take clicks now");
        Press(from);
        StandIn.Frame(Step);
        // The mouse moves to the target while the button is still held, after one frame so that
        // the press is seen first.
        StandIn.MousePosition = PointAt(to);
        UICamera.DragTo(to);
        StandIn.Frame(Step);
        // Releases on the source object, which ends the press that began there.
        Release(from);
        StandIn.Frame(Step);
    }

    /// <summary>
    /// Key down and key up fall in separate frames, so scripts running in the first frame see the
    /// key down before it is released.
    /// </summary>
    void Key(KeyCode key)
    {
        StandIn.KeyDown(key);
        StandIn.Frame(Step);
        StandIn.KeyUp(key);
        StandIn.Frame(Step);
    }

    void Type(string rest)
    {
        // When the whole argument names an object, the input is submitted empty; otherwise the
        // trailing words become the text, so "NameInput Red Team" submits "Red Team".
        string[] parts = Find(rest) != null ? new[] { rest, "" } : NameAndValue(rest);
        UIInput input = Widget<UIInput>(parts[0]);
        input.text = parts[1];
        input.Submit();
        StandIn.Frame(Step);
    }

    void Select(string rest)
    {
        string[] parts = NameAndValue(rest);
        UIPopupList list = Widget<UIPopupList>(parts[0]);
        // A value that is not among the list's items is rejected, and the message names every
        // valid item.
        if (!list.items.Contains(parts[1])) throw new CommandException(parts[1] + " is not in " + parts[0] + ": " + string.Join(", ", list.items));
        list.selection = parts[1];
        StandIn.Frame(Step);
    }

    void Slide(string rest)
    {
        string[] parts = NameAndValue(rest);
        // The number is parsed with the invariant culture, as the wait time is.
        Widget<UISlider>(parts[0]).sliderValue = float.Parse(parts[1], CultureInfo.InvariantCulture);
        StandIn.Frame(Step);
    }

    void Check(GameObject go)
    {
        // Run has already looked the object up, so the original name is not at hand and the
        // missing-object error says "checkbox".
        UICheckbox box = Need(go, "checkbox").GetComponent<UICheckbox>();
        if (box == null) throw new CommandException(go.name + " is not a UICheckbox");
        // Each check command flips the box, so running it twice leaves the box as it started.
        box.isChecked = !box.isChecked;
        StandIn.Frame(Step);
    }

    /// <summary>Prints the loaded scene, each active label as "name: text", the sprites whose name
    /// the game set, and the tooltip.</summary>
    void Show()
    {
        output.WriteLine("scene: " + Application.loadedLevelName);
        foreach (GameObject go in StandIn.Objects())
        {
            UILabel label = go.GetComponent<UILabel>();
            // Labels with empty text are skipped, and line breaks become " | " so that each label
            // stays on one output line.
            if (label != null && label.text.Length > 0) output.WriteLine(go.name + ": " + label.text.Replace("\n", " | "));
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null && sprite.spriteName.Length > 0) output.WriteLine(go.name + " [" + sprite.spriteName + "]");
            UIPopupList list = go.GetComponent<UIPopupList>();
            if (list != null) output.WriteLine(go.name + " (list): " + list.selection + " of " + string.Join(", ", list.items));
            UISlider slider = go.GetComponent<UISlider>();
            if (slider != null) output.WriteLine(go.name + " (slider): " + slider.sliderValue.ToString("0.##", CultureInfo.InvariantCulture));
            UICheckbox box = go.GetComponent<UICheckbox>();
            if (box != null) output.WriteLine(go.name + " (checkbox): " + (box.isChecked ? "on" : "off"));
            if (go.GetComponent<UIInput>() != null) output.WriteLine(go.name + " (input): " + go.GetComponent<UIInput>().text);
            // Buttons are listed only while they take clicks, the same test Click applies.
            if (go.GetComponent<UIButtonMessage>() != null && Clickable(go)) output.WriteLine(go.name + " (button)");
        }
        // A null tooltip prints nothing, while an empty one still prints a tooltip line.
        if (UITooltip.text != null) output.WriteLine("tooltip: " + UITooltip.text.Replace("\n", " | "));
        ShowField();
    }

    /// <summary>
    /// Positions line up with RuneLetters, so the element at index i prints as the letter at index
    /// i; Bomb at index 9 prints as B.
    /// </summary>
    static readonly string[] RuneNames = { "Fire", "Water", "Earth", "Air", "Void", "Coin", "Gem", "Health", "TreasureChest", "Bomb" };
    const string RuneLetters = "FWEAV$G+CB";

    /// <summary>The battlefield as the player sees it: the rune grid by cell (the rune of cell x,y is
    /// clicked or dragged at its middle, x+0.5,y+0.5; a rune hidden until it is destroyed is left out), the mobs,
    /// bosses, Thargor's shield goblins and the bosses' shots by lane, the drops and missiles.</summary>
    void ShowField()
    {
        // Runes whose renderer is disabled count as hidden and are left off the grid; with no
        // visible rune, the whole field section is skipped.
        Rune[] runes = StandIn.Objects().Select(g => g.GetComponent<Rune>()).Where(r => r != null && r.renderer.enabled).ToArray();
        if (runes.Length == 0) return;
        output.WriteLine("runes (cell x 4..11 from left, y; click the middle x+0.5,y+0.5; F fire W water E earth A air V void, $ coin G gem + health C chest B bomb):");
        // Rows run from y = 6 at the top down to -8, and columns run from x = 4 to 11, eight cells
        // wide.
        for (int y = 6; y >= -8; y--)
        {
            char[] row = new char[8];
            for (int x = 4; x <= 11; x++)
            {
                // Positions round to the nearest whole cell, so a rune at 7.02,-1.97 fills cell
                // 7,-2; when two runes round to one cell, the first one found is shown.
                Rune r = runes.FirstOrDefault(q => Math.Round(q.transform.position.x) == x && Math.Round(q.transform.position.y) == y);
                // An empty cell, or an element missing from RuneNames, prints as a dot.
                int i = r == null ? -1 : Array.IndexOf(RuneNames, r.element);
                row[x - 4] = i < 0 ? '.' : RuneLetters[i];
            }
            output.WriteLine(string.Format(CultureInfo.InvariantCulture, "  y={0,2}: {1}", y, string.Join(" ", row)));
        }
        foreach (GameObject go in StandIn.Objects())
        {
            Vector3 p = go.transform.position;
            // Coordinates print with at most one decimal, so a position of 3.46,-1.0 prints as
            // 3.5,-1.
            string at = string.Format(CultureInfo.InvariantCulture, "{0:0.#},{1:0.#}", p.x, p.y);
            if (go.tag == "Mob" || go.tag == "Boss")
            {
                Mob mob = go.GetComponent<Mob>();
                BossHealth boss = go.GetComponent<BossHealth>();
                // A Mob shows current/max health, a BossHealth without a Mob shows "boss", and an
                // object with neither shows nothing after "health".
                string hp = mob != null ? mob.currHealth + "/" + mob.MaxHealth : boss != null ? "boss" : "";
                output.WriteLine(go.tag.ToLower() + " " + go.name + " at " + at + " health " + hp);
            }
            else if (go.GetComponent<GoblinTutor>() != null)
                output.WriteLine("mob " + go.name + " at " + at + " health " + go.GetComponent<GoblinTutor>().currHealth + "/" + go.GetComponent<GoblinTutor>().MaxHealth);
            else if (go.GetComponent<TeenyGiantRat>() != null)
                output.WriteLine("mob " + go.name + " at " + at + " health " + go.GetComponent<TeenyGiantRat>().currHealth + "/" + go.GetComponent<TeenyGiantRat>().MaxHealth);
            else if (go.GetComponent<ShieldMinion>() != null) output.WriteLine("mob " + go.name + " at " + at + " health " + go.GetComponent<ShieldMinion>().currHealth);
            else if (go.tag == "BProjectile") output.WriteLine("boss shot " + go.name + " at " + at);
            else if (go.GetComponent<Gold>() != null || go.GetComponent<Scroll>() != null) output.WriteLine("drop " + go.name + " at " + at);
        }
        // Objects tagged Projectile are counted as one total rather than listed.
        int missiles = StandIn.Objects().Count(g => g.tag == "Projectile");
        if (missiles > 0) output.WriteLine("missiles in flight: " + missiles);
    }
}
