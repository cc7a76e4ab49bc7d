using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Job J7 typed from the start: a hunt sweeping the floor for coins until the reward chests have
// fallen in at the countdown, then the gold chest pressed (too dear), then the cheap one (bought),
// and a sweep that picks up the item it gave. A second run has the chest skills (J19, their levels
// seeded in the save): every chest is magic and is pressed again and again.
public class ChestJobTests
{
    static readonly string Hunt = Play.ToGame + "drag Shoot 0.75\npress Shoot\n" +
        string.Concat(Enumerable.Repeat("press Left\nwait 0.5\nrelease Left\npress Right\nwait 1\nrelease Right\npress Left\nwait 0.5\nrelease Left\n", 18)) + "screen\n";

    static readonly Lazy<string[]> Screens = new Lazy<string[]>(() => Play.Run(Hunt +
        "press ChestBuyGold(Clone)\nscreen\npress ChestBuy(Clone)\nscreen\npress Left\nwait 1.5\nrelease Left\npress Right\nwait 3\nscreen").Split("scene: "));

    static int Cash(string screen)
    {
        return int.Parse(Regex.Match(screen, @"CashLabel: (\d+)").Groups[1].Value);
    }

    [Fact]
    public void AChestPressedWithoutEnoughCashStaysShut()
    {
        string before = Screens.Value[1], after = Screens.Value[2];
        Assert.Contains("ChestBuyGoldPrice: 100\nChestBuyGoldMessage: Locked", before);
        Assert.Contains("ChestBuyGoldPrice: 100\nChestBuyGoldMessage: Locked", after);
        Assert.Equal(Cash(before), Cash(after));
    }

    [Fact]
    public void AChestBoughtWithEnoughCashOpensAndGivesItsItem()
    {
        string before = Screens.Value[2], after = Screens.Value[3];
        Assert.Contains("ChestBuyPrice: 3\nChestBuyMessage: Buy", before);
        Assert.Equal(Cash(before) - 3, Cash(after));
        Assert.DoesNotContain("ChestBuyMessage", after);
        Assert.Matches("ItemBannerName: (Heart|Magnet)", Screens.Value[4]);
        Assert.DoesNotContain("Exception", string.Concat(Screens.Value));
    }

    // The first chest's price, which the press reaches first.
    static int Price(string screen)
    {
        return int.Parse(Regex.Match(screen, @"ChestBuyPrice: (\d+)").Groups[1].Value);
    }

    [Fact]
    public void WithTheChestSkillsAMagicChestIsBoughtAgainForMoreThenOpensWithTheKeyAndGivesCoins()
    {
        string prefs = Path.GetTempFileName();
        foreach ((string skill, int level) in new[] { ("Key", 1), ("Discount", 2), ("ChestMinGold", 1), ("ChestMaxGold", 1), ("MagicChestChance", 4), ("MagicChestCostIncrease", 1) })
            StoreJobTests.Saved(prefs, skill + "0", level);
        string[] s = Play.Run(Hunt + string.Concat(Enumerable.Repeat("press ChestBuy(Clone)\nwait 1\nscreen\n", 8)), prefs).Split("scene: ");
        // Up to 20% off: 3 coins are 2.
        Assert.Matches(@"ChestDiscount\(Clone\): -(5|10|15|20)%", s[1]);
        Assert.Contains("ChestBuyPrice: 2\nChestBuyMessage: Buy", s[1]);
        Assert.DoesNotContain("ChestBuyGold", s[1]);
        // Bought, and again dearer each time, until it is too dear: opened with the key, then locked.
        Assert.Equal(Cash(s[1]) - 2, Cash(s[2]));
        Assert.True(Price(s[2]) > Price(s[1]) && Price(s[3]) > Price(s[2]));
        int key = Array.FindIndex(s, x => x.Contains("PopKey(Clone)"));
        Assert.Contains("ChestBuyMessage: Open", s[key - 1]);
        Assert.Contains("ChestBuyMessage: Locked", s[key]);
        Assert.Equal(Cash(s[8]), Cash(s[9]));
        // The treasure map, picked up, brought a third chest; held in full, a chest gave coins instead.
        int map = Array.FindIndex(s, x => x.Contains("ItemBannerName: Treasure map"));
        Assert.True(map > 1, "map");
        Assert.Contains(s.Skip(map), x => Regex.Matches(x, "ChestBuyMessage").Count == 3);
        Assert.Contains(s.Skip(map + 1), x => x.Contains("PopCash(Clone)"));
        Assert.DoesNotContain("Exception", string.Concat(s));
    }
}
