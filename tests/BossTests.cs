using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MasterConstList;
using UnityEngine;
using Xunit;

/// <summary>The boss levels, one test each, played from the main menu: the boss arrives with its
/// health bar, moves and attacks in its own way, pauses with the wave, takes missiles and gear, and
/// its death drops its loot, counts as a boss kill and ends the level with the summary.</summary>
public class BossTests : BattlefieldTest
{
    static readonly string[] Runes = { "Fire", "Water", "Earth", "Air", "Void" };

    /// <summary>A player past the tutorial at the boss level who has found every special rune, with
    /// a charged Healing Well in the first spell slot, twenty shortswords in the first gear slot and
    /// grenados in the second, one of the given gear (by its stock index) in the third, and
    /// (mastered) every passive at its top rank.</summary>
    static UserInfo Ada(int level, int grenados = 0, bool mastered = true, string gear = null, int gearIndex = 0)
    {
        UserInfo ada = new UserInfo { characterName = "Ada", level = level, tutorialProgression = -1 };
        ada.coinsFound = ada.gemsFound = ada.healthRunesFound = ada.treasureChestsFound = ada.bombsFound = 1;
        ada.spellButtons[0] = "Healing Well";
        ada.individualSpellsObtained[7] = true;
        ada.activeSpellMatches[0] = 30;
        if (mastered) ada.passiveSpellsObtained = new[] { 5, 5, 5, 5, 10, 10, 10, 10 };
        ada.gearButtons[0] = "Shortsword";
        ada.stockpiledGear[0] = 20;
        if (grenados > 0)
        {
            ada.gearButtons[1] = "Grenado";
            ada.stockpiledGear[9] = grenados;
        }
        if (gear != null)
        {
            ada.gearButtons[2] = gear;
            ada.stockpiledGear[gearIndex] = 1;
        }
        return ada;
    }

    /// <summary>The slider's value, or -1 once the scene has none.</summary>
    static float Bar(string name) { return Find(name) ? Find(name).GetComponent<UISlider>().sliderValue : -1f; }

    static GameObject[] Bosses()
    {
        return GameObject.FindGameObjectsWithTag("Boss").Where(b => b.GetComponent<BossHealth>() != null && b.GetComponent<BossHealth>().currentHealth > 0).ToArray();
    }

    static GameObject Boss { get { return Bosses().FirstOrDefault(); } }

    float towerAtStart;

    /// <summary>What the player sees, for failure messages.</summary>
    string Seen()
    {
        return string.Format(CultureInfo.InvariantCulture, "t={0:0.0} {1} tower {2:0.###} bosses {3} mobs {4} swords {5} grenados {6}", Time.time, Application.loadedLevelName,
            Bar("TowerHealthBar"),
            string.Join(" ", GameObject.FindGameObjectsWithTag("Boss").Select(b => b.name + b.transform.position + ":" + b.GetComponent<BossHealth>()?.currentHealth)),
            string.Join(" ", Mobs().Select(m => m.name + m.transform.position)), Settings.userSettings.stockpiledGear[0], Settings.userSettings.stockpiledGear[9]);
    }

    static GameObject[] Drops() { return StandIn.Objects().Where(g => g.GetComponent<Gold>() != null || g.GetComponent<Scroll>() != null).ToArray(); }

    /// <summary>Starts the boss level and checks what the player sees: the boss alone in one wave,
    /// its health bar full in place of the level progress.</summary>
    GameObject Arrives(UserInfo ada, string prefab)
    {
        PlayLevel(ada);
        Assert.Equal(ada.level.ToString(), Text("LevelLabel"));
        Assert.Equal("1/1", Text("WaveLabel"));
        Assert.Equal(1f, Bar("BossHealthBar"));
        Assert.Null(Find("LevelProgressBar"));
        GameObject boss = Find("BOSS_" + prefab + "(Clone)");
        Assert.NotNull(boss);
        Assert.Equal("Boss", boss.tag);
        towerAtStart = Bar("TowerHealthBar");
        return boss;
    }

    /// <summary>Escape pauses the boss with the wave (it neither moves nor calls out), `show` still
    /// prints the whole rune grid, the bosses' shots and Thargor's shield goblins; Resume goes on.</summary>
    void PausesWithTheWave()
    {
        Do("key Escape");
        Assert.True(GameObject.FindWithTag("Waves").GetComponent<Waves>().wavePaused);
        int from = Output.ToString().Length;
        Do("show");
        string[] shown = Output.ToString().Substring(from).Split('\n');
        Assert.Equal(90, shown.Where(l => l.StartsWith("  y=")).Sum(l => l.Substring(8).Count(c => c != ' ' && c != '.')));
        Assert.Equal(GameObject.FindGameObjectsWithTag("BProjectile").Length, shown.Count(l => l.StartsWith("boss shot ")));
        Assert.Equal(StandIn.Objects().Count(g => g.GetComponent<ShieldMinion>() != null), shown.Count(l => l.StartsWith("mob Prefab_Enemy_ShieldMinion")));
        Do("wait 2");
        Vector3[] at = Bosses().Select(b => b.transform.position).ToArray();
        int mobs = Mobs().Length, shots = GameObject.FindGameObjectsWithTag("BProjectile").Length;
        Do("wait 4");
        Assert.Equal(at, Bosses().Select(b => b.transform.position).ToArray());
        Assert.Equal(mobs, Mobs().Length);
        Assert.Equal(shots, GameObject.FindGameObjectsWithTag("BProjectile").Length);
        Do("click ResumeGameButton");
        Assert.False(GameObject.FindWithTag("Waves").GetComponent<Waves>().wavePaused);
    }

    /// <summary>A boss that has arrived at the tower stays there over a pause and Resume.</summary>
    void StaysOverAPause(GameObject boss)
    {
        // The runes at rest, no match clearing, so that the paused grid is whole.
        Assert.True(WaitFor(() => { if (!Settled()) return false; Do("wait 1"); return Settled() && Grid().Count == 90; }, 10f));
        Vector3 at = boss.transform.position;
        PausesWithTheWave();
        Do("wait 2");
        Assert.Equal(at, boss.transform.position);
    }

    /// <summary>A Blockade (the third gear slot) put down on the lane ahead of the walking boss as
    /// it comes near: the boss halts at it and strikes it once an attack's time, so in the 11 s
    /// after it halts it strikes it at most three times.</summary>
    void StrikesABlockadeOneBlowAtATime(GameObject boss, int maxBlow, Aim aim, bool grenados)
    {
        Fight(120f, () => boss.transform.position.x > -5.8f, aim, grenados);
        float y = Math.Min(boss.collider.bounds.center.y, 3.3f);
        Do("click GearButton3", "click Lane" + ((int)Math.Round(6.3f - y) + 1));
        Barrier blockade = GameObject.FindWithTag("Barrier").GetComponent<Barrier>();
        int health = blockade.health;
        Assert.True(WaitFor(() => boss.GetComponent<BossAttackTarget>().TargetStr() == "Barrier", 10f), Seen());
        Fight(11f, () => false, aim, grenados);
        Assert.True(blockade && health - blockade.health <= 3 * maxBlow, Seen() + " blockade " + (blockade ? blockade.health : -1) + " of " + health);
    }

    /// <summary>Whether the tower's health bar drops within the game time.</summary>
    bool TowerIsHit(float seconds)
    {
        float tower = Bar("TowerHealthBar");
        return WaitFor(() => Bar("TowerHealthBar") < tower, seconds);
    }

    /// <summary>Fires at the boss until its bar drops.</summary>
    void MissilesHit()
    {
        float bar = Bar("BossHealthBar");
        Fight(60f, () => Bar("BossHealthBar") < bar);
        Assert.True(Bar("BossHealthBar") < bar, Seen());
    }

    /// <summary>The first gear slot's shortsword on the boss: one point off its bar, one sword off the saved stock.</summary>
    void Sword(GameObject boss)
    {
        float bar = Bar("BossHealthBar");
        int stock = LoadProfile("Ada").stockpiledGear[0];
        Do("click GearButton1", "click " + boss.name);
        Assert.True(Bar("BossHealthBar") < bar);
        Assert.Equal(stock - 1, LoadProfile("Ada").stockpiledGear[0]);
    }

    /// <summary>The cell rows whose missiles fly into the boss.</summary>
    static int[] Lanes(GameObject boss)
    {
        Bounds b = boss.collider.bounds;
        int low = (int)Math.Ceiling(b.min.y - 0.5f), high = (int)Math.Floor(b.max.y - 0.5f);
        return Enumerable.Range(low, Math.Max(0, high - low + 1)).ToArray();
    }

    /// <summary>Whether every cell holds a rune at rest (nothing falls or is being cleared).</summary>
    static bool Settled()
    {
        Rune[] runes = StandIn.Objects().Select(g => g.GetComponent<Rune>()).Where(r => r != null && r.collider != null && r.collider.enabled).ToArray();
        return runes.Length == 90 && runes.All(r => Mathf.Abs(r.transform.position.x - (float)Math.Round(r.transform.position.x)) < 0.1f
            && Mathf.Abs(r.transform.position.y - (float)Math.Round(r.transform.position.y)) < 0.1f);
    }

    static Vector3 Flat(GameObject go) { Vector3 p = go.collider.bounds.center; return new Vector3(p.x, p.y, 0f); }

    /// <summary>How far the middle of a mob is from the boss's box, in x and y.</summary>
    static float Gap(GameObject mob, GameObject boss)
    {
        Vector3 p = mob.collider.bounds.center, c = boss.collider.bounds.center, e = boss.collider.bounds.extents;
        float gx = Math.Max(0f, Math.Abs(p.x - c.x) - e.x), gy = Math.Max(0f, Math.Abs(p.y - c.y) - e.y);
        return (float)Math.Sqrt(gx * gx + gy * gy);
    }

    /// <summary>What the player fires at: everything (the boss's shots, the mobs close to the
    /// tower, the boss, the other mobs), only the shots and the mobs close to the tower that the
    /// boss does not cover, or nothing (the runes left alone).</summary>
    enum Aim { All, Mobs, None }

    /// <summary>Plays for the game time (or until the condition holds): casts the Healing Well when
    /// the tower is down to half its health; clicks the special runes (the bomb, which fires every
    /// rune, only when asked) and, the runes at rest, makes a match on the row of the chosen target,
    /// or puts a sword (the last one kept) or else a grenado on a mob at the tower whose row has no
    /// match; with grenados, throws one at the boss (aiming at all) or at the thickest bunch of mobs
    /// at the tower, away from the boss.</summary>
    void Fight(float seconds, Func<bool> until, Aim aim = Aim.All, bool grenados = false, bool bombs = false)
    {
        for (float end = Time.time + seconds; Time.time < end && !until();)
        {
            Assert.False(Settings.loser, "The tower fell: " + Seen());
            if (Bar("TowerHealthBar") < towerAtStart / 2f) Do("click SpellButton1");
            GameObject[] mobs = Mobs().Where(m => m.collider != null && m.transform.position.x > -10.5f).OrderByDescending(m => m.transform.position.x).ToArray();
            GameObject boss = Bosses().Where(b => b.collider != null).OrderByDescending(b => b.transform.position.x).FirstOrDefault();
            if (aim == Aim.Mobs && boss != null)
                mobs = mobs.Where(m => m.transform.position.x > boss.collider.bounds.max.x || !Lanes(boss).Contains((int)Math.Round(m.transform.position.y))).ToArray();
            if (aim != Aim.None && Settled())
            {
                var special = Grid().Where(c => !Runes.Contains(c.Value) && (bombs || c.Value != "Bomb")).Select(c => c.Key)
                    .Where(c => Find(Cell(c)).GetComponent<Rune>()?.element == Grid()[c]).ToArray();
                if (special.Length > 0) Do("click " + Cell(special[0]));
                GameObject shot = GameObject.FindGameObjectsWithTag("BProjectile").Where(q => q.collider != null && q.transform.position.x < 4f)
                    .OrderByDescending(q => q.transform.position.x).FirstOrDefault();
                bool close = mobs.Length > 0 && mobs[0].transform.position.x > -4f;
                int? lane = null;
                if (shot != null) lane = (int)Math.Floor(shot.transform.position.y);
                else if (close) lane = (int)Math.Round(mobs[0].transform.position.y);
                else if (aim == Aim.All && boss != null && boss.collider.bounds.max.x > -13f) lane = Lanes(boss)[Lanes(boss).Length / 2];
                else if (aim == Aim.All && mobs.Length > 0) lane = (int)Math.Round(mobs[0].transform.position.y);
                int[] spared = aim == Aim.Mobs ? Bosses().Where(b => b.collider != null).SelectMany(Lanes).ToArray() : new int[0];
                var swap = SwapOn(lane, spared);
                int[] stock = Settings.userSettings.stockpiledGear;
                if (shot == null && close && (stock[0] > 1 || stock[9] > 0) && (swap == null || !Matches(Grid(), swap.Value.Item1, swap.Value.Item2, lane)))
                    Do(stock[0] > 1 ? "click GearButton1" : "click GearButton2", "click " + At(mobs[0]));
                else if (lane != null && swap != null && Settled())
                {
                    Do("wait 0.2");
                    if (Settled()) Swap(swap.Value);
                }
            }
            mobs = mobs.Where(m => m && m.collider != null).ToArray();
            boss = Bosses().Where(b => b.collider != null).OrderByDescending(b => b.transform.position.x).FirstOrDefault();
            GameObject target = aim == Aim.All ? boss : mobs.Where(m => m.transform.position.x > -4f && (boss == null || Gap(m, boss) > 3f))
                .OrderByDescending(m => mobs.Count(n => (Flat(n) - Flat(m)).magnitude < 2f)).FirstOrDefault();
            if (grenados && target != null && Settings.userSettings.stockpiledGear[9] > 0) Do("click GearButton2", "click " + At(target));
            Do("wait 0.24");
        }
    }

    /// <summary>A swap of two runes (no special rune, which may time out under the mouse) that makes
    /// a match, preferring one through the lane, with no run on a spared row.</summary>
    static ((int, int), (int, int))? SwapOn(int? lane, int[] spared)
    {
        Dictionary<(int, int), string> g = Grid();
        var swaps = g.Keys.SelectMany(a => new[] { (a, (a.Item1 + 1, a.Item2)), (a, (a.Item1, a.Item2 + 1)) })
            .Where(p => g.ContainsKey(p.Item2) && Runes.Contains(g[p.Item1]) && Runes.Contains(g[p.Item2]))
            .Where(p => Matches(g, p.Item1, p.Item2) && !spared.Any(y => Matches(g, p.Item1, p.Item2, y))).ToArray();
        foreach (var p in swaps) if (Matches(g, p.Item1, p.Item2, lane)) return p;
        return swaps.Length > 0 ? swaps[0] : (((int, int), (int, int))?)null;
    }

    /// <summary>The point "x,y" in the middle of the object's box.</summary>
    static string At(GameObject go)
    {
        Vector3 p = go.collider.bounds.center;
        return string.Format(CultureInfo.InvariantCulture, "{0},{1}", p.x, p.y);
    }

    /// <summary>Fights until the last boss falls, its health bar only going down; its drop (a chest
    /// of gold or a scroll of it) lies where it fell and the player picks it up; then, the minions
    /// gone, the summary shows the level won, saved with the boss kills, the damage the boss dealt
    /// and the gold stacks seen. What is given as fallen is checked as the last boss falls.</summary>
    void DiesAndTheLevelEnds(string boss, int kills = 1, float seconds = 200f, bool grenados = false, Action fallen = null)
    {
        UserInfo saved = LoadProfile("Ada");
        GameObject[] lying = Drops();
        Vector3 at = Vector3.zero;
        float bar = Bar("BossHealthBar");
        Fight(seconds, () =>
        {
            if (Boss == null) return true;
            Assert.True(Bar("BossHealthBar") <= bar, Seen());
            bar = Bar("BossHealthBar");
            lying = Drops();
            at = Boss.transform.position;
            return false;
        }, Aim.All, grenados, true);
        Assert.True(Boss == null, Seen());
        fallen?.Invoke();
        Assert.True(kills == Settings.userSettings.bossKills, Seen());
        GameObject drop = Drops().Where(d => !lying.Contains(d)).OrderBy(d => (d.transform.position - at).magnitude).FirstOrDefault();
        Assert.True(drop != null, Seen());
        bool scroll = drop.GetComponent<Scroll>() != null;
        int gold = int.Parse(Text("GoldLabel"));
        Do("click " + (Find(At(drop)) == drop ? At(drop) : drop.name));
        Assert.False(drop);
        int index = MobNameConstants.FindIndexOfMobByName(boss);
        if (scroll) Assert.True(LoadProfile("Ada").beastScrolls[index]);
        else Assert.True(int.Parse(Text("GoldLabel")) > gold);

        Fight(100f, () => Find("SummaryStats2") != null);
        Assert.True(Find("SummaryStats2") != null, Seen());
        UserInfo now = LoadProfile("Ada");
        Assert.Equal(saved.level + 1, now.level);
        Assert.Equal(kills, now.bossKills);
        Assert.Equal(kills, now.individualMobKills[index]);
        if (!scroll) Assert.True(now.goldStacksPillaged > saved.goldStacksPillaged);
        if (boss != "Super D'orc") Assert.True(now.totalDamageEachMobHasDelt[index] > 0); // he only calls out
        Assert.Equal(now.goldStacksSeen, int.Parse(Text("SummaryStats2").Split('\n')[4]));
        // Nothing the game's code threw.
        Assert.DoesNotContain("Exception", Output.ToString());
    }

    [Fact]
    public void SuperDorcWalksInCallsOutDorcsAndFallsAtLevel10()
    {
        GameObject dorc = Arrives(Ada(10, 2, false), "Prefab_Enemy_SuperDorc");
        Assert.True(dorc.transform.position.x < -15f);
        Assert.True(WaitFor(() => dorc.transform.position.x > -10.7f, 20f));
        Assert.NotEmpty(Mobs());
        Assert.All(Mobs(), m => Assert.Equal("Young D'orc", m.GetComponent<Mob>().mobName));
        PausesWithTheWave();
        Assert.True(TowerIsHit(80f), Seen());
        Sword(dorc);
        MissilesHit();
        // A mob made where a missile flies has its Start before the missile meets it.
        Fight(30f, () => GameObject.FindWithTag("Projectile") != null);
        UnityEngine.Object.Instantiate(Resources.Load(ResourcePaths.GetMobPrefabByName("Young D'orc")), GameObject.FindWithTag("Projectile").transform.position, Quaternion.identity);
        Do("wait 0.1");
        Assert.DoesNotContain("NullReferenceException", Output.ToString());
        DiesAndTheLevelEnds("Super D'orc", 1, 200f, true);
    }

    [Fact]
    public void MasterVoidMinionWalksUpToTheTowerAndStrikesItAtLevel20()
    {
        GameObject mvm = Arrives(Ada(20, 24, gear: "Blockade", gearIndex: 4), "Prefab_Enemy_MasterVoidMinion");
        float x = mvm.transform.position.x;
        Do("wait 10");
        Assert.True(mvm.transform.position.x > x);
        Assert.Contains(Mobs(), m => m.GetComponent<Mob>().mobName == "Void Minion");
        PausesWithTheWave();
        StrikesABlockadeOneBlowAtATime(mvm, 220, Aim.None, true);
        Fight(120f, () => mvm.transform.position.x > 1.77f, Aim.None, true);
        StaysOverAPause(mvm);
        Assert.True(WaitFor(() => Find("PE_MasterVoidMinionAttack(Clone)") != null, 10f));
        Assert.True(TowerIsHit(5f), Seen());
        Sword(mvm);
        MissilesHit();
        DiesAndTheLevelEnds("Master Void Minion", 1, 200f, true);
    }

    [Fact]
    public void AngryTurtoomCrawlsUpToTheTowerAndStrikesItAtLevel30()
    {
        GameObject turtoom = Arrives(Ada(30, 20, gear: "Blockade", gearIndex: 4), "Prefab_Enemy_AngryTurtoom");
        Vector3 at = turtoom.transform.position;
        Do("wait 10");
        Assert.True(turtoom.transform.position.x > at.x);
        Assert.Contains(Mobs(), m => m.GetComponent<Mob>().mobClass == "Turtoom");
        PausesWithTheWave();
        StrikesABlockadeOneBlowAtATime(turtoom, 193, Aim.Mobs, false);
        Fight(150f, () => turtoom.transform.position.x > 1.77f, Aim.Mobs);
        StaysOverAPause(turtoom);
        Assert.True(TowerIsHit(10f), Seen());
        Sword(turtoom);
        MissilesHit();
        DiesAndTheLevelEnds("Angry Turtoom", 1, 200f, true);
    }

    [Fact]
    public void GoblinWizardShootsAtTheRunesTeleportsAndFallsAtLevel40()
    {
        GameObject wizard = Arrives(Ada(40, 6, false), "Prefab_Enemy_GoblinWizard");
        MissilesHit();
        Assert.True(WaitFor(() => GameObject.FindGameObjectsWithTag("BProjectile").Length > 0, 20f));
        GameObject shot = GameObject.FindGameObjectsWithTag("BProjectile")[0];
        Vector3 at = wizard.transform.position;
        float x = shot.transform.position.x;
        Assert.True(TowerIsHit(10f), Seen());
        Assert.True(shot.transform.position.x > x);
        Fight(15f, () => Find("PE_GoblinWizardTeleport(Clone)") != null && wizard.transform.position != at && wizard.transform.position.x > -11f);
        Assert.True(wizard.transform.position != at, Seen());
        Assert.NotNull(Find("PE_GoblinWizardTeleport(Clone)"));
        // Paused between the last attack of a round and its teleport: no jump till Resume.
        GoblinWizard gw = wizard.GetComponent<GoblinWizard>();
        Assert.True(WaitFor(() => gw.atksSinceJump < 5, 5f) && WaitFor(() => gw.atksSinceJump == 5, 30f));
        at = wizard.transform.position;
        PausesWithTheWave();
        Assert.Equal(at, wizard.transform.position);
        Sword(wizard);
        DiesAndTheLevelEnds("Goblin Wizard", 1, 200f, true);
    }

    [Fact]
    public void TheObliteratorFiresVolleysAtTheRunesAndFallsAtLevel50()
    {
        GameObject obliterator = Arrives(Ada(50, 4), "Prefab_Enemy_TheObliterator");
        float x = obliterator.transform.position.x;
        Assert.True(WaitFor(() => GameObject.FindGameObjectsWithTag("BProjectile").Length > 0, 30f));
        Assert.True(obliterator.transform.position.x > x);
        Assert.True(TowerIsHit(10f), Seen());
        // A volley of fifteen shots; each stops where it bursts on a rune and is gone once its
        // burst has played.
        HashSet<GameObject> volley = new HashSet<GameObject>(GameObject.FindGameObjectsWithTag("BProjectile"));
        WaitFor(() => { volley.UnionWith(GameObject.FindGameObjectsWithTag("BProjectile")); return false; }, 3f);
        Assert.Equal(15, volley.Count);
        Assert.True(WaitFor(() => volley.All(s => !s), 10f), Seen());
        PausesWithTheWave();
        Sword(obliterator);
        MissilesHit();
        DiesAndTheLevelEnds("The Obliterator", 1, 200f, true);
    }

    [Fact]
    public void SpeedyRunsUpToTheTowerWithSlemorsAndFallsAtLevel60()
    {
        UserInfo ada = Ada(60, 10, gear: "Blockade", gearIndex: 4);
        // Paused and resumed in his first 3 s, he still stands until they are out.
        SaveProfile(ada);
        LaunchToMainMenu();
        Do("click PlayButton", "wait 1", "key Escape", "wait 1", "click ResumeGameButton", "wait 1");
        Assert.Equal(-17f, Find("BOSS_Prefab_Enemy_Speedy(Clone)").transform.position.x);
        GameObject speedy = Arrives(ada, "Prefab_Enemy_Speedy");
        float x = speedy.transform.position.x;
        Do("wait 4");
        Assert.True(speedy.transform.position.x > x);
        PausesWithTheWave();
        // A blockade in his lane holds him; he strikes it once an attack (3 s), not once more
        // with each 3 s he stands there.
        Do("click GearButton3", "click Lane8");
        Barrier blockade = GameObject.FindWithTag("Barrier").GetComponent<Barrier>();
        int full = blockade.health;
        Assert.True(WaitFor(() => blockade.health < full, 20f), Seen());
        Do("wait 9.5");
        Assert.True(blockade && blockade.health > full - 5 * 330, Seen());
        Fight(60f, () => speedy.transform.position.x > 0.22f, Aim.None, true);
        Assert.True(speedy.transform.position.x > 0.22f);
        StaysOverAPause(speedy);
        Assert.Contains(Mobs(), m => m.GetComponent<Mob>().mobClass == "Slemor");
        Assert.True(TowerIsHit(10f), Seen());
        Sword(speedy);
        MissilesHit();
        DiesAndTheLevelEnds("Speedy", 1, 200f, true);
    }

    [Fact]
    public void ThargorMovesBehindHisShieldSquadAndStrikesTheTowerAtLevel70()
    {
        GameObject thargor = Arrives(Ada(70, 17), "Prefab_Enemy_ThargorNEW");
        float x = thargor.transform.position.x;
        Func<GameObject[]> squad = () => StandIn.Objects().Where(g => g.GetComponent<ShieldMinion>() != null).ToArray();
        Assert.True(WaitFor(() => squad().Length == 5 && squad().All(m => m.transform.position.x > thargor.transform.position.x + 1f), 30f));
        Assert.True(thargor.transform.position.x > x);
        PausesWithTheWave();
        Sword(thargor);
        MissilesHit();
        Assert.True(TowerIsHit(300f), Seen());
        Assert.True(thargor.transform.position.x > -2f);
        // He falls (worn down to his last point, at the first blow) while his shield leader walks
        // to him, with more than a second and a half of the walk left: the squad falls with him.
        Func<GameObject> leader = () => thargor.GetComponent<Thargor>().shieldLeader;
        Func<float> walkLeft = () =>
        {
            Vector3 p = thargor.transform.position, to = new Vector3(Math.Min(p.x + 4f, 0f), p.y >= -0.5f ? -0.5f : p.y, 0f);
            Vector3 at = leader().transform.position;
            return new Vector3(to.x - at.x, to.y - at.y, 0f).magnitude;
        };
        Assert.True(WaitFor(() =>
        {
            if (!leader()) return false;
            Vector3 at = leader().transform.position;
            Do("wait 0.05");
            return leader() && leader().transform.position != at && walkLeft() > 3f;
        }, 120f), Seen());
        thargor.GetComponent<BossHealth>().currentHealth = 1;
        DiesAndTheLevelEnds("Thargor", 1, 200f, true);
        Assert.All(squad(), m => Assert.True(m.GetComponent<ShieldMinion>().isDead, m.name + m.transform.position));
    }

    [Fact]
    public void ThargorHeldByANetWalksOnWhenItEndsAndStopsWhereHeMeantToAtLevel70()
    {
        GameObject thargor = Arrives(Ada(70, 17, gear: "Fishing Net", gearIndex: 5), "Prefab_Enemy_ThargorNEW");
        BossMovement walk = thargor.GetComponent<BossMovement>();
        Assert.True(WaitFor(() => walk.IsMoving(), 10f));
        Do("click GearButton3", "click " + thargor.name);
        Vector3 at = thargor.transform.position;
        Do("wait 2.5");
        Assert.Equal(at, thargor.transform.position);
        Assert.True(WaitFor(() => thargor.transform.position != at, 5f));
        // Each walk ends where he meant to go: a whole cell, or x = 0.1 where he strikes from.
        List<Vector3> stops = new List<Vector3>();
        bool was = true;
        WaitFor(() => { if (was && !walk.IsMoving()) stops.Add(thargor.transform.position); was = walk.IsMoving(); return stops.Count == 5; }, 120f);
        Assert.Equal(5, stops.Count);
        Assert.All(stops, p => Assert.True(Math.Abs(p.x - 0.1f) < 0.1f || Math.Abs(p.x - Math.Round(p.x)) < 0.1f && Math.Abs(p.y - Math.Round(p.y)) < 0.1f, p.ToString()));
    }

    [Fact]
    public void TheObliteratiComeThreeShareOneBarAndFallAtLevel80()
    {
        Arrives(Ada(80, 6), "Prefab_Enemy_TheObliterati");
        Assert.Equal(3, Bosses().Length);
        Assert.True(TowerIsHit(30f), Seen());
        PausesWithTheWave();
        // Paused in the one-second wind-up of a copy's attack, it attacks neither in the pause nor
        // on Resume: its volley comes the 3 s after.
        GameObject first = Find("BOSS_Prefab_Enemy_TheObliterati(Clone)");
        BossRangedAttack wand = first.GetComponent<BossRangedAttack>();
        Func<int> itsShots = () => GameObject.FindGameObjectsWithTag("BProjectile").Count(q => Math.Abs(q.transform.position.y - first.transform.position.y - 3f) < 0.1f && q.transform.position.x < first.transform.position.x + 4f);
        Assert.True(WaitFor(() => wand.cooldown > 0f, 30f));
        for (int i = 0; i < 400 && wand.cooldown > 0f; i++) Do("wait 0.05");
        Do("wait 0.3", "key Escape", "wait 4", "click ResumeGameButton", "wait 1");
        Assert.Equal(0, itsShots());
        Assert.True(WaitFor(() => itsShots() > 0, 4f), Seen());
        Sword(Find("BOSS_Prefab_Enemy_TheObliterati(Clone)_2"));
        Assert.Equal(4499f / 4500f, Bar("BossHealthBar"), 5);
        MissilesHit();
        // Felled (worn down to its last point) in that wind-up, a copy plays no attack over its
        // death and is gone when its death ends.
        GameObject third = Find("BOSS_Prefab_Enemy_TheObliterati(Clone)_3");
        wand = third.GetComponent<BossRangedAttack>();
        Assert.True(WaitFor(() => wand.cooldown > 0f, 30f));
        for (int i = 0; i < 400 && wand.cooldown > 0f; i++) Do("wait 0.05");
        Do("wait 0.3");
        third.GetComponent<BossHealth>().currentHealth = 1;
        Sword(third);
        Assert.True(WaitFor(() => !third, 2f), Seen());
        DiesAndTheLevelEnds("The Obliterati", 3, 200f, true);
    }

    [Fact]
    public void MurgieWearsTheTowerDownFromAfarAndHisFallLeadsToTheCreditsAtLevel90()
    {
        GameObject murgie = Arrives(Ada(90, 22, gear: "Blockade", gearIndex: 4), "Prefab_Enemy_Murgie");
        Assert.True(murgie.transform.position.x < -15f);
        Assert.True(TowerIsHit(1f), Seen());
        PausesWithTheWave();
        Sword(murgie);
        StrikesABlockadeOneBlowAtATime(murgie, 675, Aim.Mobs, true);
        Fight(60f, () => murgie.collider.bounds.max.x > -12.5f || Settings.userSettings.stockpiledGear[9] <= 1, Aim.All, true);
        MissilesHit();
        int index = MobNameConstants.FindIndexOfMobByName("Murgie");
        DiesAndTheLevelEnds("Murgie", 1, 200f, true, () =>
        {
            // Fallen, he wears the tower down no more while his death plays.
            int dealt = Settings.userSettings.totalDamageEachMobHasDelt[index];
            Do("wait 0.5");
            Assert.True(murgie);
            Assert.Equal(dealt, Settings.userSettings.totalDamageEachMobHasDelt[index]);
        });
        Do("click StoryButton", "click CloseStoryButton", "click FinishLevelButton", "wait 3");
        Assert.Equal("Credits", Application.loadedLevelName);
        Assert.True(LoadProfile("Ada").gameCompleted[0]);
    }
}
