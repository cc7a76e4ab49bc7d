// The chests (J7): the reward chests that fall in when the countdown starts, their buy buttons and discount tags, and the treasure map.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Two reward chests fall in from above the screen when the countdown starts: a cheap one and a
    /// dear one, each with its own buy button ("ChestBuy(Clone)", "ChestBuyGold(Clone)": price and
    /// Buy/Open/Locked) placed on landing. The cheap one gives an item of the Rare table, the dear
    /// one the treasure map; the MagicChestChance stat turns either into a magic chest, which holds
    /// the map too and can be bought again, each time dearer. A chest whose item is already held in
    /// full gives coins instead.
    /// </summary>
    static partial void AddChests(Drop_Holder allDrops, GameObject prefabManager, UIPlayer hud, List<EnemyFactory.EType> enemies)
    {
        UILabel tag = Prefab("ChestDiscount", Gui).Add<UILabel>();
        Button_Chest buy = ChestButton("ChestBuy");
        Drop magic = Chest("MagicChest", ChestPrice, false, buy, tag, DropType.VeryRare);
        Drop chest = Chest("Chest", ChestPrice, true, buy, tag, DropType.Rare);
        Drop gold = Chest("GoldChest", GoldChestPrice, true, ChestButton("ChestBuyGold"), tag, DropType.VeryRare);
        Drop_Spell map = TreasureMap();
        allDrops.GetLoot(DropType.VeryRare).Items = new[] { map };
        Loot all = allDrops.GetLoot(DropType.All);
        all.Items = all.Items.Concat(new[] { map }).ToArray();

        GameObject rewards = Obj("ChestRewards", hud.gameObject);
        rewards.Add<ChestRewardManager>("_rewards", ChestSlots(rewards, "ChestSlot", magic, 6f, chest, gold),
            "_bonusRewards", ChestSlots(rewards, "BonusChestSlot", magic, 5f, gold, chest, chest));
    }

    /// <summary>
    /// The treasure map, held once for the run: a cheap chest falls in at once when it is picked
    /// up in a wave break, and each later break brings the three bonus chests.
    /// </summary>
    private static Drop_Spell TreasureMap()
    {
        Spell map = ItemSpell("TreasureMap", 5, "Treasure map", "Another chest falls in, and three at each wave break.", new Color(0.8f, 0.6f, 0.3f), 0f, 1, 0f);
        map.gameObject.Add<AttachableStatAdd>("_stats", new[] { New<StatBonusAdd>("_stat", StatType.TreasureMap, "_value", 1) }, "_showStats", false);
        return Item(map);
    }

    /// <summary>
    /// A row of chest slots over the floor, each giving its chest or, by the MagicChestChance
    /// stat, the magic one.
    /// </summary>
    private static ChestReward[] ChestSlots(GameObject rewards, string name, Drop magic, float spacing, params Drop[] chests)
    {
        ChestReward[] slots = new ChestReward[chests.Length];
        for (int i = 0; i < slots.Length; i++)
        {
            Drop c = chests[i];
            slots[i] = Obj(name + i, rewards, (i - (slots.Length - 1) / 2f) * spacing, 12f).Add<ChestReward>("_drop", c, "_uncommonDrop", c, "_rareDrop", c, "_healthDrop", c,
                "_magicDrop", magic, "_dropTime", Range(0.5f, 1.5f));
        }
        return slots;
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
    private static Drop Chest(string name, int price, bool oneTime, Button_Chest buy, UILabel tag, DropType table)
    {
        GameObject c = Prefab(name);
        GameObject lid = Obj("Lid", c, 0f, 0.8f);
        c.Add<Drop>("_pickUpType", PickUpType.None, "_lifeTime", -1f);
        c.Add<Drop_Chest>("_audioOpen", Sfx("ChestOpen"), "_audioItem", Sfx("ChestItem"), "_price", price, "_itemSpawnPoint", Obj("ItemSpawn", c, 0f, 0.5f).transform,
            "_launchHeight", Range(8f, 12f), "_dropType", table, "_oneTimePurchase", oneTime, "_canAltDrop", false, "_buyButton", buy,
            "_animOpen", Anim(lid, "Open", 0.5f), "_renderer", lid.Add<Renderer>(), "_transparentMat", new Material());
        c.Add<DropChest_Discount>("_discountTag", tag);
        return c.GetComponent<Drop>();
    }
}
