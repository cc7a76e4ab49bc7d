// Drops, items and item banners (J6, J8, J22): enemy loot, the coins and cash display, the three item spells with their status effects, the new-item banners and the pause menu's item bar.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    // Drops lie on the floor (Drop.FLOOR_HEIGHT), below the rider's body collider: a generous pickup radius reaches it.
    private const float PickupRadius = 0.6f;

    /// <summary>
    /// Every enemy without loot of its own drops 3 to 5 coins and an item of the Common table: in
    /// the test level always Venom, or one of the Uncommon table (Heart, Magnet) one time in four.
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
        allDrops.GetLoot(DropType.Common).Set("_drops", new[] { venom }, "_dropChance", 1f, "_altDropType", DropType.Uncommon, "_altDropChance", 0.25f);
        allDrops.GetLoot(DropType.Uncommon).Set("_drops", uncommon, "_dropChance", 1f);
        allDrops.GetLoot(DropType.All).Items = new[] { venom, uncommon[0], uncommon[1] };

        foreach (EnemyFactory.EType type in enemies)
        {
            if (type.Enemy.GetComponent<HitableObjDropLoot>() == null)
                type.Enemy.gameObject.Add<HitableObjDropLoot>("_coinDropsAmount", Range(3, 5), "_dropType", DropType.Common);
        }

        ItemBanners(hud);
        ItemBar(hud);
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
        GameObject vfx = Prefab(name + "VFX");
        Obj("Particles", vfx).Add<ParticleSystem>("startLifetime", 0.5f);
        a.Add<StatusAffectVFX>("_vfx", vfx.Add<VFX>());
        return a;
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

    #region HUD: banners and the item bar

    /// <summary>
    /// A banner for each item cast: its name, its icon and "New!" while the item is new; pressing
    /// it pauses on the item bar.
    /// </summary>
    private static void ItemBanners(UIPlayer hud)
    {
        GameObject b = Prefab("ItemBanner", Gui);
        GameObject isNew = Obj("ItemNew", b, 1f, 0f);
        b.Add<TweenMoveToTarget>("_moveTime", 0.25f, "_localSpace", true);
        b.Add<UINewItemDescription>("_display", Obj("BannerIcon", b).Add<UISpellDisplay>(), "_label", Label(b, "ItemBannerName", ""),
            "_anim", Anim(b, "Show", 0.25f), "_border", Obj("BannerBorder", b).Add<UISprite>(), "_bkg", b.Add<UISprite>(), "_btn", b.Add<Button>(),
            "_newSprite", isNew.Add<UISprite>(), "_newLabel", isNew.Add<UILabel>("text", "New!"));
        GameObject banners = Obj("ItemBanners", hud.gameObject, 0f, 2f);
        banners.Add<UINewItemDescriptionManager>("_uiItem", b.GetComponent<UINewItemDescription>(), "_spawnPos", banners.transform, "_heightOffset", 0.3f);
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
