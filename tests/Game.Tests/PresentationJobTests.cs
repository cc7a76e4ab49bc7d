// Jobs J14, J12, J25 in-process (music, saves, the camera and the presentation parts aren't on `screen`): the start's scenes, driven by typed commands, or parts built alone.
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

    [Fact]
    public void DyingWhilePausedLeavesOnlyTheDeathMenu()
    {
        DeathJobTests.Start();
        DeathJobTests.Type("press Pause");
        // As a kill zone does: the death comes at once, though the game is paused.
        PlayerBehaviour.Instance.Kill(true);
        string s = DeathJobTests.Type("wait 6\nscreen")[1];
        Assert.Contains("DeathTitle: Game over", s);
        Assert.DoesNotContain("PauseTitle", s);
    }

    // An inactive object with components whose fields are set; it wakes when activated.
    static T Part<T>(string name, params object[] fields) where T : Component
    {
        GameObject go = Scenes.Obj(name);
        go.SetActive(false);
        return go.Add<T>(fields);
    }

    [Fact]
    public void RepeatedMessagesEffectsTweensAndLongSceneryKeepTheirTiming()
    {
        Rig.Fresh();
        // A message posted after a death shows; a pop text popped again while fading holds its alpha.
        UIPanel panel = Scenes.Obj("Panel").Add<UIPanel>();
        GameMessage msg = Part<GameMessage>("Msg", "_panel", panel, "_label", Scenes.Label(null, "MsgText", ""));
        TextPopNewBS pop = Part<TextPopNewBS>("Pop", "_label", Scenes.Label(null, "PopText", ""), "_anim", Scenes.Anim(Scenes.Obj("PopAnim"), "Pop", 0.2f));
        // A looping effect stopped, then played again before its stop timer ends.
        VFX vfx = Part<VFX>("Fx");
        vfx.gameObject.Add<ParticleSystem>("loop", true, "startLifetime", 1f);
        // Five pieces of scenery, 10 long, the camera then past the centre; a local tween under a parent at x 5, moved before it wakes.
        Transform[] pieces = Enumerable.Range(0, 5).Select(i => Scenes.Obj("Piece" + i).transform).ToArray();
        EnvironmentManager env = Part<EnvironmentManager>("Env", "_length", 10f, "_environments", pieces);
        TweenMoveToTarget tween = Part<TweenMoveToTarget>("Tween", "_moveTime", 1f, "_localSpace", true);
        tween.transform.parent = Scenes.Obj("TweenParent", null, 5f).transform;
        tween.transform.localPosition = Vector3.zero;
        tween.MoveToTarget(Vector3.right * 2f);
        foreach (Component c in new Component[] { msg, pop, vfx, env, tween }) c.gameObject.SetActive(true);
        msg.ShowMessage("first");
        pop.PopMessage("first");
        vfx.Play();
        vfx.StopEmission();
        Host.Run(0.5f);
        float eased = tween.transform.localPosition.x;
        tween.ResetPosition();
        Vector3 reset = tween.transform.localPosition;
        Messenger.Broadcast(Messages.PLAYER_DEATH);
        msg.ShowMessage("second");
        vfx.Play();
        Host.SetField(env, "_target", Scenes.Obj("Cam", null, 6f).transform);
        env.enabled = true;
        Host.Run(0.7f);
        pop.PopMessage("second");
        Host.Run(0.5f);
        Assert.True(panel.alpha > 0.5f, "message " + panel.alpha);
        Assert.Equal(1f, pop._label.alpha);
        Assert.True(vfx.gameObject.activeSelf, "effect");
        Assert.True(eased > 0.2f && eased < 1.8f, "eased " + eased);
        Assert.Equal(Vector3.zero, reset);
        Assert.Equal(new[] { -10f, 0f, 10f, 20f, 30f }, pieces.Select(p => p.position.x).OrderBy(x => x));
    }
}
