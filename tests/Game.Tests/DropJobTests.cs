/*
 * Checks item drops by playing the game in its own process through Play.Run and reading the
 * printed screens, plus one in-process replay through DeathJobTests. The hunt script is built once
 * from static strings and run once through a Lazy, so all three facts read slices of the same
 * output. The first fact reads the cash and banner lines, the second reads the Venom lines and
 * then checks the enemies' states in process, and the third reads the final paused screen.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Jobs J6, J8, J22 typed from the start: one 40-second hunt (running from side to side over the
// drops, shooting ahead, a screen every half second), then the pause menu with the Venom tile
// pressed.
public class DropJobTests
{
    /// <summary>
    /// One sweep leg: six half-second waits, each followed by a screen dump, so 3 seconds and six
    /// screens.
    /// </summary>
    static readonly string Steps = string.Concat(Enumerable.Repeat("wait 0.5\nscreen\n", 6));
    /// <summary>
    /// Aims at 0.75, walks left for 1.5 s, then makes seven round trips that re-aim at 0.65 going
    /// right and 0.35 going left. The waits add up to 1.5 + 7 × 6 = 43.5 s, with 7 × 12 = 84
    /// screens.
    /// </summary>
    static readonly string HuntCommands = "drag Shoot 0.75\npress Shoot\npress Left\nwait 1.5\nrelease Left\n" +
        string.Concat(Enumerable.Repeat("press Right\ndrag Shoot 0.65\npress Shoot\n" + Steps + "release Right\npress Left\ndrag Shoot 0.35\npress Shoot\n" + Steps + "release Left\n", 7));
    /// <summary>
    /// Lazy, so the costly run happens once and every fact shares its output; the pause and tile
    /// press end it with the screen the third fact reads.
    /// </summary>
    static readonly Lazy<string> Hunt = new Lazy<string>(() => Play.Run(Play.ToGame + HuntCommands + "press Pause\npress ItemTile(Clone)\nscreen"));

    [Fact]
    public void CoinsRaiseTheCashAndBannersShowNewItemsAndTheMagnetRunningDown()
    {
        // Cash readings in screen order: the first must be 0 and the last above 0, so coins were
        // picked up during the hunt.
        int[] cash = Regex.Matches(Hunt.Value, @"CashLabel: (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
        Assert.Equal(0, cash.First());
        Assert.True(cash.Last() > 0);
        Assert.Contains("PopCash(Clone): ", Hunt.Value);
        Assert.Contains("ItemNew: New!", Hunt.Value);
        Assert.DoesNotContain("Exception", Hunt.Value);
        float[] timed = Regex.Matches(Hunt.Value, @"TimedBannerTime: ([\d.]+)").Select(m => float.Parse(m.Groups[1].Value)).ToArray();
        Assert.Contains("ItemBannerName: Magnet", Hunt.Value);
        // The length test comes first, and && short-circuits, so the index reads never run on a
        // short array; the three readings must fall strictly, showing the magnet banner counting
        // down.
        Assert.True(timed.Length > 3 && timed[0] > timed[1] && timed[1] > timed[2], string.Join(" ", timed));
    }

    [Fact]
    public void ItemsPoisonFreezeAndShockTheEnemiesOnScreen()
    {
        Assert.Contains("ItemBannerName: Venom", Hunt.Value);
        Assert.Contains("PopPoison(Clone): ", Hunt.Value);

        // In-process, for the enemies' state: the hunt again, the enemies looked at after each screen.
        DeathJobTests.Start();
        bool frozen = false, shocked = false;
        // Splitting at "screen\n" stops the replay wherever the process run dumped a screen; |=
        // keeps a flag once any step saw it.
        foreach (string step in HuntCommands.Split("screen\n"))
        {
            DeathJobTests.Type(step);
            // Queried again at every step because enemies spawn and die throughout the hunt.
            Abstract_Enemy[] enemies = UnityEngine.Object.FindObjectsOfType<Abstract_Enemy>();
            frozen |= enemies.Any(e => e.IsFrozen);
            shocked |= enemies.Any(e => e.Status.CheckStatusActive(StatusEffect.Electric));
        }
        Assert.True(frozen, "frozen");
        Assert.True(shocked, "shocked");
    }

    [Fact]
    public void PausedTheItemBarShowsTheTileAndThePressedItemsDescription()
    {
        string paused = Hunt.Value.Split("scene: ").Last();
        Assert.Contains("ItemTile(Clone): Item", paused);
        Assert.Contains("ItemTitle: Venom", paused);
        Assert.Contains("ItemDescription: A poison mist fills the screen for 3 seconds.\nEach stack: +5 damage.", paused);
    }
}
