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
        SaveProfile(new UserInfo { characterName = "Ada", level = level, wave = wave, difficulty = difficulty, tutorialProgression = -1 });
        LaunchToMainMenu();
        Do("click PlayButton", "wait 5");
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

    /// <summary>A swap of two neighbours that makes a match of three or more, preferring one that
    /// fires along lane y; null when the grid has none.</summary>
    protected static ((int, int), (int, int))? FindSwap(int? laneY = null)
    {
        Dictionary<(int, int), string> g = Grid();
        ((int, int), (int, int))? any = null;
        foreach (var a in g.Keys.ToArray())
            foreach (var b in new[] { (a.Item1 + 1, a.Item2), (a.Item1, a.Item2 + 1) })
            {
                if (!g.ContainsKey(b) || !Legal(b) || !Legal(a) || g[a] == g[b]) continue;
                var s = new Dictionary<(int, int), string>(g) { [a] = g[b], [b] = g[a] };
                if (!new[] { a, b }.Any(c => Length(s, c, 1, 0) >= 3 || Length(s, c, 0, 1) >= 3)) continue;
                any = any ?? (a, b);
                if (laneY == null || s.Keys.Any(c => c.Item2 == laneY && (Length(s, c, 1, 0) >= 3 || Length(s, c, 0, 1) >= 3))) return (a, b);
            }
        return any;
    }

    protected static string Cell((int x, int y) c)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0},{1}", c.x + 0.5f, c.y + 0.5f);
    }

    /// <summary>Drags runes to fire at the mob nearest the tower for the given game time.</summary>
    protected void Defend(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.5f)
        {
            var special = Grid().Where(c => !Elements.Contains(c.Value)).Select(c => c.Key).ToArray();
            if (special.Length > 0) Do("click " + Cell(special[0]));
            GameObject target = GameObject.FindGameObjectsWithTag("Mob").Where(m => m.GetComponent<Mob>() != null && m.transform.position.x > -10.5f)
                .OrderByDescending(m => m.transform.position.x).FirstOrDefault();
            var swap = FindSwap(target == null ? (int?)null : (int)Math.Round(target.transform.position.y));
            if (target != null && swap != null) Do("drag " + Cell(swap.Value.Item1) + " " + Cell(swap.Value.Item2));
            Do("wait 0.44");
        }
    }
}
