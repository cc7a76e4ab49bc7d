using UnityEngine;
using Xunit;

public class GameStatsTests
{
    [Fact]
    public void EndOfRunStatsReachTheStatsScreen()
    {
        Rig.Fresh();
        Bullet bullet = Rig.BulletPrefab(10);
        Rig.Dragons(Rig.DragonPrefab(bullet));
        Rig.Camera();
        Rig.BulletFactory(bullet);
        UserData.Instance.OptionSet(DataOptions.Tutorial, 6);

        // The player as the Game scene holds it; PlayerStart gives it the dragon.
        GameObject go = new GameObject("Player");
        go.SetActive(false);
        go.layer = LayerSelector._lPlayer;
        go.AddComponent<CircleCollider2D>();
        go.AddComponent<Renderer>();
        go.AddComponent<Animator>();
        PlayerBehaviour player = go.AddComponent<PlayerBehaviour>();
        player._familiarPos = go.transform;
        PlayerController controller = go.AddComponent<PlayerController>();
        controller._spine = controller._head = controller._arm = controller._foreArm = controller._hand = new GameObject("Bone").transform;
        PlayerInvincibleEffect shields = go.AddComponent<PlayerInvincibleEffect>();
        Host.SetField(shields, "_normalShields", Host.CreatePrefab("Shields"));
        Host.SetField(shields, "_fireShields", Host.CreatePrefab("Fire shields"));
        Host.SetField(shields, "_rootRenderer", go);
        go.AddComponent<PlayerGameStats>();
        go.SetActive(true);
        player.PlayerStart(go.transform);
        controller.SetCursorPos(new Vector3(5f, 0f, 0f));
        Host.Step();

        // One shot kills an enemy, one misses; a chest is bought; then the player dies.
        Abstract_Enemy enemy = Rig.Enemy(new Vector3(2f, 0f, 0f), 5);
        player.g_gun.FireBullet();
        Host.Run(0.2f);
        player.g_gun.FireBullet();
        Host.Run(0.2f);
        Messenger.Broadcast(Messages.CHEST_BOUGHT);
        player.Damage(1000, player.ObjectCenter, PopTextType.Damage);

        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal("50%", Shown(GameStatType.BulletHit));
        Assert.Equal("1", Shown(GameStatType.Kills));
        Assert.Equal("1", Shown(GameStatType.NoDmgKillStreak));
        Assert.Equal("1", Shown(GameStatType.ChestsBought));
        Assert.Equal("1", Shown(GameStatType.Deaths));
        Assert.Equal("1", Shown(GameStatType.GamesPlayed));
        Assert.Empty(Rig.Errors);
    }

    // What a tile of the stats screen shows for the stat's total over all runs.
    static string Shown(GameStatType stat)
    {
        GameObject go = new GameObject(stat.ToString());
        go.SetActive(false);
        StatDisplay display = go.AddComponent<StatDisplay>();
        display._stat = go.AddComponent<UILabel>();
        display._statType = stat;
        display._statSort = GSTSort.Total;
        go.SetActive(true);
        return display._stat.text;
    }
}
