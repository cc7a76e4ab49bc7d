// The chests (J7): the reward chests that fall in when the countdown starts, their buy buttons and discount tags.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Two reward chests fall in from above the screen when the countdown starts: a cheap one and a
    /// dear one, each with its own buy button ("ChestBuy(Clone)", "ChestBuyGold(Clone)": price and
    /// Buy/Open/Locked) placed on landing. Each gives an item of the Rare table; the
    /// MagicChestChance stat turns either into a magic chest, which can be bought again.
    /// </summary>
    static partial void AddChests(Drop_Holder allDrops, GameObject prefabManager, UIPlayer hud, List<EnemyFactory.EType> enemies)
    {
        UILabel tag = Prefab("ChestDiscount", Gui).Add<UILabel>();
        Button_Chest buy = ChestButton("ChestBuy");
        Drop magic = Chest("MagicChest", ChestPrice, false, buy, tag);
        Drop[] chests = { Chest("Chest", ChestPrice, true, buy, tag), Chest("GoldChest", GoldChestPrice, true, ChestButton("ChestBuyGold"), tag) };

        GameObject rewards = Obj("ChestRewards", hud.gameObject);
        ChestReward[] slots = new ChestReward[chests.Length];
        for (int i = 0; i < slots.Length; i++)
        {
            Drop c = chests[i];
            slots[i] = Obj("ChestSlot" + i, rewards, i * 6f - 3f, 12f).Add<ChestReward>("_drop", c, "_uncommonDrop", c, "_rareDrop", c, "_healthDrop", c,
                "_magicDrop", magic, "_dropTime", Range(0.5f, 1.5f));
        }
        rewards.Add<ChestRewardManager>("_rewards", slots);
    }

    // The test level's prices: a few coins, and more than its enemies drop.
    private const int ChestPrice = 3;
    private const int GoldChestPrice = 100;

    private static Button_Chest ChestButton(string name)
    {
        GameObject btn = Prefab(name, Gui);
        return btn.Add<Button_Chest>("_label", Label(btn, name + "Price", ""), "_labelMessage", Label(btn, name + "Message", ""),
            "_buyBtn", btn.Add<UISprite>(), "_colBuy", Color.green, "_colUnlock", new Color(1f, 0.9f, 0.2f), "_colLocked", Color.gray);
    }

    /// <summary>
    /// A chest drop (not a pickup: off the Drop layer, no collider, never expires) with its lid's
    /// open clip and the spawn point its item flies from.
    /// </summary>
    private static Drop Chest(string name, int price, bool oneTime, Button_Chest buy, UILabel tag)
    {
        GameObject c = Prefab(name);
        GameObject lid = Obj("Lid", c, 0f, 0.8f);
        c.Add<Drop>("_pickUpType", PickUpType.None, "_lifeTime", -1f);
        c.Add<Drop_Chest>("_audioOpen", Sfx("ChestOpen"), "_audioItem", Sfx("ChestItem"), "_price", price, "_itemSpawnPoint", Obj("ItemSpawn", c, 0f, 0.5f).transform,
            "_launchHeight", Range(8f, 12f), "_dropType", DropType.Rare, "_oneTimePurchase", oneTime, "_canAltDrop", false, "_buyButton", buy,
            "_animOpen", Anim(lid, "Open", 0.5f), "_renderer", lid.Add<Renderer>(), "_transparentMat", new Material());
        c.Add<DropChest_Discount>("_discountTag", tag);
        return c.GetComponent<Drop>();
    }
}
