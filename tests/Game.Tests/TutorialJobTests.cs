using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs J24 (the tutorial) and J4 (battle zones) typed from the start, as a player would, read off `screen`.
public class TutorialJobTests
{
    // A profile named in an earlier start (its dragon menu closed): Play, typed first, starts Tutorial_1; the egg lands 3
    // from the player, the walk left then right picks it up, and pausing then continuing loads Tutorial_2. Screens: the egg
    // step, the pause step, paused, then polls across the load.
    const string Named = "press Play\npress Go\ntype Name Bob\npress Confirm\nwait 0.5\npress DragonClose\nwait 0.5\n";
    const string ToTutorial2 = "press Play\nwait 7\nscreen\n" +
        "press Left\nwait 2\nrelease Left\npress Right\nwait 4\nrelease Right\nwait 3\nscreen\npress Pause\nscreen\npress Continue\n";

    static string NamedProfile()
    {
        string prefs = Path.GetTempFileName();
        Play.Run(Named, prefs);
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
        Assert.Contains("TutContinue: Now press Continue", s[3]);
        Assert.Contains("LoadTip: Next: aim and shoot", first);
        Assert.DoesNotContain("LoadTip", s.Last());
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
        // In-process, for the ground tiles: the first kill clears the starting zone; the next lies beyond the locked view's
        // edge and half a tile on, so a tile moves ahead as the view follows; its wisp is the last.
        DeathJobTests.Start(Named + ToTutorial2 + "wait 5");
        List<string> log = new List<string>();
        Application.RegisterLogCallback((text, stack, type) => log.Add(text));
        string[] s = DeathJobTests.Type("drag Shoot 0.75\npress Shoot\nwait 2\nrelease Shoot\nscreen\npress Right\nwait 6\nrelease Right\nscreen\n" +
            "drag Shoot 0.75\npress Shoot\n" + Polls(40));
        Assert.Contains("WalkOn: Walk on >>", s[1]);
        Assert.DoesNotContain("WalkOn", s[2]);
        Assert.Contains(60f, GameObject.Find("Environment").GetComponentsInChildren<BoxCollider2D>().Select(g => g.transform.position.x));
        Assert.Contains(s.Skip(3), x => x.Contains("PopDamage(Clone): 10"));
        Assert.Contains("End Game", log);
    }
}
