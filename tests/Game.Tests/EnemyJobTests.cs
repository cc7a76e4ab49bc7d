using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Jobs J5 and J23 typed from the start, as a player would, read off `screen`.
public class EnemyJobTests
{
    [Fact]
    public void TheZombieLandsAndHopsIntoTheIdlePlayer()
    {
        string output = Play.Run(Play.ToGame + "wait 15\nscreen");
        Assert.Matches("HealthLabel: 1?[0-8]/20", output);
    }

    [Fact]
    public void TheOrcChiefShowsItsNameAndHealthUntilItDiesAndItsOrcShocksThePlayer()
    {
        string[] s = Play.Run(Play.ToGame + "drag Shoot 0.75\npress Shoot\nwait 12\n" + string.Concat(Enumerable.Repeat("wait 0.5\nscreen\n", 52))).Split("scene: ");
        Assert.Contains(s, x => x.Contains("BossName: Orc Chief") && x.Contains("WaveCount: 3"));
        Assert.Contains(s, x => Regex.IsMatch(x, "BossHealthBar: 0\\.\\d"));
        // Its orc's bolts shock the player, whose status bar runs down.
        Assert.Contains(s, x => Regex.IsMatch(x, @"StatusElectric: 0\.\d"));
        Assert.Contains("CountdownLabel: ", s[52]);
        Assert.DoesNotContain("BossName", s[52]);
    }
}
