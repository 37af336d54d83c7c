/*
 * Drives the Battlefield scene the way a player does and checks what the game shows and saves.
 * Each test writes a profile, reaches the main menu and presses Play through the BattlefieldTest
 * helpers, then sends Do commands (clicks, drags, keys, waits) and checks labels, scene objects,
 * the Settings statics and the profile read back with LoadProfile. Grid, FindSwap, Swap and Defend
 * read the rune grid by rounded cell position and drag neighbours into matches. WaitFor polls a
 * condition between half-second waits, and Seed calls fix random draws so that a given wave or
 * special turns up.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattlefieldTests : BattlefieldTest
{
    /// <summary>
    /// A value of 1 is a full bar, so TowerHealthBar below 1 means the tower has taken a hit.
    /// </summary>
    static float Slider(string name) { return Find(name).GetComponent<UISlider>().sliderValue; }

    [Fact]
    public void ALevelStartsAtTheSavedLevelAndWaveAndMobsWalkUpToHitTheTower()
    {
        UserInfo ada = new UserInfo { characterName = "Ada", level = 7, wave = 2, difficulty = "Easy", tutorialProgression = -1 };
        // Fills the first eight entries of passiveSpellsObtained with 5.
        for (int i = 0; i < 8; i++) ada.passiveSpellsObtained[i] = 5;
        PlayLevel(ada);
        Assert.Equal("Battlefield", Application.loadedLevelName);
        Assert.Equal("7", Text("LevelLabel"));
        // Shows the saved wave over the wave count, which is 2 here.
        Assert.Equal("2/2", Text("WaveLabel"));
        // The passives raise the tower's maximum health and it starts full.
        Assert.Equal(1f, Slider("TowerHealthBar"));
        // WaitFor gives up after 60 seconds of its own half-second waits unless a limit is passed.
        Assert.True(WaitFor(() => Mobs().Length > 0));
        Mob first = Mobs()[0].GetComponent<Mob>();
        Assert.Contains(first.mobName, new[] { "Goblin Tween", "Small Big Rat", "Young D'orc" });
        Assert.InRange(first.level, 4, 10);
        // Mobs walk towards larger x, the tower's side, which is also the order Defend uses to
        // pick the nearest mob.
        float x = first.transform.position.x;
        Do("wait 2");
        Assert.True(first.transform.position.x > x);

        // Waits up to 80 seconds for the first hit on the tower.
        Assert.True(WaitFor(() => Slider("TowerHealthBar") < 1f, 80f));
        // A hit takes the mob's damage, give or take its spread.
        Mob[] hitting = Mobs().Select(m => m.GetComponent<Mob>()).Where(m => m.GetComponent<MobAttack>().enabled).ToArray();
        // Each attacking mob, one whose MobAttack is enabled, adds at least 1 and at most Damage
        // plus DamageSpread. For example, two attackers with Damage 3 and spread 1 allow a total
        // from 2 to 8.
        Assert.InRange(Settings.damageTaken_ELS, hitting.Length, hitting.Sum(m => m.Damage + m.DamageSpread));
        // No game over is recorded in the saved profile.
        Assert.True(LoadProfile("Ada").gameOvers == 0);
        Assert.True(Settings.damageTaken_ELS > 0);
    }

    [Fact]
    public void MatchingRunesFiresMissilesAlongTheRowThatKillMobsForXPAndKills()
    {
        PlayLevel(3);
        var grid = Grid();
        // Picks a cell and the one below it that differ in element but whose swap Matches rejects,
        // so the drag makes no match; First throws if the grid has no such pair.
        var bad = grid.Keys.Select(a => (a, b: (a.Item1, a.Item2 - 1))).First(p => grid.ContainsKey(p.b) && grid[p.a] != grid[p.b] && !Matches(grid, p.a, p.b));
        Do("drag " + Cell(bad.a) + " " + Cell(bad.b), "wait 1");
        // One second later the cell still holds its element, so a swap without a match does not
        // stay.
        Assert.Equal(grid[bad.a], Grid()[bad.a]);
        // Drags into the tower's block, onto an edge cell with no rune and off the grid move nothing.
        Do("drag 6.5,4.5 7.5,4.5", "drag 5.5,0.5 4.5,0.5", "drag 4.5,5.5 3.5,5.5", "click 4.5,5.5");
        // The drags go from (6,4) to (7,4), inside the block Legal excludes (x 7 to 8 above y 2),
        // from (5,0) to (4,0) at an edge cell below y 3, and from (4,5) to (3,5) left of the grid.
        // Cell adds 0.5 to each coordinate, and the grid must end up unchanged.
        Assert.Equal(Grid(), grid);

        Assert.True(WaitFor(() => Mobs().Any(m => m.transform.position.x > -9f)));
        GameObject target = Mobs().First(m => m.transform.position.x > -9f);
        // The lane is the target's y cast to int, and FindSwap prefers a swap with a run through
        // that row; .Value throws if no match exists.
        var swap = FindSwap((int)target.transform.position.y).Value;
        grid = Grid();
        // Right after the match, a drag into a matched cell (being refilled), or a rune picked up and
        // clicked into it, moves nothing.
        var s = new Dictionary<(int, int), string>(grid) { [swap.Item1] = grid[swap.Item2], [swap.Item2] = grid[swap.Item1] };
        // Finds a neighbour pair whose second cell lies in a predicted run (being refilled) and
        // whose first does not, trying all four directions.
        var into = s.Keys.SelectMany(c => new[] { (c, (c.Item1 + 1, c.Item2)), (c, (c.Item1 - 1, c.Item2)), (c, (c.Item1, c.Item2 + 1)), (c, (c.Item1, c.Item2 - 1)) })
            .First(p => s.ContainsKey(p.Item2) && InRun(s, p.Item2) && !InRun(s, p.Item1));
        // The match, the drag into the refilling cell and the three clicks are sent with no wait
        // between them, so they land before the refill ends.
        Do("drag " + Cell(swap.Item1) + " " + Cell(swap.Item2), "drag " + Cell(into.Item1) + " " + Cell(into.Item2), "click " + Cell(into.Item1), "click " + Cell(into.Item1), "click " + Cell(into.Item2), "wait 0.5");
        // Output holds the captured log, which must not mention an exception.
        Assert.DoesNotContain("Exception", Output.ToString());
        Assert.NotEqual(grid[swap.Item1], Grid()[swap.Item1]);
        // A projectile sits at the target's y plus 0.5, the centre of its row, as Cell also adds
        // 0.5.
        Assert.Contains(GameObject.FindGameObjectsWithTag("Projectile"), p => Mathf.Abs(p.transform.position.y - (target.transform.position.y + 0.5f)) < 0.01f);
        // `!target` is true once the mob's object has been destroyed.
        Assert.True(WaitFor(() => !target || target.GetComponent<Mob>().currHealth <= 0, 5f));
        Assert.True(Settings.userSettings.mobKills >= 1);
        // Each kill gives 100 XP at this level, so XP tracks kills exactly.
        Assert.Equal(Settings.userSettings.mobKills * 100, Settings.userSettings.currentXP);

        // Defending for 3 more seconds makes more matches, and each match saves the profile.
        Defend(3);
        UserInfo saved = LoadProfile("Ada");
        Assert.True(saved.mobKills >= 1);
        Assert.True(saved.currentXP >= 100);
    }

}
public class BattlefieldJobTests : BattlefieldTest
{
    [Fact]
    public void AMatchOfFourLeavesACoinWhoseFirstPopupPausesAndClickingItPays()
    {
        PlayLevel(3);
        // Each poll makes a move, preferring a match of four, then waits 1.5 s. With WaitFor's own
        // half-second step, a poll takes about 2 s of game time, so the 120 limit (240 polls)
        // allows about 480 s.
        System.Func<bool> coinMade = () =>
        {
            var four = FindSwap(null, 4) ?? FindSwap();
            if (four != null) Swap(four.Value);
            Do("wait 1.5");
            return Grid().ContainsValue("Coin");
        };
        Assert.True(WaitFor(coinMade, 120f));
        Assert.StartsWith("Matching 4 of the same rune", Text("FirstTimePopupText"));
        // The first-time popup holds the waves paused.
        Assert.True(GameObject.FindWithTag("Waves").GetComponent<Waves>().wavePaused);
        int gold = Settings.userSettings.currentGold;
        var coin = Grid().First(c => c.Value == "Coin").Key;
        // The coin does not time out while its popup is up.
        Do("wait 6", "click " + Cell(coin));
        Assert.Null(Find("FirstTimePopupText"));
        Assert.False(GameObject.FindWithTag("Waves").GetComponent<Waves>().wavePaused);
        Assert.True(Settings.userSettings.currentGold > gold);
        // The coin's pickup is counted in the saved profile.
        Assert.Equal(1, LoadProfile("Ada").coinsFound);

        // A later coin has no popup; the runes hidden by its match take no clicks, so it pays.
        Assert.True(WaitFor(coinMade, 120f));
        gold = Settings.userSettings.currentGold;
        Do("click " + Cell(Grid().First(c => c.Value == "Coin").Key));
        Assert.True(Settings.userSettings.currentGold > gold);
    }

    [Fact]
    // A regular mob drops a scroll rarely (2% of kills on Uber); picking up a scroll is tested where
    // one always drops, the tutorial's Goblin Tutor and Teeny Giant Rat (TutorialTests).
    public void ClickingAGoldDropAddsItsGoldAndIsSaved()
    {
        PlayLevel(5, "Uber");
        // Each poll defends for 2 s before looking for an object with a Gold component. The
        // 200-second limit counts only WaitFor's own waits.
        Assert.True(WaitFor(() => { Defend(2); return StandIn.Objects().Any(g => g.GetComponent<Gold>() != null); }, 200f));
        GameObject gold = StandIn.Objects().First(g => g.GetComponent<Gold>() != null);
        int before = Settings.userSettings.currentGold;
        // The gold drop is clicked by its object name.
        Do("click " + gold.name);
        Assert.True(int.Parse(Text("GoldLabel")) > before);
        Assert.Null(Find(gold.name));
        // The gold is saved with the profile's next save (every match saves).
        Swap(FindSwap().Value);
        UserInfo saved = LoadProfile("Ada");
        // The single pickup is counted in the saved profile as one gold stack.
        Assert.Equal(1, saved.goldStacksPillaged);
        Assert.True(saved.currentGold > before);
    }

    /// <summary>
    /// A level 12 profile past the tutorial with Gust and Hurricane on the first two spell buttons
    /// and Gust charged with 5 matches. It also puts a Shortsword (2 in stock at index 0) and a
    /// Blockade (1 at index 4) on the first two gear buttons. The gear test reads those stock
    /// indexes back.
    /// </summary>
    static UserInfo Armed()
    {
        UserInfo ada = new UserInfo { characterName = "Ada", level = 12, tutorialProgression = -1 };
        ada.spellButtons[0] = "Gust";
        ada.spellButtons[1] = "Hurricane";
        ada.individualSpellsObtained[0] = ada.individualSpellsObtained[12] = true;
        ada.activeSpellMatches[0] = 5;
        ada.gearButtons[0] = "Shortsword";
        ada.gearButtons[1] = "Blockade";
        ada.stockpiledGear[0] = 2;
        ada.stockpiledGear[4] = 1;
        return ada;
    }

    [Fact]
    public void MatchesChargeSpellsAndACastSpellDestroysRunesAndIsCountedAndSaved()
    {
        UserInfo ada = Armed();
        ada.spellButtons[2] = "Sandblast";
        ada.activeSpellMatches[2] = 30;
        PlayLevel(ada);
        ToolbarScript toolbar = GameObject.FindWithTag("Toolbar").GetComponent<ToolbarScript>();
        // The toolbar starts from the saved charges: 5 on Gust and 0 on Hurricane.
        Assert.Equal(new[] { 5, 0 }, toolbar.matchesMade.Take(2));
        Do("click SpellButton2");
        // Clicking SpellButton2 counts no cast.
        Assert.Equal(0, Settings.spellsCast_ELS);

        Do("key Alpha1");
        // Alpha1 arms the first spell, and the grid's destroyState names the element the next rune
        // click destroys.
        Assert.Equal("Air", GameObject.FindWithTag("TowerGrid").GetComponent<TowerGrid>().destroyState);
        var air = Grid().First(c => c.Value == "Air").Key;
        Do("click " + Cell(air), "wait 0.5");
        // The cast spends all of the spell's matches.
        Assert.Equal(0, toolbar.matchesMade[0]);
        UserInfo saved = LoadProfile("Ada");
        Assert.Equal(1, saved.totalSpellsUsed);
        Assert.Equal(1, saved.individualSpellsUsed[0]);

        var swap = FindSwap().Value;
        Swap(swap);
        // This match charges the second slot, and the charge is saved at once.
        Assert.Equal(1, toolbar.matchesMade[1]);
        Assert.Equal(1, LoadProfile("Ada").activeSpellMatches[1]);

        // Sandblast before the first gem or coin (seeded so its draws hit one cell twice) throws
        // nothing, and its popup closes with a click on its special, which pays. The unclicked specials
        // time out; the rune that took the clicked one's cell stays.
        Seed(3401);
        // Alpha3 casts Sandblast, whose 30 saved matches make it ready.
        Do("key Alpha3", "wait 0.5");
        Assert.True(GameObject.FindWithTag("Waves").GetComponent<Waves>().wavePaused);
        // Gold and XP are summed because the clicked special may pay either one.
        int before = Settings.userSettings.currentGold + Settings.userSettings.currentXP;
        var clicked = Grid().First(c => c.Value == "Coin" || c.Value == "Gem").Key;
        Do("click " + Cell(clicked), "wait 1");
        // Finds the visible rune that has taken the clicked special's cell one second after the
        // click.
        Rune refill = StandIn.Objects().Select(g => g.GetComponent<Rune>()).First(r => r != null && r.renderer.enabled
            && System.Math.Round(r.transform.position.x) == clicked.Item1 && System.Math.Round(r.transform.position.y) == clicked.Item2);
        Do("wait 5");
        // Five seconds later that rune is still in the clicked cell.
        Assert.Equal(clicked, ((int)System.Math.Round(refill.transform.position.x), (int)System.Math.Round(refill.transform.position.y)));
        // The unclicked specials have timed out.
        Assert.DoesNotContain(Grid().Values, e => e == "Coin" || e == "Gem");
        Assert.Null(Find("FirstTimePopupText"));
        Assert.False(GameObject.FindWithTag("Waves").GetComponent<Waves>().wavePaused);
        Assert.True(Settings.userSettings.currentGold + Settings.userSettings.currentXP > before);
        Assert.DoesNotContain("Exception", Output.ToString());
    }

    [Fact]
    public void GearIsUsedOnAMobOrPutOnTheFieldAndItsStockGoesDown()
    {
        UserInfo ada = Armed();
        ada.gearButtons[2] = "Grease";
        ada.stockpiledGear[7] = 1;
        ada.gearButtons[3] = "Fishing Net";
        ada.stockpiledGear[5] = 1;
        PlayLevel(ada);
        Assert.True(WaitFor(() => Mobs().Any(m => m.transform.position.x > -10f)));
        GameObject mob = Mobs().First(m => m.transform.position.x > -10f);
        Do("click GearButton1", "click " + mob.name);
        // One Shortsword hit kills the mob at once.
        Assert.True(!mob || mob.GetComponent<Mob>().currHealth <= 0);
        // Stock at index 0 goes from 2 to 1.
        Assert.Equal(1, LoadProfile("Ada").stockpiledGear[0]);

        Assert.True(WaitFor(() => Mobs().Any(m => m.transform.position.x < -6f)));
        GameObject coming = Mobs().First(m => m.transform.position.x < -6f);
        int row = 6 - (int)coming.transform.position.y;
        // Lane numbers count rows from the top: a mob at y 4 gives row 2 and Lane3.
        Do("click GearButton2", "click Lane" + (row + 1));
        GameObject blockade = GameObject.FindWithTag("Barrier");
        Assert.NotNull(blockade);
        // The barrier stands 0.3 above the mob's y, checked to two decimals.
        Assert.Equal(coming.transform.position.y + 0.3f, blockade.transform.position.y, 2);
        UserInfo saved = LoadProfile("Ada");
        Assert.Equal(0, saved.stockpiledGear[4]);
        // Using the last Blockade empties its stock and clears its button slot in the saved
        // profile.
        Assert.Equal("", saved.gearButtons[1]);
        // The last one of a gear is counted as used under its own name, though its slot empties.
        Assert.Equal(1, saved.individualGearUsed[4]);
        // Gear put down (in another lane) past the last gear sound's cutoff (0.2 s) is heard too.
        Do("wait 0.5", "click GearButton3", "click Lane" + (row < 9 ? 13 : 6));
        Assert.Equal("Grease", Find("SFXControl/Gear").GetComponent<AudioSource>().clip.name);
        // The blockaded mob stops at the barrier within 20 seconds.
        Assert.True(WaitFor(() => coming.GetComponent<MobAttack>().atBarrier, 20f));

        // A fishing net holds the first mob of another lane in place for three seconds; then it walks
        // on, with the attack speed it will attack the tower with back to what it was.
        bool Lead(GameObject m) => m.transform.position.y != coming.transform.position.y && m.transform.position.x > -9f && m.transform.position.x < -3f
            && !Mobs().Any(o => o.transform.position.y == m.transform.position.y && o.transform.position.x > m.transform.position.x);
        Assert.True(WaitFor(() => Mobs().Any(Lead)));
        GameObject netted = Mobs().First(Lead);
        int attackSpeed = netted.GetComponent<Mob>().AttackSpeed;
        // The click uses the mob's x and its row centre (y plus 0.5), formatted with a dot as the
        // decimal separator as Cell does.
        Do("click GearButton4", string.Format(System.Globalization.CultureInfo.InvariantCulture, "click {0},{1}", netted.transform.position.x, netted.transform.position.y + 0.5f));
        float x = netted.transform.position.x;
        Do("wait 2");
        Assert.Equal(x, netted.transform.position.x);
        Do("wait 2");
        Assert.True(netted.transform.position.x > x);
        // AttackSpeed is read before the net is thrown and must be the same after the net lets go.
        Assert.Equal(attackSpeed, netted.GetComponent<Mob>().AttackSpeed);

        // A longsword on a beast at level 89: it dies with the Gargauntupine's cry.
        UserInfo late = new UserInfo { characterName = "Ada", level = 89, tutorialProgression = -1 };
        late.gearButtons[0] = "Silver Longsword";
        late.stockpiledGear[2] = 1;
        // Starts a second level in the same test from a new level 89 profile with one Silver
        // Longsword.
        PlayLevel(late);
        bool Beast(GameObject m) => m.GetComponent<Mob>().mobClass == "Beast" && m.transform.position.x > -10f;
        Assert.True(WaitFor(() => Mobs().Any(Beast)));
        Do("click GearButton1", "click " + Mobs().First(Beast).name);
        // The death cry is found as a playing SFXPart with that purpose.
        Assert.Contains(StandIn.Objects(), g => g.GetComponent<SFXPart>()?.Purpose == "Garguantupine Death" && g.GetComponent<SFXPart>().IsPlaying);
    }

    [Fact]
    public void AGrenadeOnALaneHitsEachMobInReachOnceWithItsLevelsDamage()
    {
        UserInfo ada = new UserInfo { characterName = "Ada", level = 85, difficulty = "Easy", tutorialProgression = -1 };
        ada.gearButtons[0] = "Grenado";
        ada.stockpiledGear[9] = 1;
        // Repeats PlayLevel's steps by hand so that seed 4 replaces PlayLevel's seed 5 before
        // Play.
        SaveProfile(ada);
        LaunchToMainMenu();
        // Seeded so that Turtooms come in the first wave.
        Seed(4);
        Do("click PlayButton", "wait 5");
        // A Turtoom outlives one grenade: it takes 30 and a quarter point a level, 51 at level 85.
        bool InReach(GameObject m) => m.GetComponent<Mob>().currHealth > 51 && m.transform.position.x > -5f && m.transform.position.x < -1f;
        Assert.True(WaitFor(() => Mobs().Any(InReach), 120f));
        Mob mob = Mobs().First(InReach).GetComponent<Mob>();
        int health = mob.currHealth;
        // Lane is 7 minus the rounded y, the same numbering as 6 minus y plus 1 above: y 3 gives
        // Lane4.
        Do("click GearButton1", "click Lane" + (7 - (int)System.Math.Round(mob.transform.position.y)));
        // Exactly 51 is lost, so the mob is hit once.
        Assert.Equal(health - 51, mob.currHealth);
        // The only grenade has left the stock.
        Assert.Equal(0, LoadProfile("Ada").stockpiledGear[9]);
    }

    [Fact]
    public void EscapePausesMobsAndMissilesOptionsWorkResumeGoesOnAndMainMenuLeaves()
    {
        PlayLevel(3);
        Assert.True(WaitFor(() => Mobs().Length > 0));
        GameObject mob = Mobs()[0];
        Do("key Escape");
        Assert.NotNull(Find("MusicSlider"));
        // The options menu showing MusicSlider pauses the waves.
        Assert.True(GameObject.FindWithTag("Waves").GetComponent<Waves>().wavePaused);
        float x = mob.transform.position.x;
        Do("wait 2", "slide MusicSlider 0.3");
        Assert.Equal(x, mob.transform.position.x);
        // The slider value is saved to the profile at once, to three decimals.
        Assert.Equal(0.3f, LoadProfile("Ada").musicVolume, 3);

        Do("click ResumeGameButton", "wait 2");
        Assert.Null(Find("MusicSlider"));
        // After Resume the slider is gone and the mob walks again.
        Assert.True(mob.transform.position.x > x);
        Do("key Escape", "click MainMenuButton", "wait 2");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void AfterTheLastWaveTheSummaryShowsTheLevelIsSavedAndFinishLeadsToTheSpellbookAndBack()
    {
        // Level 3 on Easy, starting at wave 2.
        PlayLevel(3, "Easy", 2);
        // Each poll defends for 5 s until the summary appears. The 400 limit counts only WaitFor's
        // own waits.
        Assert.True(WaitFor(() => { Defend(5); return Find("SummaryStats2") != null; }, 400f));
        string[] stats = Text("SummaryStats2").Split('\n');
        Assert.Equal("30", stats[0]);
        // Clearing the level saves the next level, 4.
        Assert.Equal(4, LoadProfile("Ada").level);
        Do("click StoryButton");
        Assert.Equal("(Story, chapter 1, page 1)", Text("StoryText"));
        Do("click CloseStoryButton");
        Do("click FinishLevelButton", "wait 2");
        Assert.Equal("Spellbook", Application.loadedLevelName);
        Do("click FinishedButton", "wait 2");
        // The Spellbook's Finished button leads back to the Battlefield at the new level.
        Assert.Equal("Battlefield", Application.loadedLevelName);
        Assert.Equal("4", Text("LevelLabel"));
    }

    [Fact]
    public void WhenTheTowerFallsTheDefeatIsCountedUberLosesALevelAndTheSpellbookLoads()
    {
        PlayLevel(new UserInfo { characterName = "Ada", level = 89, wave = 2, difficulty = "Uber", currentXP = 5000, currentGold = 770, tutorialProgression = -1 });
        // Settings.loser is set, and the waves stop, when the tower falls.
        Assert.True(WaitFor(() => GameObject.FindWithTag("Waves").GetComponent<Waves>().wavePaused && Settings.loser, 200f));
        UserInfo saved = LoadProfile("Ada");
        Assert.Equal(1, saved.gameOvers);
        Assert.Equal(88, saved.level);
        Assert.Equal(500, saved.currentXP);
        // On Uber the defeat drops the level by one and keeps a tenth of XP and gold (5000 to 500
        // and 770 to 77), and wave 2 restarts at 1.
        Assert.Equal(77, saved.currentGold);
        Assert.Equal(1, saved.wave);
        Do("wait 0.1");
        Assert.Equal("88", Text("LevelLabel"));
        // Shortly after, the labels show level 88 and wave 1 of 10.
        Assert.Equal("1/10", Text("WaveLabel"));
        Assert.True(WaitFor(() => Application.loadedLevelName == "Spellbook", 10f));
    }

    [Fact]
    public void AfterBeatingTheGameOnHardArrowKeysMoveTheLevelByOneOrTen()
    {
        UserInfo ada = new UserInfo { characterName = "Ada", level = 33, difficulty = "Hard", tutorialProgression = -1 };
        // Sets gameCompleted entries 1 and 2.
        ada.gameCompleted[1] = ada.gameCompleted[2] = true;
        PlayLevel(ada);
        Do("key UpArrow", "wait 1");
        Assert.Equal(34, LoadProfile("Ada").level);
        Assert.Equal("34", Text("LevelLabel"));
        Do("key LeftArrow", "wait 1");
        // UpArrow adds 1 (33 to 34) and LeftArrow takes 10 (34 to 24), each saved at once, and the
        // scene stays the Battlefield.
        Assert.Equal(24, LoadProfile("Ada").level);
        Assert.Equal("Battlefield", Application.loadedLevelName);
        Do("key Escape", "click MainMenuButton", "wait 3", "key UpArrow", "wait 1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // On the main menu UpArrow changes neither the scene nor the saved level.
        Assert.Equal(24, LoadProfile("Ada").level);
    }
}
