// Drops, items and item banners (J6, J8, J22): enemy loot, the coins and cash display, the item spells with their status effects, the player's status bars, the new-item and timed-item banners and the pause menu's item bar.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    // Drops lie on the floor (Drop.FLOOR_HEIGHT), below the rider's body collider: a generous pickup radius reaches it.
    private const float PickupRadius = 0.6f;

    /// <summary>
    /// Every enemy without loot of its own drops 3 to 5 coins and an item of the Common table: in
    /// the test level Venom, Frost or Spark, or one of the Uncommon table (Heart, Magnet) one time in four.
    /// Coins fly to the cash display when picked up.
    /// </summary>
    static partial void AddDrops(Drop_Holder allDrops, GameObject prefabManager, PlayerBehaviour player, UIPlayer hud, List<EnemyFactory.EType> enemies)
    {
        Camera hudCam = hud.GetComponentInChildren<Camera>();
        GameObject coin = allDrops.Coins[0].gameObject;
        coin.GetComponent<CircleCollider2D>().radius = PickupRadius;
        coin.GetComponent<Drop>().Set("_removeDelayPickup", 0.4f);
        coin.Add<PickupMagnetObj>();
        coin.Add<Drop_Audio>("_maxVelocity", 10f, "_audio", Sfxs("CoinBounce"));
        player.gameObject.Add<PlayerCoinPopup>();

        GameObject cash = Obj("Cash", hud.gameObject);
        cash.Add<UICashDisplay>("_cash", Label(cash, "CashLabel", "0"), "_tweenScale", cash.Add<TweenScale>("from", Vector3.one * 1.3f, "duration", 0.2f));
        cash.Add<PickupMagnet>("_cam", hudCam, "_type", PickUpType.Coin);

        Drop_Spell venom = Venom();
        Spell heart = ItemSpell("Heart", 1, "Heart", "A charming mist fills the screen for 3 seconds:_charmed enemies drop their loot.", Color.magenta, 0f, 0, 0.5f);
        GameObject charm = Affector("Charm", StatusEffect.Charm, 3f, Color.magenta);
        charm.Add<Status_Charm>();
        heart.gameObject.Add<SpellProjectile>("_bullet", Nova("HeartNova", charm), "_launchVelocity", 0f);
        Spell magnet = ItemSpell("Magnet", 2, "Magnet", "Pulls coins to you for 8 seconds.", new Color(1f, 0.9f, 0.2f), 8f, 0, 0f);
        magnet.gameObject.Add<SpellAttach>("_obj", MagnetField());
        Drop_Spell[] uncommon = { Item(heart), Item(magnet) };
        Drop_Spell[] common = { venom, Frost(), Spark() };
        allDrops.GetLoot(DropType.Common).Set("_drops", common, "_dropChance", 1f, "_altDropType", DropType.Uncommon, "_altDropChance", 0.25f);
        allDrops.GetLoot(DropType.Uncommon).Set("_drops", uncommon, "_dropChance", 1f);
        allDrops.GetLoot(DropType.All).Items = new[] { venom, uncommon[0], uncommon[1], common[1], common[2] };

        foreach (EnemyFactory.EType type in enemies)
        {
            if (type.Enemy.GetComponent<HitableObjDropLoot>() == null)
                type.Enemy.gameObject.Add<HitableObjDropLoot>("_coinDropsAmount", Range(3, 5), "_dropType", DropType.Common);
        }

        ItemBanners(hud);
        ItemBar(hud);
        StatusBars(hud.GetComponentInChildren<StatusEffectBarManager>());
    }

    #region Items

    /// <summary>
    /// Venom: each pickup poisons the enemies on screen for a while and adds 5 damage to the
    /// rider's shots, up to three stacks that last the run.
    /// </summary>
    private static Drop_Spell Venom()
    {
        Spell spell = ItemSpell("Venom", 0, "Venom", "A poison mist fills the screen for 3 seconds._Each stack: +5 damage.", Color.green, 0f, 3, 0f);
        GameObject poison = Affector("Poison", StatusEffect.Poison, 4f, Color.green);
        poison.Add<Status_Poison>("_dps", 3, "_frequency", 1f);
        spell.gameObject.Add<SpellProjectile>("_bullet", Nova("VenomNova", poison), "_launchVelocity", 0f);
        spell.gameObject.Add<AttachableStatAdd>("_stats", new[] { New<StatBonusAdd>("_stat", StatType.Damage, "_value", 5) });
        spell.gameObject.Add<UpdateUIItemBars>("_stat", StatType.Damage);
        return Item(spell);
    }

    /// <summary>
    /// Frost: each pickup freezes the enemies on screen where they are for 3 seconds.
    /// </summary>
    private static Drop_Spell Frost()
    {
        Spell spell = ItemSpell("Frost", 3, "Frost", "An icy mist fills the screen:_enemies freeze for 3 seconds.", new Color(0.5f, 0.9f, 1f), 0f, 0, 0.5f);
        GameObject freeze = Affector("Freeze", StatusEffect.Frozen, 3f, new Color(0.5f, 0.9f, 1f));
        freeze.Add<Status_Freeze>();
        spell.gameObject.Add<SpellProjectile>("_bullet", Nova("FrostNova", freeze), "_launchVelocity", 0f);
        return Item(spell);
    }

    /// <summary>
    /// Spark: each pickup shocks the enemies on screen: they stop short and fall at half speed.
    /// </summary>
    private static Drop_Spell Spark()
    {
        Spell spell = ItemSpell("Spark", 4, "Spark", "A crackling mist fills the screen:_shocked enemies stop short.", new Color(0.6f, 0.6f, 1f), 0f, 0, 0.5f);
        spell.gameObject.Add<SpellProjectile>("_bullet", Nova("SparkNova", Shock("Shock")), "_launchVelocity", 0f);
        return Item(spell);
    }

    /// <summary>
    /// The electric status (an item's mist, an enemy's bolt): the target stops short and falls at half speed.
    /// </summary>
    public static GameObject Shock(string name)
    {
        GameObject shock = Affector(name, StatusEffect.Electric, 3f, new Color(0.6f, 0.6f, 1f));
        shock.Add<Status_Electric>("_slowPercentX", 0f, "_slowPercentY", 0.5f);
        return shock;
    }

    /// <summary>
    /// An item spell with its icon and description; it announces itself on the HUD each time it
    /// is cast. A life of 0 with no cooldown lasts the run; a cooldown ends it at once.
    /// </summary>
    private static Spell ItemSpell(string name, int id, string title, string description, Color col, float life, int maxStacks, float coolDown)
    {
        GameObject s = Prefab(name);
        Spell spell = s.Add<Spell>("_id", id, "_baseLife", life, "_maxStacks", maxStacks, "_coolDown", coolDown,
            "_uIDisplay", Icon(name + "Icon", title, col).Set("_description", description));
        s.Add<UIItemInfo>();
        return spell;
    }

    /// <summary>
    /// The spell's pickup on the Drop layer: its icon shows where it lies.
    /// </summary>
    private static Drop_Spell Item(Spell spell)
    {
        GameObject d = Prefab(spell.name + "Drop", DropLayer);
        d.Add<CircleCollider2D>("radius", PickupRadius, "isTrigger", true);
        d.Add<Drop>("_pickUpType", PickUpType.InstantSpell);
        d.Add<Drop_Audio>("_maxVelocity", 10f, "_audio", Sfxs("ItemBounce"));
        return d.Add<Drop_Spell>("_spell", spell);
    }

    /// <summary>
    /// A still mist of the player's that covers the screen for 3 seconds and gives every enemy
    /// it touches the status.
    /// </summary>
    private static Bullet Nova(string name, GameObject status)
    {
        Bullet b = BulletPrefab(name, 0, 15f).Set("_disposeOnHit", false, "_stoppingPower", 0f, "_lifeTime", 3f);
        b.gameObject.Add<StatusAffectBullet>("_statusAffector", status.GetComponent<StatusAffector>());
        return b;
    }

    /// <summary>
    /// A status effect's affector, with its particles on the target.
    /// </summary>
    private static GameObject Affector(string name, StatusEffect effect, float duration, Color col)
    {
        GameObject a = Prefab(name);
        a.Add<StatusAffector>("_statusEffect", effect, "_duration", duration, "_statusColor", col);
        a.Add<StatusAffectVFX>("_vfx", Particles(name + "VFX"));
        return a;
    }

    /// <summary>
    /// A particle effect: one short burst.
    /// </summary>
    public static VFX Particles(string name)
    {
        GameObject vfx = Prefab(name);
        Obj("Particles", vfx).Add<ParticleSystem>("startLifetime", 0.5f);
        return vfx.Add<VFX>();
    }

    /// <summary>
    /// The magnet's field around the rider: it pulls the coins it touches.
    /// </summary>
    private static AttachableSpell MagnetField()
    {
        GameObject m = Prefab("MagnetField");
        m.Add<Rigidbody2D>("isKinematic", true, "gravityScale", 0f);
        m.Add<CircleCollider2D>("radius", 0.4f, "isTrigger", true);
        m.Add<Magnet>("_upgradeType", StatType.CoinMagnet, "_attractSpeed", 40);
        return m.GetComponent<AttachableSpell>();
    }

    #endregion

    #region HUD: banners, the status bar and the item bar

    /// <summary>
    /// A banner for each item cast: its name, its icon and "New!" while the item is new; pressing
    /// it pauses on the item bar. A timed item (Magnet) also gets a banner below, its bar running
    /// down while the item lasts.
    /// </summary>
    private static void ItemBanners(UIPlayer hud)
    {
        UINewItemDescription b = Banner("ItemBanner");
        GameObject isNew = Obj("ItemNew", b.gameObject, 1f, 0f);
        b.Set("_label", Label(b.gameObject, "ItemBannerName", ""), "_btn", b.gameObject.Add<Button>(), "_newSprite", isNew.Add<UISprite>(), "_newLabel", isNew.Add<UILabel>("text", "New!"));
        GameObject banners = Obj("ItemBanners", hud.gameObject, 0f, 2f);
        banners.Add<UINewItemDescriptionManager>("_uiItem", b, "_spawnPos", banners.transform, "_heightOffset", 0.3f);

        UINewItemDescription timed = Banner("TimedBanner");
        timed.Set("_progress", Bar<UIProgressBar>(timed.gameObject, "TimedBannerTime", 1f));
        GameObject timedBanners = Obj("TimedBanners", hud.gameObject, 0f, 1.5f);
        timedBanners.Add<UINewItemDescriptionManager>("_uiItem", timed, "_timedItems", true, "_spawnPos", timedBanners.transform, "_heightOffset", -0.3f);
    }

    private static UINewItemDescription Banner(string name)
    {
        GameObject b = Prefab(name, Gui);
        b.Add<TweenMoveToTarget>("_moveTime", 0.25f, "_localSpace", true);
        return b.Add<UINewItemDescription>("_display", Obj(name + "Icon", b).Add<UISpellDisplay>(), "_anim", Anim(b, "Show", 0.25f),
            "_border", Obj(name + "Border", b).Add<UISprite>(), "_bkg", b.Add<UISprite>());
    }

    /// <summary>
    /// Over the player in the HUD, the bar of the status an enemy puts on the player (an orc's bolt
    /// shocks), shown and running down while it lasts.
    /// </summary>
    private static void StatusBars(StatusEffectBarManager manager)
    {
        UIProgressBar bar = Bar<UIProgressBar>(manager.gameObject, "StatusElectric", 1f);
        manager.Set("_bar", new[] { bar.gameObject.Add<StatusEffectBar>("_effect", StatusEffect.Electric, "_bar", bar) });
    }

    /// <summary>
    /// While paused: a tile for each stacking item ("ItemTile(Clone)"), and the selected item's
    /// name and description.
    /// </summary>
    private static void ItemBar(UIPlayer hud)
    {
        GameObject tile = Prefab("ItemTile", Gui);
        tile.Add<UILabel>("text", "Item");
        tile.Add<UIItemBar>("_btn", tile.Add<Button>(), "_display", Obj("TileIcon", tile).Add<UISpellDisplay>(), "_bkg", tile.Add<UISprite>());

        GameObject bar = Obj("ItemBar", hud.gameObject, 0f, -1f);
        GameObject info = Obj("ItemInfo", bar, 0f, -0.5f);
        SelectedItemDisplay display = info.Add<SelectedItemDisplay>("_spell", Obj("InfoIcon", info).Add<UISpellDisplay>(), "_title", Label(info, "ItemTitle", ""),
            "_description", Label(info, "ItemDescription", ""), "_targetPosMax", Obj("InfoLowest", bar, 0f, -1.5f).transform,
            "_moffsetTransform", info.Add<MenuOffsetTransform>());
        bar.Add<UIItemBarManager>("_itemPrefab", tile.GetComponent<UIItemBar>(), "_itemHolder", bar.transform, "_seperation", 0.3f,
            "_verticalSeperation", 0.3f, "_itemDisplay", display);
    }

    #endregion
}
