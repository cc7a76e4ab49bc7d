using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs J1, J2, J3, J12, J13 typed from the start, as a player would, read off `screen`; wave counts called directly in Game.
public class StartJobTests
{
    // A new profile named Bob, then Game without the dragon (the tutorial was never offered).
    internal const string NewGame = "press Play\npress Go\ntype Name Bob\npress Confirm\nwait 0.5\npress Go\n";

    static string[] Screens(string output)
    {
        return output.Split("scene: ");
    }

    [Fact]
    public void PlayAsksForANameThenFadesIntoGame()
    {
        string[] s = Screens(Play.Run("press Play\npress Go\nscreen\ntype Name Bob\npress Confirm\nwait 0.5\npress Go\nwait 0.1\nscreen\nwait 3\nscreen"));
        Assert.Contains("NamePrompt: Your name?", s[1]);
        Assert.Contains("Loading: Loading...", s[2]);
        Assert.StartsWith("Game", s[3]);
        Assert.Contains("HealthLabel: 20/20", s[3]);
        Assert.DoesNotContain("Loading", s[3]);
    }

    [Fact]
    public void HeldShootHitsAGhostAndItsDamagePops()
    {
        // Numbers show for about a second; the ghosts drift through the aim at random. The power shot's cooldown bar drains until it is ready.
        string output = Play.Run(Play.ToGame + "press Spell\nrelease Spell\nwait 1\nscreen\ndrag Shoot 0.75\npress Shoot\n" + string.Concat(Enumerable.Repeat("wait 0.5\nscreen\n", 20)));
        Assert.Contains("PopDamage(Clone): 10", output);
        Assert.Matches(@"SpellCooldown: 0\.[5-9]", output.Split("scene: ")[1]);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void WavesRiseAndTheCountdownFollowsTheFinalWave()
    {
        string[] s = Screens(Play.Run(Play.ToGame + "drag Shoot 0.75\npress Shoot\nwait 35\nscreen\nwait 30\nscreen"));
        Assert.Contains("WaveCount: 3", s[1]);
        Assert.Contains("CountdownLabel: ", s[1]);
        Assert.Matches("WaveCount: [4-9]", s[2]);
    }

    [Fact]
    public void PauseHoldsThroughACancelledQuitAndContinueResumes()
    {
        string[] s = Screens(Play.Run(NewGame + "wait 3\npress Pause\nscreen\npress Quit\npress Cancel\nwait 2\nscreen\npress Continue\nscreen"));
        Assert.Contains("PauseTitle: Paused", s[1]);
        Assert.Contains("PauseTitle: Paused", s[2]);
        Assert.StartsWith("Game", s[2]);
        Assert.DoesNotContain("Paused", s[3]);
    }

    [Fact]
    public void VolumesAreKeptAfterARestart()
    {
        string prefs = Path.GetTempFileName();
        Play.Run("press Play\npress Go\ntype Name Bob\npress Confirm\nwait 0.5\npress Options\nwait 0.5\ndrag Music 0.3\ndrag Sound 0\npress OptionsOk", prefs);
        string output = Play.Run("press Options\nwait 0.5\nscreen", prefs);
        Assert.Contains("Music: 0.3", output);
        Assert.Contains("Sound: 0\n", output);
    }

    [Fact]
    public void TheContinueWaitsForTheFinalWaveAndEnemyCountsFollowTheEnemiesMade()
    {
        DeathJobTests.Start(NewGame + "wait 3");
        Messenger.Broadcast(Messages.END_BOSS_CONTINUE);
        Assert.Contains(Object.FindObjectsOfType<EnemyWaveManager>(), w => w.name.StartsWith("WavesA"));

        int added = 0, afterEgg;
        Callback<int> count = n => added += n;
        Messenger<int>.AddListener(Messages.ENEMIES_ADDED, count);
        // A bullet that makes a zombie where it hits, fired into the sky: no zombie, so none counted.
        Bullet egg = Scenes.BulletPrefab("Egg", 1, 0.1f);
        egg.gameObject.Add<BulletSpawnEnemy>("_bullet", egg, "_enemy", EnemyType.Zombie, "_bEvent", BulletEvent.OnHit);
        Bullet b = ((GameObject)Object.Instantiate(egg.gameObject)).GetComponent<Bullet>();
        b.Spawn(new Vector3(0f, 50f, 0f), Vector2.up, BulletShooter.Enemy);
        b.Dispose();
        afterEgg = added;
        // An enemy that makes two zombies and an orc a while after it dies.
        GameObject p = Scenes.Prefab("Splitter", Scenes.Hitable);
        p.Add<Rigidbody2D>("gravityScale", 0f);
        p.Add<Renderer>();
        p.Add<Abstract_Enemy>("_maxHealth", 20);
        p.Add<CreateEnemyOnEvent>("_enemyList", new[] { Scenes.Spawn(EnemyType.Zombie, 2, 0f, 0f), Scenes.Spawn(EnemyType.Orc, 1, 0f, 0f) }, "_spawnDelay", 60f);
        Abstract_Enemy e = ((GameObject)Object.Instantiate(p)).GetComponent<Abstract_Enemy>();
        e.Reset();
        e.Damage(100, PopTextType.Damage);
        Messenger<int>.RemoveListener(Messages.ENEMIES_ADDED, count);
        Assert.Equal(0, afterEgg);
        Assert.Equal(3, added);
    }
}
