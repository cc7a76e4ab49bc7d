using System;
using UnityEngine;
using Xunit;

public class BulletAndStatTests
{
    [Fact]
    public void PlayerGunBulletDamagesEnemyByItsDamageAndMoreOnCrit()
    {
        Rig.Fresh();
        Rig.Camera();
        Bullet bullet = Rig.BulletPrefab(10);
        Rig.BulletFactory(bullet);

        // The player's gun as PlayerBehaviour.PlayerStart sets it up: its bullets carry the totals.
        GameObject go = new GameObject("Gun");
        go.SetActive(false);
        Gun_Standard gun = go.AddComponent<Gun_Standard>();
        Host.SetField(gun, "_defaultBullet", bullet);
        Host.SetField(gun, "_shooter", BulletShooter.Player);
        go.SetActive(true);
        StatBonus totals = new StatBonus();
        gun.ApplyAttributes(totals);
        gun.SaveBulletStats = true;

        Abstract_Enemy enemy = Rig.Enemy(new Vector3(1.5f, 0f, 0f), 100);

        gun.FireBullet();
        Host.Run(0.2f);
        Assert.Equal(90f, enemy.g_currentHealth);

        totals.AddItemAttribute(StatType.CritChance, 100);
        gun.FireBullet();
        Host.Run(0.2f);
        Assert.Equal(70f, enemy.g_currentHealth);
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
