using System;
using System.Linq;
using Xunit;

public class BulletAndStatTests
{
    [Fact]
    public void ACriticalHitDoublesTheDragonsBulletDamage()
    {
        // In Game with the dragon (10 a bullet); every shot a crit from here on.
        DeathJobTests.Start().AddStatBonus(StatType.CritChance, 100, -1);
        string output = string.Concat(DeathJobTests.Type("drag Shoot 0.75\npress Shoot\n" + string.Concat(Enumerable.Repeat("wait 0.5\nscreen\n", 20))));
        Assert.Contains("PopCritical(Clone): 20", output);
        Assert.DoesNotContain("PopDamage(Clone): 10\n", output);
        Assert.Empty(Rig.Errors);
    }

    [Fact]
    public void StatAddedReachesListenersWithTotalAndIdAndIsTakenOffAgain()
    {
        StatBonus stats = new StatBonus();
        int total = -1, id = 0, anyTotal = -1;
        Action<int, int> mine = (t, i) => { total = t; id = i; };
        Action<int, int> any = (t, i) => anyTotal = t;
        stats.AddStatListener(StatType.FireRate, mine);
        StatBonus.AddStatChangeListener(StatType.FireRate, any);

        stats.AddItemAttribute(StatType.FireRate, 25, 2, 7);
        Assert.Equal(50, total);
        Assert.Equal(7, id);
        Assert.Equal(50, anyTotal);
        Assert.Equal(1.5f, stats.GetStat(StatType.FireRate).ValuePercent);

        stats.AddItemAttribute(StatType.FireRate, -25, 2, 7);
        StatBonus.RemoveStatChangeListener(StatType.FireRate, any);
        stats.RemoveStatListener(StatType.FireRate, mine);
        Assert.Equal(0, total);
        Assert.Equal(0, anyTotal);
        Assert.Equal(0, stats.GetStat(StatType.FireRate).Value);

        stats.AddItemAttribute(StatType.FireRate, 5);
        Assert.Equal(0, total);
        Assert.Equal(0, anyTotal);
    }
}
