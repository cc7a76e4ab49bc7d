using System.IO;
using System.Linq;
using Xunit;

// Jobs J24 (the tutorial) and J4 (battle zones) typed from the start, as a player would, read off `screen`.
public class TutorialJobTests
{
    // A profile named in an earlier start: Play, typed first, starts Tutorial_1; the egg lands 3 from the player, the walk
    // left then right picks it up, and pausing then continuing loads Tutorial_2. Screens: the egg step, the pause step, then
    // polls across the load.
    const string ToTutorial2 = "press Play\nwait 7\nscreen\n" +
        "press Left\nwait 2\nrelease Left\npress Right\nwait 4\nrelease Right\nwait 3\nscreen\npress Pause\npress Continue\n";

    static string NamedProfile()
    {
        string prefs = Path.GetTempFileName();
        Play.Run("press Play\npress Go\ntype Name Bob\npress Confirm\nwait 0.5", prefs);
        return prefs;
    }

    static string Polls(int n)
    {
        return string.Concat(Enumerable.Repeat("wait 0.25\nscreen\n", n));
    }

    [Fact]
    public void TutorialGoesThroughEveryStepAndResumesWhereItWasLeft()
    {
        string prefs = NamedProfile();
        string first = Play.Run(ToTutorial2 + Polls(12) + "wait 3\nscreen", prefs);
        string[] s = first.Split("scene: ");
        Assert.Contains("TutMove: Move with < and > and catch the egg the wisp drops", s[1]);
        Assert.Contains("TutPause: A dragon! Press II to pause, then Continue", s[2]);
        Assert.Contains("TutPaused: Well done! Now let's shoot", first);
        Assert.StartsWith("Tutorial_2", s.Last());
        Assert.Contains("TutShoot: Slide to aim, hold Shoot to fire", s.Last());

        // Started again: asked, not started at once, and back in Tutorial_2; one blast takes the big target.
        s = Play.Run("press Play\nscreen\npress Confirm\nwait 4\nscreen\ndrag Shoot 0.75\npress Shoot\nwait 2.5\nrelease Shoot\nwait 3.5\nscreen\npress Spell\n" +
            Polls(16), prefs).Split("scene: ");
        Assert.Contains("Question: Play tutorial?", s[1]);
        Assert.StartsWith("Tutorial_2", s[2]);
        Assert.Contains("TutSpell: Press Charge to blast the big one", s[3]);
        Assert.Contains(s, x => x.Contains("PopDamage(Clone): 50"));
        Assert.Contains(s, x => x.Contains("TutDone: Tutorial complete!"));
        Assert.StartsWith("Menu", s.Last());
        Assert.DoesNotContain("Exception", string.Concat(s));
    }

    [Fact]
    public void ClearedZoneOpensTheNextAndTheViewFollowsThePlayerIntoIt()
    {
        // The first kill clears the starting zone; the next lies beyond the locked view's edge, and its wisp is the last.
        string output = Play.Run(ToTutorial2 + "wait 5\ndrag Shoot 0.75\npress Shoot\nwait 2\nrelease Shoot\nscreen\npress Right\nwait 4\nrelease Right\nscreen\n" +
            "drag Shoot 0.75\npress Shoot\n" + Polls(24), NamedProfile());
        string[] s = output.Split("scene: ");
        Assert.Contains("WalkOn: Walk on >>", s[3]);
        Assert.DoesNotContain("WalkOn", s[4]);
        Assert.Contains(s.Skip(5), x => x.Contains("PopDamage(Clone): 10"));
        Assert.Contains("Log: End Game", output);
    }
}
