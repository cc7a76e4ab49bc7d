/*
 * Tests profiles and levels by playing the game in its own process and splitting its output into
 * screens at "scene: ". One fact instead checks levelling in process through UserData. The restart
 * fact passes one prefs file to two Play.Run calls, so the second run loads what the first saved.
 */
using System.IO;
using System.Linq;
using Xunit;

// Jobs J11, J15, J16 typed from the start, as a player would, read off `screen`.
public class ProfileJobTests
{
    const string Shoot = "drag Shoot 0.75\npress Shoot\n";
    const string ToMenu = "press Pause\npress Quit\npress Confirm\nwait 2\n";

    static string[] Screens(string output)
    {
        // Index 0 holds the text before the first screen, so s[1] is the first screen.
        return output.Split("scene: ");
    }

    // The last screen's profile corner and slots.
    static string[] ProfileLines(string output)
    {
        // Only the profile corner and slot lines of the final screen, so screens can be compared
        // without the rest.
        return Screens(output).Last().Split('\n').Where(l => l.StartsWith("Profile") || l.StartsWith("Slot")).ToArray();
    }

    [Fact]
    public void SlotsRefuseABlankNameAndSwitchProfiles()
    {
        // Slot1 is opened with an empty name and NameOk is pressed; on the first screen the prompt
        // must still ask, Slot1 must stay "New Game", and no question box may show.
        string[] s = Screens(Play.Run("wait 0.1\npress Slot0\ntype Name Bob\npress Confirm\npress Slot1\ntype Name\npress NameOk\nwait 0.1\nscreen\n" +
            "type Name Ann\npress Confirm\npress Slot0\nwait 0.1\nscreen"));
        Assert.Contains("Slot1: New Game", s[1]);
        Assert.Contains("NamePrompt: Your name?", s[1]);
        Assert.DoesNotContain("Question", s[1]);
        Assert.Contains("ProfileName: Bob", s[2]);
        Assert.Contains("Slot1: Ann", s[2]);
    }

    [Fact]
    public void KillsLevelUpAndThePopupShowsTheSkillPoints()
    {
        // Thirty half-second screens give 15 s of shooting.
        string output = Play.Run(Play.ToGame + Shoot + string.Concat(Enumerable.Repeat("wait 0.5\nscreen\n", 30)));
        Assert.Contains("LevelUpPoints: 5", output);
        Assert.Contains("LevelLabel: 1", output);
        Assert.Matches("XPLabel: [0-9]+/20", output);
    }

    [Fact]
    public void ExpForTwoLevelsAtOnceGivesBothLevelsPoints()
    {
        DeathJobTests.Start();
        int points = UserData.Instance.GetOptionValue(DataOptions.SkillPoints);
        // 35 exp at once must reach level 2 and add 6 skill points, and the popup must show all 6.
        UserData.Instance.OptionAdd(DataOptions.Exp, 35);
        Assert.Equal(2, UserData.Instance.GetOptionValue(DataOptions.Level));
        Assert.Equal(points + 6, UserData.Instance.GetOptionValue(DataOptions.SkillPoints));
        Assert.Contains("LevelUpPoints: 6", DeathJobTests.Type("wait 0.5\nscreen")[1]);
    }

    [Fact]
    public void ProfilesAreFoundAgainAfterARestart()
    {
        string prefs = Path.GetTempFileName();
        // Fifteen seconds of play as Bob, back to the menu, then Ann made in Slot1 and Bob
        // selected again before the screen.
        string before = Play.Run(Play.ToGame + Shoot + "wait 15\n" + ToMenu + "press Slot1\ntype Name Ann\npress Confirm\npress Slot0\nwait 0.1\nscreen", prefs);
        string after = Play.Run("wait 0.1\nscreen", prefs);
        Assert.Contains("ProfileName: Bob", after);
        Assert.Matches("ProfileLevel: [1-9]", after);
        Assert.Contains("Slot1: Ann", after);
        // The profile lines of the last screens must match exactly across the restart.
        Assert.Equal(ProfileLines(before), ProfileLines(after));
    }
}
