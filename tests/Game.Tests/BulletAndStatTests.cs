using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BulletAndStatTests
{
    [Fact]
    public void ACriticalHitDoublesTheDragonsBulletDamage()
    {
        // In Game with the dragon (10 a bullet); every shot a crit from here on.
        DeathJobTests.Start().AddStatBonus(StatType.CritChance, 100, -1);
        // Twenty rounds of waiting half a second and taking a screen are joined into one string,
        // so many hits land in the output.
        string output = string.Concat(DeathJobTests.Type("drag Shoot 0.75\npress Shoot\n" + string.Concat(Enumerable.Repeat("wait 0.5\nscreen\n", 20))));
        // The dragon's 10 doubled gives 20. The newline after 10 stops a longer number such as 100
        // from matching the plain hit that must be absent.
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

        // The assertions expect 25 with 2 to give a total of 50, which reaches the instance
        // listener with id 7, and a ValuePercent of 1.5, that is 1 + 50/100.
        stats.AddItemAttribute(StatType.FireRate, 25, 2, 7);
        Assert.Equal(50, total);
        Assert.Equal(7, id);
        Assert.Equal(50, anyTotal);
        Assert.Equal(1.5f, stats.GetStat(StatType.FireRate).ValuePercent);

        // Adding -25 with the same 2 and 7 brings the total back to 0. The listeners come off only
        // after this call, so both see the 0.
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

    [Fact]
    public void ABouncedShotKeepsItsShooterAndAChildBulletIsLetGoOnceItDisposes()
    {
        PlayerBehaviour player = DeathJobTests.Start();
        StatBonus stats = new StatBonus();
        stats.AddItemAttribute(StatType.BulletBounce, 1);
        Bullet main = BulletFactory.Instance.GetMainBullet(stats);
        Bullet[] before = UnityEngine.Object.FindObjectsOfType<Bullet>();
        // Shot at the player as an enemy's, it bounces off as the enemy's.
        main.Spawn(player.ObjectCenter, -Vector2.up, BulletShooter.Enemy);
        // Except(before).Single() picks out the one bullet this shot made.
        Assert.Equal(BulletShooter.Enemy, UnityEngine.Object.FindObjectsOfType<Bullet>().Except(before).Single().BulletShooter);

        // Two bullets that each carry a child; the first one's child disposes and is reused by the second.
        Bullet child = Scenes.BulletPrefab("Child", 1, 0.1f), parent = Scenes.BulletPrefab("Parent", 1, 0.1f);
        // The child prefab goes into the parent prefab's BulletSpawnBullet before cloning, so
        // clones a and b both carry it.
        parent.gameObject.Add<BulletSpawnBullet>("_bulletParent", parent, "_bulletSpawn", child);
        Bullet a = ((GameObject)UnityEngine.Object.Instantiate(parent.gameObject)).GetComponent<Bullet>();
        Bullet b = ((GameObject)UnityEngine.Object.Instantiate(parent.gameObject)).GetComponent<Bullet>();
        a.Spawn(new Vector3(0f, 50f, 0f), Vector2.up, BulletShooter.Player, false);
        Bullet kid = UnityEngine.Object.FindObjectsOfType<Bullet>().Single(x => x.name.StartsWith("Child"));
        kid.Dispose();
        b.Spawn(new Vector3(0f, 50f, 0f), Vector2.up, BulletShooter.Player, false);
        a.Dispose();
        // Disposing a must leave alone the child that b reused, so the child stays active.
        Assert.True(kid.gameObject.activeSelf);
    }
}
