// Jobs J9, J10, J18: the player is hurt and dies, the death menu, the rewarded video ad.
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class DeathJobTests
{
    // In-process: the start's scenes, Bob in Game with the dragon (GameAds' run-once wiring cleared), or where the commands lead.
    internal static PlayerBehaviour Start(string commands = Play.ToGame)
    {
        // Static fields outlive a test in this one process, so the listed flags go back to false
        // and both object pools are emptied before the menu scene loads.
        Rig.Fresh();
        foreach (string f in new[] { "GameAds._hasInstance", "GameAds._isPlayingAd", "GameSpawner._gameSpawned", "GameSpawner._gamePrefabMgrSpawned",
            "GameObjectFactory._factoryInitialized", "GameObjectFactory._isInitializing" })
            Static(f).SetValue(null, false);
        foreach (string f in new[] { "GameObjectFactory._activeGameObjects", "GameObjectFactory._inactiveGameObjects" })
            ((System.Collections.IDictionary)Static(f).GetValue(null)).Clear();
        Scenes.Register();
        Host.LoadScene("Menu");
        Type(commands);
        return PlayerBehaviour.Instance;
    }

    static FieldInfo Static(string name)
    {
        string[] n = name.Split('.');
        // Finds the type by name in the assembly holding GameAds and takes its non-public static
        // field. A misspelt type or field gives null, and the caller's SetValue or GetValue call
        // then throws.
        return typeof(GameAds).Assembly.GetType(n[0]).GetField(n[1], BindingFlags.Static | BindingFlags.NonPublic);
    }

    // The commands' screens, one a string.
    internal static string[] Type(string commands)
    {
        StringWriter output = new StringWriter();
        // Each line is one command, and all of them write to one writer. Splitting on "scene: "
        // leaves whatever came before the first screen at index 0, which is why callers read
        // screens from index 1.
        foreach (string line in commands.Split('\n')) Commands.Run(line, output);
        return output.ToString().Split("scene: ");
    }

    [Fact]
    public void HitsAreDodgedShieldedOrLowerHealthAndCheatDeathRevivesOnce()
    {
        // A first run's skill points buy shield time (+1 s), a second shield layer, 1 armour and an extra life.
        PlayerBehaviour p = Start(StoreJobTests.LevelUp + "press Skills\nwait 1\npress SkillShieldTime\npress StoreBuy\npress SkillShieldLayers\npress StoreBuy\n" +
            "press SkillArmor\npress StoreBuy\npress SkillExtraLife\npress StoreBuy\npress SkillsClose\nwait 0.5\npress Play\nwait 0.5\npress Go\nwait 3");
        // With 1 armour, a 5-point hit costs 4, so health goes from 20 to 16 as the first
        // assertion expects. The second hit, while the player flickers, leaves health there.
        p.Damage(5, PopTextType.Damage);
        p.Damage(5, PopTextType.Damage); // while it flickers
        string[] hit = Type("screen\nwait 1.05");
        p.Damage(5, PopTextType.Damage); // on the shield
        string[] shield = Type("screen\nwait 1.1");
        // Evade 999 makes the next hit a dodge. The bonus comes off again so the lethal hit below
        // lands.
        p.AddStatBonus(StatType.Evade, 999, -1);
        p.Damage(5, PopTextType.Damage);
        string[] dodged = Type("screen\nwait 1.1");
        p.AddStatBonus(StatType.Evade, -999, -1);
        // For this lethal hit, the bought extra life is expected to pop 1UP within 5.1 s and leave
        // 2 of 20 health, with no death menu after 6 s more.
        p.Damage(100, PopTextType.Damage);
        string[] revive = Type("wait 5.1\nscreen\nwait 6\nscreen");
        Assert.Contains("HealthLabel: 16/20", hit[1]);
        Assert.Contains("ShieldTime: 1\n", hit[1]);
        Assert.Contains("ShieldTwo: II", hit[1]);
        Assert.Contains("HealthLabel: 16/20", shield[1]);
        Assert.Contains("ShieldTime: 0.4", shield[1]);
        Assert.Contains("ShieldOne: I", shield[1]);
        Assert.DoesNotContain("ShieldTime", dodged[1]);
        Assert.Contains("PopEvade(Clone): Lucky!", dodged[1]);
        Assert.Contains("HealthLabel: 16/20", dodged[1]);
        Assert.Contains("PopRevive(Clone): 1UP", revive[1]);
        Assert.Contains("HealthLabel: 2/20", revive[2]);
        Assert.DoesNotContain("DeathTitle", revive[2]);
    }

    [Fact]
    public void ShieldAdrenalineComesOffWithTheShieldAndAPauseLeavesAnUnspawnedBubbleAlone()
    {
        PlayerBehaviour p = Start();
        Stat fireRate = p.g_totalAttributes.GetStat(StatType.FireRate);
        int rate = fireRate.Value;
        p.AddStatBonus(StatType.ShieldAdrenaline, 50, -1);
        p.Damage(5, PopTextType.Damage); // the shield comes up
        p.AddStatBonus(StatType.ShieldAdrenaline, 10, -1);
        // Adding 50 and then 10 more while the shield is up raises fire rate by 60. Turning the
        // shields on and off must take the whole 60 back off.
        Assert.Equal(rate + 60, fireRate.Value);
        p.ActivateShields(true);
        p.ActivateShields(false);
        Assert.Equal(rate, fireRate.Value);

        // This bubble prefab is cloned but never spawned. Pausing and resuming with it in the
        // scene must log no error.
        GameObject bubble = Host.CreatePrefab("Bubble");
        bubble.AddComponent<Renderer>();
        Host.SetField(bubble.AddComponent<BubbleShield>(), "_obj", bubble.AddComponent<Hitable_Obj>());
        Object.Instantiate(bubble);
        GameDelta.ForcePause(true);
        GameDelta.ForcePause(false);
        Type("wait 0.1");
        Assert.Empty(Rig.Errors);
    }

    [Fact]
    public void EnemiesKillThePlayerAndTheDragonKeepsTheRunsWaves()
    {
        string prefs = Path.GetTempFileName();
        // The player is left to the enemies, with a DeathQuit press in each 5 s round. The last
        // screen, 2 s on, is expected to be the menu.
        string[] s = Play.Run(Play.ToGame + string.Concat(Enumerable.Repeat("wait 5\nscreen\npress DeathQuit\n", 20)) + "wait 2\nscreen", prefs).Split("scene: ");
        string death = s.First(x => x.Contains("DeathTitle: Game over"));
        Assert.Matches("HealthLabel: 1[0-9]/20", s[1] + s[2]);
        Assert.Contains("HealthLabel: 0/20", death);
        Assert.Contains("DeathRestart: Restart", death);
        Assert.StartsWith("Menu", s.Last());
        // The wave count on the death screen must come back as BestWave0 in a new process that
        // reads the same prefs file.
        string waves = Regex.Match(death, @"WaveCount: (\d+)").Groups[1].Value;
        Assert.Contains("BestWave0: " + waves + "\n", Play.Run("press Play\nwait 0.5\nscreen", prefs));
    }

    // A run that reached wave 5 ends; the offer is pressed, then the next run starts.
    static string[] DieAtWave5PressTheOfferAndPlayAgain()
    {
        Start();
        // Sets the wave straight to 5, then kills the player with one hit.
        EnemyManager.WaveNum = 5;
        PlayerBehaviour.Instance.Damage(100, PopTextType.Damage);
        // The screens are [1] the death menu, [2] after the offer is pressed, and [3] 4 s into the
        // next run.
        return Type("wait 6\nscreen\npress AdWatch\nwait 0.5\nscreen\npress DeathRestart\npress Go\nwait 4\nscreen");
    }

    [Fact]
    public void AWatchedVideoDropsTheRewardInTheNextRun()
    {
        string[] s = DieAtWave5PressTheOfferAndPlayAgain();
        Assert.Contains("AdWatch: Watch", s[1]);
        Assert.Contains("AdText: Reward", s[2]);
        Assert.Contains("ItemBannerName: ", s[3]);
    }

    [Fact]
    public void ASkippedVideoEarnsNothing()
    {
        Advertisement.StandInResult = ShowResult.Skipped;
        try
        {
            string[] s = DieAtWave5PressTheOfferAndPlayAgain();
            Assert.Contains("AdWatch: Watch", s[2]);
            Assert.DoesNotContain("ItemBannerName", s[3]);
        }
        finally
        {
            Advertisement.StandInResult = ShowResult.Finished;
        }
    }

    [Fact]
    public void AnOfferPressedWithNoAdReadySaysItCantConnect()
    {
        Start();
        EnemyManager.WaveNum = 5;
        PlayerBehaviour.Instance.Damage(100, PopTextType.Damage);
        Type("wait 6");
        // Turned off only after the death menu is up, so only the offer's press sees no ad ready.
        // The finally block restores it.
        Advertisement.StandInReady = false;
        try
        {
            Assert.Contains("AdText: Can't connect", Type("press AdWatch\nscreen")[1]);
        }
        finally
        {
            Advertisement.StandInReady = true;
        }
    }
}
