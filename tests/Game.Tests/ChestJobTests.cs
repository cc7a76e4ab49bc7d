using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Job J7 typed from the start: a hunt sweeping the floor for coins until the reward chests have
// fallen in at the countdown, then the gold chest pressed (too dear), then the cheap one (bought),
// and a sweep that picks up the item it gave.
public class ChestJobTests
{
    static readonly Lazy<string[]> Screens = new Lazy<string[]>(() => Play.Run(Play.ToGame + "drag Shoot 0.75\npress Shoot\n" +
        string.Concat(Enumerable.Repeat("press Left\nwait 0.5\nrelease Left\npress Right\nwait 1\nrelease Right\npress Left\nwait 0.5\nrelease Left\n", 18)) +
        "screen\npress ChestBuyGold(Clone)\nscreen\npress ChestBuy(Clone)\nscreen\npress Left\nwait 1.5\nrelease Left\npress Right\nwait 3\nscreen").Split("scene: "));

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
}
