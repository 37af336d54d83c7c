/*
 * Checks the stat rules of BaseMob and BaseTower without loading any scene. Mob stats come from
 * class and level, buffs are added and capped, and tower health and power come from level and
 * difficulty. Mob calls every Setup method on a fresh mob, so the derived stats exist before the
 * asserts read them.
 */
using Xunit;

public class StatRulesTests
{
    static BaseMob Mob(string mobClass, int level)
    {
        // Class and Level are set in the initializer because the Setup calls derive the stats from
        // them.
        BaseMob mob = new BaseMob { Class = new MobClass(mobClass), Level = level };
        mob.SetupHealth();
        mob.SetupDamage();
        mob.SetupSpeed();
        mob.SetupExpGain();
        return mob;
    }

    [Fact]
    public void MobStatsGrowWithLevelFromTheirClass()
    {
        BaseMob first = Mob("Goblin", 1), tenth = Mob("Goblin", 10);
        Assert.Equal(1, first.MaxHealth);
        Assert.Equal(1, first.Power);
        // Base 1 with modifier 0.5 adds 4.5 (cut to 4) over nine levels; damage modifier 1 adds 9.
        Assert.Equal(5, tenth.MaxHealth);
        // Current health starts equal to the new maximum.
        Assert.Equal(5, tenth.CurrHealth);
        Assert.Equal(10, tenth.Power);
        Assert.Equal(2, tenth.Spread);
        Assert.Equal(100, tenth.ExpGain);
        Assert.Equal(1, tenth.AttackSpeed);
        Assert.Equal(1.1f, Mob("Dorc", 3).MovementSpeed);
    }

    [Fact]
    public void MobBuffsAddToTheBaseAndHealthCapsAndDies()
    {
        BaseMob mob = Mob("Turtoom", 5);
        int max = mob.MaxHealth;
        // Buffs add on top of the base: maximum health by 3 and power by 2.
        mob.BuffMaxHealth = 3;
        mob.BuffDamage = 2;
        Assert.Equal(max + 3, mob.MaxHealth);
        Assert.Equal(mob.BasePower + 2, mob.Power);

        // A −10 buff on a base speed of 0.5 clamps the result at 0 and leaves the base unchanged.
        mob.BuffMovementSpeed = -10f;
        Assert.Equal(0f, mob.MovementSpeed);
        Assert.Equal(0.5f, mob.BaseMovementSpeed);
        // A +10 attack speed buff is capped at 5.
        mob.BuffAttackSpeed = 10;
        Assert.Equal(5, mob.AttackSpeed);

        // Healing past the maximum stops at the maximum.
        mob.CurrHealth += 100;
        Assert.Equal(mob.MaxHealth, mob.CurrHealth);
        // Damage of max−1 leaves one point and the mob alive; the last point brings it to zero,
        // which counts as dead.
        mob.CurrHealth -= mob.MaxHealth - 1;
        Assert.False(mob.Dead);
        mob.CurrHealth -= 1;
        Assert.True(mob.Dead);
    }

    [Fact]
    public void TowerStatsComeFromLevelAndDifficulty()
    {
        // At level 11 on Normal the tower gets 600 health, full from the start, and 6 power.
        BaseTower tower = new BaseTower { Level = 11 };
        tower.SetupHealth("Normal");
        tower.SetupDamage("Normal");
        Assert.Equal(600, tower.MaxHealth);
        Assert.Equal(600, tower.CurrHealth);
        Assert.Equal(6, tower.Power);

        BaseTower hard = new BaseTower { Level = 11 };
        // The same level on Hard gives 350 health and 3 power.
        hard.SetupHealth("Hard");
        hard.SetupDamage("Hard");
        Assert.Equal(350, hard.MaxHealth);
        Assert.Equal(3, hard.Power);

        // Level 500 on Easy gives 100 + 50 * 89 = 4550, the capped value.
        BaseTower capped = new BaseTower { Level = 500 };
        capped.SetupHealth("Easy");
        Assert.Equal(100 + 50 * 89, capped.MaxHealth);
    }
}
