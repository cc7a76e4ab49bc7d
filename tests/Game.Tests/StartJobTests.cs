using System.IO;
using System.Linq;
using Xunit;

// Jobs J1, J2, J3, J12, J13 typed from the start, as a player would, read off `screen`.
public class StartJobTests
{
    // A new profile named Bob, then Game without the dragon (the tutorial was never offered).
    const string NewGame = "press Play\npress Go\ntype Name Bob\npress Confirm\nwait 0.5\npress Go\n";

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
}
