// The skill store (skill points buy levels of stats), the dragons and their eggs, and the stats screen (records per dragon and the item collection).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    #region Skill store

    /// <summary>
    /// The skill menu: the skill points, the info window of the picked skill (buy, sell, level,
    /// price, the stat now and next), three tiers of skills (from level 1, 2 and 5) in the
    /// scrolling strip, and the reset button.
    /// </summary>
    static partial void AddStore(GameObject skillMenu)
    {
        Label(skillMenu, "SkillsTitle", "Skills");
        GameObject points = Obj("SkillPointsDisplay", skillMenu);
        points.Add<UIDataOptionLabel>("_option", DataOptions.SkillPoints, "_lblLevel", Label(points, "SkillPoints", "0"));
        GameObject reset = Obj("StoreResetDisplay", skillMenu);
        reset.Add<ResetSkillPointsButton>("_btn", Btn(reset, "StoreReset", "Reset"));

        PurchaseInfoWindow window = SkillInfoWindow(skillMenu);

        // The strip's bounds: skill displays shrink between the inner and outer marks and hide outside.
        GameObject strip = Obj("SkillStrip", skillMenu);
        strip.Add<MenuSkillUIItemManager>("_minTransform", Mark(strip, -10f), "_minShrinkTransform", Mark(strip, -8f),
            "_maxShrinkTransform", Mark(strip, 8f), "_maxTransform", Mark(strip, 10f));

        GameObject store = Obj("Store", skillMenu);
        GameObject tier1 = Tier(store, 1, -3f);
        PurchaseButton health = Skill(tier1, "SkillHealth", "Health", "More hit points.", StatType.MaxHealth, 2, "", new Color(0.9f, 0.2f, 0.2f), 1, 1, 2);
        Skill(tier1, "SkillFireRate", "Fire rate", "Your dragon shoots faster.", StatType.FireRate, 10, "%", new Color(1f, 0.6f, 0.1f), 1, 2);
        Skill(tier1, "SkillCrit", "Critical", "A chance of a critical hit.", StatType.CritChance, 5, "%", new Color(1f, 0.9f, 0.2f), 1);
        Skill(tier1, "SkillPurse", "Purse", "Holds more gold.", StatType.MaxGoldCap, 100, "", new Color(0.9f, 0.8f, 0.3f), 1, 2, 3).Set("_baseAmount", 200);
        Skill(tier1, "SkillXP", "Experience", "More experience from each kill.", StatType.XPMultiplier, 25, "%", new Color(0.3f, 0.9f, 0.4f), 15);
        GameObject tier2 = Tier(store, 5, 3f);
        Skill(tier2, "SkillSplit", "Split shot", "Bullets split on a hit.", StatType.BulletSplit, 1, "", new Color(0.5f, 0.4f, 1f), 3);
        // From level 2: defence (the shield after a hit, dodges, armour and a second life) and the chests.
        GameObject defence = Tier(store, 2, 0f);
        Skill(defence, "SkillShieldTime", "Shield time", "The shield after a hit lasts longer.", StatType.ShieldTimeBonus, 100, "s", new Color(0.4f, 0.8f, 1f), 1, 1, 2).Set("_divisor", 100f);
        Skill(defence, "SkillShieldLayers", "Shield layers", "The shield takes one more hit.", StatType.ShieldHealth, 1, "", new Color(0.3f, 0.5f, 1f), 1, 3);
        Skill(defence, "SkillEvade", "Evade", "A chance to dodge a hit.", StatType.Evade, 100, "%", new Color(0.7f, 1f, 0.7f), 1, 2, 3).Set("_divisor", 10f);
        Skill(defence, "SkillArmor", "Armour", "Each hit does less damage.", StatType.Armor, 1, "", new Color(0.6f, 0.6f, 0.7f), 1, 2, 3);
        Skill(defence, "SkillExtraLife", "Extra life", "Come back once a run.", StatType.CheatDeath, 100, "%", new Color(1f, 0.5f, 0.8f), 2);
        AddChestSkills(defence);
        store.Add<Store>("_pInfo", window, "_defaultSelection", health, "_selectSprite", Obj("SkillSelected", store).transform,
            "_buySellSound", SoundCommon.LightBoop);
    }

    /// <summary>
    /// The chest skills (J7), from level 2: a key each run, discounts, the coins of a chest with
    /// nothing for you, magic chests and how fast their price rises (Haggle needs Magic chest
    /// first, joined to it by a line).
    /// </summary>
    private static void AddChestSkills(GameObject tier)
    {
        Color gold = new Color(0.9f, 0.7f, 0.2f);
        Skill(tier, "SkillKey", "Key", "Each run starts with a key: it opens a chest you can't pay for.", StatType.Key, 1, "", gold, 2);
        Skill(tier, "SkillDiscount", "Bargain", "Chests cost up to this much less.", StatType.Discount, 10, "%", gold, 1, 2);
        Skill(tier, "SkillChestGold", "Chest gold", "A chest with nothing for you gives at least this share of its price in coins.", StatType.ChestMinGold, 50, "%", gold, 1, 2);
        Skill(tier, "SkillChestGoldMax", "Rich chests", "...and at most this share.", StatType.ChestMaxGold, 100, "%", gold, 1, 2);
        PurchaseButton magic = Skill(tier, "SkillMagicChest", "Magic chest", "A chance that a chest is magic: it can be bought again, for a higher price.",
            StatType.MagicChestChance, 250, "%", gold, 1, 2, 3, 4).Set("_divisor", 10f);
        GameObject link = Obj("HaggleLink", tier);
        Skill(tier, "SkillHaggle", "Haggle", "A magic chest's price rises less each time it is bought.", StatType.MagicChestCostIncrease, -5, "", gold, 1)
            .Set("_baseAmount", 10, "_requiredPurchase", magic, "_connector", link.Add<RequiredPurchaseConnector>("_sprite", link.Add<UISprite>()));
    }

    private static MenuSkillMinMax Mark(GameObject strip, float x)
    {
        return Obj("Mark", strip, x).Add<MenuSkillMinMax>();
    }

    /// <summary>
    /// A group of skills that needs a player level, at its place on the strip.
    /// </summary>
    private static GameObject Tier(GameObject store, int level, float x)
    {
        GameObject tier = Obj("SkillTier" + level, store, x);
        tier.Add<PurchaseMinLevelSetter>("_lbl", Label(tier, "SkillTier" + level + "Level", ""), "_reqLevel", level);
        return tier;
    }

    /// <summary>
    /// A skill button: buys levels of a stat, each level costing the next of its costs.
    /// </summary>
    private static PurchaseButton Skill(GameObject tier, string name, string title, string description, StatType stat, int amount, string unit, Color col, params int[] costs)
    {
        GameObject go = Btn(tier, name, title).gameObject;
        go.Add<PurchaseButtonUIItem>("_objDisplay", Icon(name + "Icon", title, col), "_spawnPos", go.transform);
        return go.Add<PurchaseButton>("_title", title, "_description", description, "_btnColor", col, "_stat", stat, "_statAmount", amount,
            "_unit", unit, "_costs", costs);
    }

    /// <summary>
    /// The picked skill: title, description, level, price and refund, the stat now and after the
    /// next level. Buy fades out while the skill can't be bought (unaffordable, not available or
    /// maxed), Sell while there is nothing to sell; the level needed shows while it is too low.
    /// </summary>
    private static PurchaseInfoWindow SkillInfoWindow(GameObject skillMenu)
    {
        GameObject info = Obj("SkillInfo", skillMenu);
        UISprite bkg = info.Add<UISprite>();
        UILabel title = Label(info, "SkillTitle", "");
        UILabel needs = Label(info, "SkillNeedsLevel", "");
        Button buy = Btn(info, "StoreBuy", "Buy");
        Button sell = Btn(info, "StoreSell", "Sell");
        PurchaseInfoWindow window = info.Add<PurchaseInfoWindow>("_uiSpellPos", Obj("SkillPreview", info).transform, "_title", title,
            "_description", Label(info, "SkillDescription", ""), "_lblPrice", Label(info, "SkillPrice", ""), "_lblSell", Label(info, "SkillRefund", ""),
            "_lblCurrent", Label(info, "SkillNow", ""), "_lblNext", Label(info, "SkillNext", ""), "_lblLvl", Label(info, "SkillLevel", ""),
            "_progress", Bar<UIProgressBar>(info, "SkillProgress", 0f), "_confirm", buy, "_sell", sell, "_levelReqContainer", needs, "_levelReqLabel", needs);
        info.Add<SkillMenuColors>("_bkgCol", Color.gray, "_bkg", new[] { bkg }, "_labels", new[] { title });
        buy.gameObject.Add<BuyButtonColors>("_window", window, "_collider", buy.gameObject.Add<Collider>(), "_label", buy.GetComponent<UILabel>(),
            "_labelColorLocked", new Color(0.5f, 0.5f, 0.5f, 0f), "_sprite", buy.gameObject.Add<UISprite>(), "_spriteColorLocked", Color.gray);
        sell.gameObject.Add<SellButtonColors>("_window", window, "_label", sell.GetComponent<UILabel>(), "_sprite", sell.gameObject.Add<UISprite>());
        return window;
    }

    #endregion

    #region Dragons and eggs

    /// <summary>
    /// The second dragon: colder and harder-hitting bullets. Locked until its egg is picked up.
    /// </summary>
    static partial void AddDragons(List<PlayerFamiliar> familiars, GameObject dragonMenu)
    {
        PlayerFamiliar frost = Dragon("Frost", new Color(0.3f, 0.7f, 1f));
        frost.Gun.DefaultBullet.Set("_damage", 15, "_radius", 0.35f);
        familiars.Add(frost);
        DragonButton(dragonMenu, 1);
    }

    /// <summary>
    /// The Frost egg in the dragon egg table (a roll on that table always gives it), among the
    /// uncommon drops (the ones an enemy's loot sometimes turns into) and in the table of all
    /// drops, where the items' saved states are kept. The stats screen's item
    /// collection lists the other drops of that table, now that the drop tables are complete.
    /// </summary>
    static partial void AddDragonEggs(Drop_Holder allDrops, List<EnemyFactory.EType> enemies)
    {
        Loot all = allDrops.GetLoot(DropType.All);
        ItemCollection(all.Items.Select(d => d.Spell).ToArray());
        Drop_Spell egg = Egg(1, "Frost", new Color(0.3f, 0.7f, 1f));
        foreach (DropType table in new[] { DropType.DragonEggs, DropType.Uncommon, DropType.All })
        {
            Loot loot = allDrops.GetLoot(table);
            loot.Items = loot.Items.Concat(new[] { egg }).ToArray();
        }
        allDrops.GetLoot(DropType.DragonEggs)._dropChance = 1f;
    }

    /// <summary>
    /// An egg: a pickup that unlocks its dragon and counts as a dragon found in the run's stats.
    /// </summary>
    private static Drop_Spell Egg(int dragon, string name, Color col)
    {
        GameObject go = Prefab(name + "Egg", DropLayer);
        go.Add<CircleCollider2D>("radius", 0.6f, "isTrigger", true);
        go.Add<Drop>("_pickUpType", PickUpType.InstantSpell, "_lifeTime", 12f);
        go.Add<UnlockFamiliarOnPickup>("_num", dragon);
        Spell hatch = Prefab(name + "Hatch").Add<Spell>("_id", EggSpellId + dragon, "_coolDown", 0f,
            "_uIDisplay", Icon(name + "EggIcon", name + " egg", col).Set("_description", "Hatches into a dragon."));
        hatch.gameObject.Add<AttachableStatAdd>("_stats", new[] { New<StatBonusAdd>("_stat", StatType.Familiar, "_value", 1) }, "_showStats", false);
        return go.Add<Drop_Spell>("_spell", hatch);
    }

    // Spell ids of the eggs: EggSpellId + the dragon's number.
    public const int EggSpellId = 100;

    #endregion

    #region Stats screen

    private static GameObject _itemGallery;

    /// <summary>
    /// The stats screen: the Items and Stats tabs slide the two pages into view. Stats pages through
    /// Overall and each dragon; Items shows each item as New, Locked or (neither) unlocked, and the
    /// pressed item's name and description.
    /// </summary>
    static partial void AddStats(GameObject statsMenu)
    {
        GameObject pages = Obj("StatsPages", statsMenu);
        statsMenu.Add<StatsScreen>("_moveToTarget", pages.Add<TweenMoveToTarget>("_moveTime", 0.5f), "_posItems", Obj("ItemsView", statsMenu).transform,
            "_posStats", Obj("RecordsView", statsMenu, -20f).transform, "_btnItems", Btn(statsMenu, "StatsItems", "Items"), "_btnStats", Btn(statsMenu, "StatsRecords", "Stats"));

        GameObject records = Obj("RecordsPage", pages, 20f);
        records.Add<StatDisplayDragon>("_name", Label(records, "StatsDragon", ""), "_nextDragon", Btn(records, "StatsNext", ">"), "_prevDragon", Btn(records, "StatsPrev", "<"));
        Record(records, "BestWave", GameStatType.Waves, GSTSort.Best);
        Record(records, "Kills", GameStatType.Kills, GSTSort.Total);
        Record(records, "Games", GameStatType.GamesPlayed, GSTSort.Total);
        Record(records, "Accuracy", GameStatType.BulletHit, GSTSort.Total);
        Record(records, "PlayTime", GameStatType.GameTime, GSTSort.Total);
        Record(records, "DragonsFound", GameStatType.DragonsFound, GSTSort.Total);

        _itemGallery = Obj("ItemsPage", pages);
        GameObject info = Obj("StatsItemInfo", _itemGallery, 0f, -4f);
        info.Add<SelectedItemDisplay>("_spell", Preview(info), "_title", Label(info, "StatsItemName", ""), "_description", Label(info, "StatsItemDescription", ""),
            "_coloredSprites", new[] { info.Add<UISprite>() }, "_targetPosMax", info.transform);
    }

    private static void Record(GameObject page, string name, GameStatType stat, GSTSort sort)
    {
        GameObject tile = Obj(name + "Tile", page);
        tile.Add<StatDisplay>("_stat", Label(tile, name, ""), "_bkg", tile.Add<UISprite>(), "_statType", stat, "_statSort", sort);
    }

    /// <summary>
    /// One tile a spell, pressed by its number (Item0, Item1...).
    /// </summary>
    private static void ItemCollection(Spell[] spells)
    {
        for (int i = 0; i < spells.Length; i++)
        {
            GameObject tile = Obj("Item" + i, _itemGallery, i * 2f);
            tile.Add<DropDisplay>("_btn", tile.Add<Button>(), "_newLabel", Label(tile, "Item" + i + "New", "New"), "_newSprite", Obj("NewBadge", tile).Add<UISprite>(),
                "_lockedDisplay", Label(tile, "Item" + i + "Locked", "Locked"), "_display", Preview(tile), "_progressBar", tile.Add<UISprite>(),
                "_highlightAnim", Anim(tile, "Highlight", 0.5f));
        }
        _itemGallery.Add<DropDisplayContainer>("_spells", spells);
    }

    #endregion
}
