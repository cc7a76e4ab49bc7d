// Jobs J14, J12, J25 in-process (music, saves and the camera aren't on `screen`): the start's scenes, driven by typed commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PresentationJobTests
{
    // The songs heard: the sound manager's looping sources that play at some volume.
    static string Music()
    {
        return string.Join(",", SoundManager.Instance.GetComponents<AudioSource>().Where(a => a.loop && a.isPlaying && a.volume > 0f).Select(a => a.clip.name));
    }

    // Waits (up to 30 s, shooting up-right) until the HUD's boss banner is shown or gone, then the crossfade's 1.5 s.
    static void ShootUntilTheBossBanner(bool shown)
    {
        for (int i = 0; i < 60 && DeathJobTests.Type("drag Shoot 0.75\npress Shoot\nwait 0.5\nscreen")[1].Contains("BossName: Orc Chief") != shown; i++) { }
        DeathJobTests.Type("wait 2");
    }

    [Fact]
    public void TheBossSongPlaysWhileTheOrcChiefLives()
    {
        DeathJobTests.Start();
        string game = Music();
        ShootUntilTheBossBanner(true);
        string boss = Music();
        ShootUntilTheBossBanner(false);
        Assert.Equal(new[] { "GameSong", "BossSong", "GameSong" }, new[] { game, boss, Music() });
    }

    [Fact]
    public void QuittingDuringTheBossFightBringsOnlyTheMenuSong()
    {
        DeathJobTests.Start();
        ShootUntilTheBossBanner(true);
        DeathJobTests.Type("release Shoot\npress Pause\npress Quit\npress Confirm\nwait 2");
        Assert.Equal("Menu MenuSong", Application.loadedLevelName + " " + Music());
    }

    [Fact]
    public void LosingFocusPausesAndSavesWithoutQuitting()
    {
        DeathJobTests.Start();
        UserData.Instance.OptionSet(DataOptions.Music, 37);
        Host.Focus(false);
        string prefs = Path.GetTempFileName();
        File.Copy(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"), prefs, true);
        Assert.True(GameDelta.g_isPaused);
        Assert.Contains("PauseTitle: Paused", DeathJobTests.Type("screen")[1]);
        Assert.Contains("Music: 0.37", Play.Run("press Options\nwait 0.5\nscreen", prefs));
    }

    [Fact]
    public void AStatsMaterialWaitsForItsOwnStatAndTheLockedViewStaysPut()
    {
        Rig.Fresh();
        Material gold = new Material();
        GameObject glow = Host.CreatePrefab("Glow");
        ChangeMatOnStat change = glow.AddComponent<ChangeMatOnStat>();
        Host.SetField(change, "_rend", glow.AddComponent<Renderer>());
        Host.SetField(change, "_mat", gold);
        change._stat = StatType.Armor;
        Renderer armor = ((GameObject)UnityEngine.Object.Instantiate(glow)).GetComponent<Renderer>();
        new StatBonus().AddItemAttribute(StatType.Armor, 1);
        change._stat = StatType.Evade;
        Renderer evade = ((GameObject)UnityEngine.Object.Instantiate(glow)).GetComponent<Renderer>();
        Assert.Same(gold, armor.sharedMaterial);
        Assert.NotSame(gold, evade.sharedMaterial);

        GameObject view = Host.CreatePrefab("View");
        view.AddComponent<PlayerView>();
        view.transform.position = new Vector3(3f, 2f, -10f);
        view = (GameObject)UnityEngine.Object.Instantiate(view);
        Host.Send(view, "OnPlayerInstanceSet");
        Host.Run(1f);
        Assert.Equal(new Vector3(3f, 2f, -10f), view.transform.position);
    }

    [Fact]
    public void TheSceneryIsLaidOnLoadTheCameraShakesBackAndTheMenuLinksOut()
    {
        Assert.Contains("Log: OpenURL https://example.com/games", Play.Run("click MoreGames"));
        DeathJobTests.Start();
        Assert.All(new[] { "RocksNear", "RocksFar" }, row => Assert.True(GameObject.Find(row).GetComponentsInChildren<Renderer>().Length > 10));
        Transform cam = Camera.main.transform;
        Vector3 start = cam.localPosition;
        Messenger<float, float, float>.Broadcast(Messages.SHAKE_SCREEN, 0.5f, 10f, 0.3f);
        DeathJobTests.Type("wait 0.2");
        Vector3 shaken = cam.localPosition;
        DeathJobTests.Type("wait 1");
        Assert.NotEqual(start, shaken);
        Assert.Equal(start, cam.localPosition);
    }
}
