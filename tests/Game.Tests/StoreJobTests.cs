using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

// Jobs J19, J20, J21 typed from the start, as a player would, read off `screen`: the skill store, the dragons, the stats screen.
public class StoreJobTests
{
    // The dragon run until a level up or two (skill points), then back to the menu.
    internal const string LevelUp = Play.ToGame + "drag Shoot 0.75\npress Shoot\nwait 25\npress Pause\npress Quit\npress Confirm\nwait 3\n";

    // Split where a line starts with the scene's name (a label may hold "scene: " too, e.g. "Workscene: Workscene").
    static string[] Screens(string output)
    {
        return Regex.Split(output, "^scene: ", RegexOptions.Multiline);
    }

    static int Points(string screen)
    {
        return int.Parse(Regex.Match(screen, @"SkillPoints: (\d+)").Groups[1].Value);
    }

    // What an earlier run left in the save: a value under the start's save key (example/Scenes.Menu.cs).
    internal static void Saved(string prefs, string key, int value)
    {
        Host.Reset();
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        ObscuredPrefs.SetNewCryptoKey("example-key");
        ObscuredPrefs.SetInt(key, value);
        ObscuredPrefs.Save();
    }

    [Fact]
    public void SkillLevelsAreBoughtSoldAndResetAndReachTheNextRun()
    {
        string[] s = Screens(Play.Run(LevelUp + "press Skills\nwait 1\nscreen\npress StoreBuy\nscreen\npress StoreSell\nscreen\npress StoreBuy\npress StoreBuy\n" +
            "press StoreReset\npress Confirm\nscreen\npress SkillCrit\npress StoreBuy\nscreen\npress SkillXP\nscreen\n" +
            "press SkillHealth\npress StoreBuy\npress SkillHaggle\nscreen\npress SkillMagicChest\npress StoreBuy\npress SkillHaggle\nscreen\n" +
            "press SkillsClose\nwait 0.5\npress Play\nwait 0.5\npress Go\nwait 3\nscreen"));
        int points = Points(s[1]);
        Assert.InRange(points, 5, 14);
        Assert.Contains("SkillLevel: 0/3", s[1]);
        Assert.Contains("SkillLevel: 1/3", s[2]);
        Assert.Equal(points - 1, Points(s[2]));
        Assert.Contains("SkillLevel: 0/3", s[3]);
        Assert.Equal(points, Points(s[3]));
        Assert.Contains("SkillLevel: 0/3", s[4]);
        Assert.Equal(points, Points(s[4]));
        // Critical has one level: bought, it is maxed; Experience costs more than the points.
        Assert.Contains("SkillNext: Max", s[5]);
        Assert.DoesNotContain("StoreBuy: Buy", s[5]);
        Assert.Contains("SkillPrice: 15", s[6]);
        Assert.DoesNotContain("StoreBuy: Buy", s[6]);
        // Haggle needs Magic chest first: bought, Haggle opens.
        Assert.Contains("SkillNeedsLevel", s[7]);
        Assert.DoesNotContain("StoreBuy: Buy", s[7]);
        Assert.Contains("StoreBuy: Buy", s[8]);
        Assert.DoesNotContain("SkillNeedsLevel", s[8]);
        Assert.Contains("HealthLabel: 22/22", s[9]);
    }

    [Fact]
    public void AnUnlockedDragonIsPickedAndTheNextRunShootsItsBullets()
    {
        string prefs = Path.GetTempFileName();
        Play.Run(Play.ToGame, prefs);
        // The run found Frost's egg: dragon 1 unlocked for player 0.
        Saved(prefs, "DUL_10", 1);
        string[] s = Screens(Play.Run("press Play\nwait 0.5\npress Dragon1\nscreen\npress Go\nwait 3\ndrag Shoot 0.75\npress Shoot\n" +
            string.Concat(Enumerable.Repeat("wait 0.5\nscreen\n", 20)), prefs));
        Assert.Contains("DragonName: Frost", s[1]);
        string run = string.Concat(s.Skip(2));
        Assert.Contains("PopDamage(Clone): 15", run);
        Assert.DoesNotContain("PopDamage(Clone): 10\n", run);
    }

    [Fact]
    public void StatsShowTheRunsItemsAndGamesAndPageThroughTheDragonsAndItems()
    {
        // Opened before the runs, then after three games that found the Frost item (item 3).
        string quit = "drag Shoot 0.75\npress Shoot\nwait 5\npress Pause\npress Quit\npress Confirm\nwait 2\n";
        string again = "press Play\nwait 0.5\npress Go\nwait 3\n" + quit;
        string[] s = Screens(Play.Run("press Stats\nwait 1\nscreen\npress StatsClose\nwait 1\n" + Play.ToGame + quit + again + again +
            "press Stats\nwait 1\nscreen\npress StatsNext\nscreen\npress StatsNext\nscreen\npress Item3\nscreen\npress Item1\nscreen"));
        Assert.Contains("Item3Locked: Locked", s[1]);
        Assert.Contains("StatsDragon: Overall", s[2]);
        Assert.Contains("Games: 3\n", s[2]);
        Assert.Matches("Kills: [1-9]", s[2]);
        Assert.Contains("Item3New: New", s[2]);
        Assert.Contains("Item1Locked: Locked", s[2]);
        Assert.Contains("StatsDragon: Ember", s[3]);
        Assert.Contains("Games: 3\n", s[3]);
        Assert.Matches("StatsDragon: (Frost|Locked)", s[4]);
        Assert.Contains("StatsItemName: Frost", s[5]);
        Assert.DoesNotContain("Item3New", s[5]);
        Assert.DoesNotContain("Item3Locked", s[5]);
        Assert.Contains("StatsItemName: ???", s[6]);
    }

    [Fact]
    public void ATileTellsOnceTheCentreTierShowsAndAPickBeyondThePickersButtonsIsHarmless()
    {
        // In-process: the first item tile pressed and released sends its description once.
        DeathJobTests.Start("press Stats\nwait 1");
        int told = 0;
        Callback<Spell, string> count = (spell, info) => told++;
        Messenger<Spell, string>.AddListener(Messages.SPELL_DESCRIPTION_PANEL, count);
        DeathJobTests.Type("press Item0\nrelease Item0");
        Messenger<Spell, string>.RemoveListener(Messages.SPELL_DESCRIPTION_PANEL, count);
        // The defence tier sits at x 0, inside the strip: its skills' displays show.
        DeathJobTests.Start("press Skills\nwait 1");
        bool shown = GameObject.Find("SkillShieldTimeIcon(Clone)") != null;
        // Dragon 1 saved as the pick, in a picker with dragon 0's button only: opened twice, then the button pressed.
        Rig.Fresh();
        Rig.Dragons(Scenes.Dragon("Ember", Color.red), Scenes.Dragon("Frost", Color.blue));
        UserData.Instance.UnlockDragon(1);
        UserData.Instance.StartingDragon = 1;
        GameObject menu = Scenes.Obj("Dragons");
        menu.SetActive(false);
        Scenes.DragonButton(menu, 0);
        UILabel name = Scenes.Label(menu, "DragonName", "");
        menu.Add<MenuDragons>("_btnDisable", Scenes.Btn(menu, "Go", "Go"), "_btnNotAvailable", Scenes.Label(menu, "NotAvailable", "Locked"), "_name", name,
            "_bkgSprite", menu.Add<UISprite>());
        menu.SetActive(true);
        menu.SetActive(false);
        menu.SetActive(true);
        Host.Send(GameObject.Find("Dragon0"), "OnPress", true);
        Assert.Equal(1, told);
        Assert.True(shown, "tier at 0");
        Assert.Empty(Rig.Errors);
        Assert.Equal("Ember", name.text);
    }
}
