using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>Plays the Battlefield as a player does: reads the rune grid and drags runes to make matches.</summary>
public abstract class BattlefieldTest : StartTest
{
    static readonly string[] Elements = { "Fire", "Water", "Earth", "Air", "Void" };

    /// <summary>A profile past the tutorial at this level, then Play from the main menu.</summary>
    protected void PlayLevel(int level, string difficulty = "Easy", int wave = 1)
    {
        PlayLevel(new UserInfo { characterName = "Ada", level = level, wave = wave, difficulty = difficulty, tutorialProgression = -1 });
    }

    /// <summary>Plays the saved profile from the main menu, with a seeded random generator.</summary>
    protected void PlayLevel(UserInfo ada)
    {
        SaveProfile(ada);
        LaunchToMainMenu();
        Seed(5);
        Do("click PlayButton", "wait 5");
    }

    protected static GameObject[] Mobs() { return GameObject.FindGameObjectsWithTag("Mob").Where(m => m.GetComponent<Mob>().currHealth > 0).ToArray(); }

    /// <summary>Waits (up to a minute) until the condition holds.</summary>
    protected bool WaitFor(Func<bool> condition, float seconds = 60f)
    {
        for (float t = 0; t < seconds; t += 0.5f)
        {
            if (condition()) return true;
            Do("wait 0.5");
        }
        return condition();
    }

    /// <summary>The element of each grid cell that holds a live rune, by (x, y).</summary>
    protected static Dictionary<(int, int), string> Grid()
    {
        Dictionary<(int, int), string> grid = new Dictionary<(int, int), string>();
        foreach (GameObject go in StandIn.Objects())
        {
            Rune r = go.GetComponent<Rune>();
            if (r == null || r.collider == null || !r.collider.enabled) continue;
            grid[((int)Math.Round(go.transform.position.x), (int)Math.Round(go.transform.position.y))] = r.element;
        }
        return grid;
    }

    static bool Legal((int x, int y) to)
    {
        if (to.y < -8 || to.y > 6 || to.x < 4 || to.x > 11) return false;
        if (to.x < 9 && to.x > 6 && to.y > 2) return false;
        return !(to.y < 3 && (to.x == 11 || to.x == 4));
    }

    static int Length(Dictionary<(int, int), string> g, (int x, int y) c, int dx, int dy)
    {
        string e;
        if (!g.TryGetValue(c, out e) || !Elements.Contains(e)) return 0;
        int n = 1;
        for (int k = 1; g.TryGetValue((c.x + dx * k, c.y + dy * k), out string f) && f == e; k++) n++;
        for (int k = 1; g.TryGetValue((c.x - dx * k, c.y - dy * k), out string f) && f == e; k++) n++;
        return n;
    }

    protected static bool InRun(Dictionary<(int, int), string> g, (int, int) c) { return Length(g, c, 1, 0) >= 3 || Length(g, c, 0, 1) >= 3; }

    /// <summary>Whether swapping the neighbours a and b makes a run of three or more (through lane y, when given).</summary>
    protected static bool Matches(Dictionary<(int, int), string> g, (int, int) a, (int, int) b, int? laneY = null, int length = 3)
    {
        if (!g.ContainsKey(a) || !g.ContainsKey(b) || !Legal(a) || !Legal(b) || g[a] == g[b]) return false;
        var s = new Dictionary<(int, int), string>(g) { [a] = g[b], [b] = g[a] };
        if (!new[] { a, b }.Any(c => Length(s, c, 1, 0) >= length || Length(s, c, 0, 1) >= length)) return false;
        return laneY == null || s.Keys.Any(c => c.Item2 == laneY && (Length(s, c, 1, 0) >= 3 || Length(s, c, 0, 1) >= 3));
    }

    /// <summary>A swap of two neighbours that makes a match of three or more, preferring one that
    /// fires along lane y; null when the grid has none.</summary>
    protected static ((int, int), (int, int))? FindSwap(int? laneY = null, int length = 3)
    {
        Dictionary<(int, int), string> g = Grid();
        var swaps = g.Keys.SelectMany(a => new[] { (a, (a.Item1 + 1, a.Item2)), (a, (a.Item1, a.Item2 + 1)) }).Where(p => Matches(g, p.Item1, p.Item2, null, length)).ToArray();
        foreach (var p in swaps) if (Matches(g, p.Item1, p.Item2, laneY)) return p;
        return swaps.Length > 0 ? swaps[0] : (((int, int), (int, int))?)null;
    }

    protected void Swap(((int, int), (int, int)) swap) { Do("drag " + Cell(swap.Item1) + " " + Cell(swap.Item2)); }

    protected static string Cell((int x, int y) c)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0},{1}", c.x + 0.5f, c.y + 0.5f);
    }

    /// <summary>Drags runes to fire at the mob nearest the tower for the given game time (or until
    /// the condition holds), clicking every special rune that appears.</summary>
    protected void Defend(float seconds, Func<bool> until = null)
    {
        for (float t = 0; t < seconds && (until == null || !until()); t += 0.5f)
        {
            var special = Grid().Where(c => !Elements.Contains(c.Value)).Select(c => c.Key).ToArray();
            if (special.Length > 0) Do("click " + Cell(special[0]));
            GameObject target = GameObject.FindGameObjectsWithTag("Mob").Where(m => m.GetComponent<Mob>() != null && m.transform.position.x > -10.5f)
                .OrderByDescending(m => m.transform.position.x).FirstOrDefault();
            var swap = FindSwap(target == null ? (int?)null : (int)Math.Round(target.transform.position.y));
            if (target != null && swap != null) Swap(swap.Value);
            Do("wait 0.44");
        }
    }
}
