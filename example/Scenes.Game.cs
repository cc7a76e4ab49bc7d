// The Game prefab (load screen, player, HUD), the prefab manager (the scene singletons), the dragon, bullets, enemies and waves, and the Game scene: a small, quick test level.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    #region Game scene

    /// <summary>
    /// The test level: the player's spawn point and a few weak ghosts in quick waves.
    /// </summary>
    private static void BuildGame()
    {
        // GameLevel runs first, so the level's shared setup exists before the enemy manager object
        // is added beside it.
        GameLevel();
        // ToArray copies _waveSets as it stands now. Wave sets added later by Waves do not reach
        // this manager, so GamePrefab must run before BuildGame for WavesA and WavesB to appear.
        Obj("_EnemyManager").Add<EnemyManager>("_pEnemyWaves", _waveSets.ToArray());
    }

    #endregion

    #region Game prefab

    /// <summary>
    /// Brought in once a run by GameSpawner: it loads levels through its load screen and spawns the
    /// player and the HUD in each level with a spawn point.
    /// </summary>
    private static Game GamePrefab()
    {
        GameObject root = Prefab("Game");
        // An orthographic size of 6 is half the view height, so this camera shows 12 world units
        // vertically around its place 5 units up.
        Camera background = Obj("BackgroundCamera", root, 0f, 5f).Add<Camera>("orthographicSize", 6f);

        GameObject load = Obj("LoadScreen", root, 0, 0, Gui);
        UISprite shade = Obj("Fade", load).Add<UISprite>("color", Color.black);
        UILabel loading = Label(load, "Loading", "Loading...");
        // The blocker's collider starts disabled, so the load screen does not catch touches until
        // LoadScreen turns it on.
        load.Add<LoadScreen>("_background", shade, "_foreground", loading, "_blocker", Obj("Blocker", load).Add<Collider>("enabled", false));

        PlayerBehaviour player = PlayerPrefab();
        UIPlayer hud = HudPrefab();
        // Waves fills _enemyTypes and _waveSets. It has to run before the Add calls below, which
        // take _enemyTypes, and before the EnemyFactory receives its copy.
        Waves();
        Game game = root.Add<Game>("_camGame", background, "_loadScreen", load.GetComponent<LoadScreen>(), "_playerObject", player, "_playerUI", hud);

        // The drop, chest and egg helpers get the shared lists and objects, and may add to
        // _enemyTypes before it is copied on the last line.
        AddDrops(_allDrops, _prefabManager, player, hud, _enemyTypes);
        AddChests(_allDrops, _prefabManager, hud, _enemyTypes);
        AddDragonEggs(_allDrops, _enemyTypes);
        AddDeathMenu(hud, player);
        AddLevelUp(hud, player);
        // This needs _prefabManager to hold the object built by PrefabManager, whose Ads child
        // carries the GameAds component. GetComponentInChildren returns null if it is missing.
        AddAds(_prefabManager.GetComponentInChildren<GameAds>(), hud);
        AddPresentation(game, _prefabManager);
        // The EnemyFactory was added with no enemies in PrefabManager. It gets every enemy type
        // here, once all helpers have added theirs.
        _prefabManager.GetComponent<EnemyFactory>().Set("_enemies", _enemyTypes.ToArray());
        return game;
    }

    /// <summary>
    /// The rider: moves on the ground within the camera's borders and turns spine, head and arm to
    /// the aim; the dragon rides on the hand.
    /// </summary>
    private static PlayerBehaviour PlayerPrefab()
    {
        GameObject p = Prefab("Player", PlayerLayer);
        // Kinematic with no gravity, so the player is moved by PlayerController rather than by
        // physics.
        p.Add<Rigidbody2D>("isKinematic", true, "gravityScale", 0f);
        // The trigger is lifted 1 unit to the chest, the same height as _objectCenter below and
        // the shields' offset.
        p.Add<CircleCollider2D>("radius", 0.6f, "offset", new Vector2(0f, 1f), "isTrigger", true);
        p.Add<Animator>();
        GameObject body = Obj("Body", p);
        body.Add<Renderer>();
        // Spine, head, arm, fore arm and hand form one chain. PlayerController gets each transform
        // to turn them toward the aim.
        GameObject spine = Obj("Spine", body, 0f, 1f);
        GameObject head = Obj("Head", spine, 0f, 0.5f);
        GameObject arm = Obj("Arm", spine, 0f, 0.3f);
        GameObject foreArm = Obj("ForeArm", arm, 0f, 0.4f);
        GameObject hand = Obj("Hand", foreArm, 0f, 0.3f);
        // The dragon follows this point, so it moves with the hand as the arm turns.
        GameObject familiarPos = Obj("FamiliarPos", hand);

        // Shields is called twice, giving two separate shield prefabs, each with its own shard
        // prefab named from it.
        p.Add<PlayerInvincibleEffect>("_normalShields", Shields("Shields"), "_fireShields", Shields("FireShields"), "_rootRenderer", body);
        p.Add<PlayerExp>("_levelUpVFX", Prefab("LevelUpVFX").Add<VFX>());
        p.Add<PlayerController>("_acceleration", 20f, "_decceleration", 30f, "_spine", spine.transform, "_head", head.transform, "_arm", arm.transform, "_foreArm", foreArm.transform, "_hand", hand.transform);
        // A cooldown of 0 lets the shield spell be used again at once.
        Spell shield = Prefab("Shield").Add<Spell>("_coolDown", 0f);
        return p.Add<PlayerBehaviour>("_maxHealth", 20, "_transformContainer", body.transform, "_objectCenter", new Vector3(0f, 1f, 0f),
            "_familiarPos", familiarPos.transform, "_playerShield", shield, "_playerItem", Obj("ItemSlot", p).Add<PlayerSpell>());
    }

    private static GameObject Shields(string name)
    {
        GameObject shields = Prefab(name, PlayerLayer);
        GameObject shell = Obj("Shell", shields);
        // Each shard flies up with a force picked between 4 and 6 and spins by up to 360 degrees
        // either way.
        PlayerShieldEffect effect = shell.Add<PlayerShieldEffect>("_anim", Anim(shell, "Open", 0.25f), "_launchDir", Vector3.up,
            "_launchForce", New<BrataVex.MinMaxFloatValue>("_min", 4f, "_max", 6f), "_debris", Prefab(name + "Shard").Add<FlyingDebris>("_randomRotation", Range(-360f, 360f)));
        // A single ring animation and a single shell, so both arrays hold one entry.
        shields.Add<PlayerShields>("_randomStartAnims", new[] { Anim(Obj("Ring", shields), "Spin", 1f) }, "_shields", new[] { effect }, "_offset", new Vector3(0f, 1f, 0f));
        return shields;
    }

    /// <summary>
    /// The touch HUD: move buttons, the shoot slider (press to aim and fire, drag to aim), the spell
    /// button, health, XP, the wave counter, banners and the pause menu.
    /// </summary>
    private static UIPlayer HudPrefab()
    {
        GameObject hud = Prefab("HUD", Gui);
        Camera cam = Obj("HUDCamera", hud).Add<Camera>();

        GameObject health = Obj("Health", hud);
        UILabel healthLabel = Label(health, "HealthLabel", "");
        // Both sliders start full at 1. The damage bar is a second slider beside the health bar.
        health.Add<UIHealthBar>("_sliderHealth", Bar<UISlider>(health, "HealthBar", 1f), "_sliderDamage", Bar<UISlider>(health, "DamageBar", 1f));
        UIHealthBarBorder border = Obj("HealthBorder", health).Add<UIHealthBarBorder>("_startColor", Color.white, "_targetColor", Color.red);
        // The border's sprite is added to its own object after the component exists, then handed
        // to it as a one-entry array.
        border.Set("_borders", new[] { border.gameObject.Add<UISprite>() });
        GameObject shake = Obj("HealthShake", health);
        shake.Add<UIHealthBarShakeAnim>("_anim", Anim(shake, "Shake", 0.3f));

        GameObject status = Obj("StatusBars", hud);
        status.Add<StatusEffectBarManager>("_cam", cam, "_background", status.Add<UISprite>(), "_heightOffset", 0.5f);
        GameObject shields = Obj("ShieldUI", hud);
        GameObject shieldBox = Obj("ShieldContainer", shields);
        UISprite shieldBar = Obj("ShieldColour", shieldBox).Add<UISprite>();
        shields.Add<PlayerShieldsUI>("_container", shieldBox, "_countDownBar", Bar<UIProgressBar>(shieldBox, "ShieldTime", 1f),
            "_shieldSprite", Obj("ShieldSprites", shieldBox).Add<PlayerShieldsUIShields>("_progBar", shieldBar, "_shieldOne", Label(shieldBox, "ShieldOne", "I"),
            "_shieldTwo", Label(shieldBox, "ShieldTwo", "II")));
        GameObject xp = Obj("XP", hud);
        // The XP bar starts empty at 0, unlike the full health bars.
        xp.Add<UIXPDisplay>("_progress", Bar<UIProgressBar>(xp, "XPBar", 0f), "_label", Label(xp, "XPLabel", ""));
        GameObject charm = Obj("Charm", hud);
        charm.Add<UIPlayerCharm>("_vfxCharm", Obj("CharmVFX", charm).Add<VFX>());

        Button left = Btn(hud, "Left", "<");
        Button right = Btn(hud, "Right", ">");
        Button spell = Btn(hud, "Spell", "Charge");
        GameObject spellBar = Obj("SpellBar", spell.gameObject);
        spellBar.Add<UISpellBar>();
        spellBar.Add<UISpellBarSpell>("_spellBarSlider", Obj("SpellCooldown", spellBar).Add<UITexture>(), "_readySprite", Obj("SpellReady", spellBar).Add<UISprite>());
        GameObject shoot = Obj("Shoot", hud);
        // The slider starts at 0.5, the middle. The slider, the shoot button and ShootSlider share
        // one object.
        ShootSlider shootSlider = shoot.Add<ShootSlider>("_slider", shoot.Add<UISlider>("value", 0.5f), "_shootButton", shoot.Add<Button>(), "_heightAdjust", 1f);
        // The idle updater works on the same ShootSlider, so it must be built after it.
        shoot.Add<ShootSliderIdleUpdate>("_shootSlider", shootSlider);
        Btn(hud, "Pause", "II").gameObject.Add<PauseButton>();

        GameObject waves = Obj("Waves", hud);
        waves.Add<UIWaveCounter>("_label", Label(waves, "WaveCount", "0"));
        waves.Add<TutorialActivate>("_sprite", waves.Add<UISprite>());
        GameObject popup = Obj("WavePopup", hud);
        popup.Add<UIWavePopup>("_label", Label(popup, "WaveTitle", ""), "_anim", Anim(popup, "Drop", 0.25f));
        GameObject countdown = Obj("Countdown", hud);
        // The countdown uses the same 0.25 second "Drop" animation as the wave popup.
        countdown.Add<UIWaveCountdown>("_label", Label(countdown, "CountdownLabel", ""), "_anim", Anim(countdown, "Drop", 0.25f));
        BossBanner(hud);

        GameObject pause = Obj("PauseMenu", hud);
        Label(pause, "PauseTitle", "Paused");
        pause.Add<MenuPause>("_continue", Btn(pause, "Continue", "Continue"), "_restart", Btn(pause, "Restart", "Restart"), "_quit", Btn(pause, "Quit", "Quit"),
            "_settings", Btn(pause, "Settings", "Settings"), "_sound", SoundCommon.MenuButtonConfirm);

        // This one sprite is both the only entry of _widgets and _bkg.
        UISprite bkg = Obj("HUDBackground", hud).Add<UISprite>();
        // Each GetComponent fetches the component added to that object above, so UIPlayer is built
        // last.
        return hud.Add<UIPlayer>("_cam", cam, "_healthUI", health.GetComponent<UIHealthBar>(), "_healthBarBorder", border, "_healthUIShake", shake.GetComponent<UIHealthBarShakeAnim>(),
            "_statusEffectUI", status.GetComponent<StatusEffectBarManager>(), "_shieldUI", shields.GetComponent<PlayerShieldsUI>(), "_healthLabel", healthLabel,
            "_spellBars", new[] { spellBar.GetComponent<UISpellBar>() }, "_xpBar", xp.GetComponent<UIXPDisplay>(), "_playerCharm", charm.GetComponent<UIPlayerCharm>(), "_spellBtn", spell, "_btnLeft", left, "_btnRight", right,
            "_btnSky", Obj("Sky", hud).Add<TouchClick>(), "_shootSlider", shootSlider, "_widgets", new[] { bkg }, "_bkg", bkg);
    }

    #endregion

    #region Prefab manager

    /// <summary>
    /// Brought in once a run by GameSpawner and kept: the factories and the scene singletons the
    /// scripts look up (enemies, bullets, sounds, damage numbers, UI objects, leaderboard options, ads).
    /// </summary>
    private static GameObject PrefabManager()
    {
        GameObject root = Prefab("GamePrefabManager");
        root.Add<EnemyFactory>();
        // The splitter creates bullets when a bullet hits an object. The enemy explosion uses
        // BulletCreateBullet with its default trigger.
        root.Add<BulletFactory>("_bounce", Prefab("BulletBounce").Add<BulletBounce>(),
            "_splitter", Prefab("BulletSplit").Add<BulletCreateBullet>("_createOn", BulletCreateBullet.CreateOn.BulletHitObject),
            "_enemyExplode", Prefab("EnemyExplode").Add<BulletCreateBullet>());
        root.Add<BulletCommonSound>("_audioHit", Sfxs("BulletHit"), "_audioHit2", Sfxs("BulletHit2"), "_audioSpawn", Sfxs("BulletSpawn"), "_audioSpawn2", Sfxs("BulletSpawn2"));
        root.Add<SoundFactory>("_songMenus", Song("MenuSong"), "_songGame", Song("GameSong"), "_songBoss", Song("BossSong"),
            "_enemyPopLight", Sfxs("Pop"), "_enemyLandLight", Sfxs("Land"), "_enemyLandHeavy", Sfxs("LandHeavy"), "_itemLand", Sfxs("ItemLand"),
            "_menuButtonConfirm", Sfx("Confirm"), "_menuButtonCancel", Sfx("Cancel"), "_heavyBoop", Sfx("HeavyBoop"), "_lightBoop", Sfx("LightBoop"));
        root.Add<LBOptions>();
        Obj("Ads", root, 0f, 8f).Add<GameAds>();

        GameObject ui = Obj("UI", root, 0, 0, Gui);
        // A size of 1 makes the UI camera 2 units tall. PopTextMgr and UIChestButtonManager are
        // given this camera.
        Camera cam = ui.Add<Camera>("orthographicSize", 1f);
        List<PopTextMgr.PopStats> pops = new List<PopTextMgr.PopStats>();
        // One PopStats per PopTextType value, each with its own prefab named "Pop" plus the
        // value's name. An enum with four values gives four prefabs.
        foreach (PopTextType type in Enum.GetValues(typeof(PopTextType)))
        {
            GameObject pop = Prefab("Pop" + type, Gui);
            // Three text pops are made up front. The label starts fully transparent, alpha 0, so
            // it stays hidden until its 0.2 second Pop animation plays.
            pops.Add(New<PopTextMgr.PopStats>("_type", type, "_initCount", 3,
                "_textPop", pop.Add<TextPopNewBS>("_label", pop.Add<UILabel>("color", new Color(1f, 1f, 1f, 0f)), "_anim", Anim(pop, "Pop", 0.2f))));
        }
        Obj("PopText", ui).Add<PopTextMgr>("_cam", cam, "_popStats", pops.ToArray());
        Obj("ChestButtons", ui).Add<UIChestButtonManager>("_cam", cam);
        Obj("UIObjects", ui).Add<UIGameObjectManager>();
        return root;
    }

    #endregion

    #region Dragons, bullets, enemies, waves

    /// <summary>
    /// Resources/FamiliarHolder: the dragons, dragon 0 first (always unlocked).
    /// </summary>
    private static GameObject FamiliarHolder(GameObject dragonMenu)
    {
        // Ember is put in the list before AddDragons adds the others, so it is dragon 0.
        List<PlayerFamiliar> familiars = new List<PlayerFamiliar> { Dragon("Ember", new Color(1f, 0.45f, 0.1f)) };
        AddDragons(familiars, dragonMenu);
        GameObject holder = Prefab("FamiliarHolder");
        holder.Add<FamiliarHolder>("_familiars", familiars.ToArray());
        return holder;
    }

    /// <summary>
    /// A dragon: its gun fires its bullet while the player shoots; its charged shot is a big
    /// piercing bullet with a cooldown.
    /// </summary>
    public static PlayerFamiliar Dragon(string name, Color col)
    {
        GameObject d = Prefab("Dragon" + name, PlayerLayer);
        GameObject body = Obj("Body", d);
        body.Add<Renderer>();
        // The body springs after the dragon's place and is knocked back by a power shot.
        FollowSpringy follow = body.Add<FollowSpringy>("_target", d.transform);
        GameObject gun = Obj("Gun", d);
        // The muzzle looks back along the fore arm, which PlayerController turns away from the aim.
        Transform muzzle = Obj("Muzzle", gun).transform;
        // A 180 degree turn about Y points the muzzle's forward backward.
        muzzle.localRotation = Quaternion.Euler(0f, 180f, 0f);
        // With 0.2 seconds between shots the gun fires up to 5 bullets a second. At speed 20 and
        // the bullets' 2 second lifetime, a bullet travels at most 40 units.
        gun.Add<Gun_Standard>("_shooter", BulletShooter.Player, "_defaultBullet", BulletPrefab(name + "Bullet", 10, 0.25f), "_spawnPoint", muzzle,
            "_fireDelay", 0.2f, "_bulletSpeed", 20f);
        // The gun object is enabled and disabled with the dragon's hitable state. The false flag
        // keeps the object when the dragon is destroyed.
        d.Add<ComponentEnablerHitableObj>("_gameObj", gun, "_destroyObjOnDestroy", false);

        GameObject charged = Prefab(name + "ChargedShot");
        // The charged shot waits 3 seconds between uses. Its icon takes the dragon's colour.
        charged.Add<Spell>("_coolDown", 3f, "_uIDisplay", Icon(name + "ChargedIcon", name + " blast", col));
        // The blast deals 50 damage with radius 1 and is not disposed on hit, so it passes through
        // enemies. At 15 speed it covers up to 30 units in its 2 seconds.
        charged.Add<SpellProjectile>("_bullet", BulletPrefab(name + "Blast", 50, 1f).Set("_disposeOnHit", false), "_launchVelocity", 15f);
        // The power shot pushes the body 3 back and 1 up. The 0.5 value sets how it returns to
        // place.
        return d.Add<PlayerFamiliar>("_gun", gun.GetComponent<Gun_Standard>(), "_chargedShot", d.Add<PlayerSpell>("_spell", charged.GetComponent<Spell>()),
            "_display", Icon(name + "Icon", name, col), "_displayLocked", Icon(name + "Locked", "Locked", Color.gray),
            "_follow", follow, "_powerShotForce", new Vector3(-3f, 1f, 0f), "_powerShotReturn", 0.5f);
    }

    /// <summary>
    /// A UISpell: the icon of a spell or dragon, with its colour and name.
    /// </summary>
    public static UISpell Icon(string prefab, string name, Color col)
    {
        GameObject icon = Prefab(prefab, Gui);
        Obj("Image", icon).Add<Renderer>();
        icon.Add<FlickerVFX>();
        // The returned UISpell keeps the colour and name. The FlickerVFX sits on the same object.
        return icon.Add<UISpell>("_col", col, "_name", name);
    }

    public static Bullet BulletPrefab(string name, int damage, float radius)
    {
        // Every bullet built here shares a stopping power of 1 and a 2 second lifetime. Only name,
        // damage and radius differ.
        return Prefab(name).Add<Bullet>("_damage", damage, "_radius", radius, "_stoppingPower", 1f, "_lifeTime", 2f);
    }

    public static EnemyFactory.EType EType(EnemyType type, Abstract_Enemy enemy, int instances)
    {
        // _initInstances is the count the factory starts with for this type.
        return New<EnemyFactory.EType>("_eType", type, "_enemy", enemy, "_initInstances", instances);
    }

    /// <summary>
    /// A weak ghost: flies in from a side at about head height and drifts side to side.
    /// </summary>
    private static Abstract_Enemy Ghost()
    {
        GameObject holder = Prefab("GhostDrift");
        // Each ghost drifts sideways at a speed between 2.5 and 3.5.
        holder.Add<BE_MoveSideToSide>("_speedX", Range(2.5f, 3.5f));
        GameObject g = Prefab("Ghost", Hitable);
        g.Add<Rigidbody2D>("gravityScale", 0f);
        g.Add<CircleCollider2D>("radius", 0.75f, "isTrigger", true);
        g.Add<Renderer>();
        // A ghost has 20 health, so two 10-damage dragon bullets or one 50-damage blast kill it.
        // It gives 5 XP.
        Abstract_Enemy enemy = g.Add<Abstract_Enemy>("_maxHealth", 20, "_deathTimer", 0.5f, "_startHeight", 5f, "_heightOffset", 1f,
            "_warpDistance", 2f, "_warpOffset", 1f, "_expAmount", 5);
        g.Add<HitableObjDamagePopup>();
        // The only behaviour, under the Default state, is whatever HitableBehaviourHolder sits on
        // the GhostDrift prefab built above.
        g.Add<HitableBehaviourManager>("_behaviours", new[] { New<HitableBehaviourContainer>("_state", HitableBehaviourState.Default,
            "_pBehaviours", new[] { holder.GetComponent<HitableBehaviourHolder>() }) });
        return enemy;
    }

    public static EnemyWave Wave(string name, params EnemySpawner[] spawners)
    {
        return Prefab(name).Add<EnemyWave>("_enemyList", spawners);
    }

    public static EnemySpawner Spawn(EnemyType type, int count, float appear, float gap)
    {
        return New<EnemySpawner>("_enemyType", type, "_totalEnemies", count, "_appearTime", appear, "_seperateTime", gap);
    }

    /// <summary>
    /// The test level's waves: two sets of two short waves and a final wave, the second set endless.
    /// </summary>
    private static void Waves()
    {
        // Ghost is registered with 4 initial instances before any wave refers to EnemyType.Ghost.
        _enemyTypes.Add(EType(EnemyType.Ghost, Ghost(), 4));
        // Two ghosts, the first at time 0 and the next 0.75 later. The final wave's three ghosts
        // at 0.5 spacing end at 1.0.
        EnemyWave small = Wave("TwoGhosts", Spawn(EnemyType.Ghost, 2, 0f, 0.75f));
        EnemyWave final = Wave("GhostSwarm", Spawn(EnemyType.Ghost, 3, 0f, 0.5f));
        // Both sets share the same small and final wave objects. Each runs 2 waves before the
        // final one.
        foreach (string set in new[] { "WavesA", "WavesB" })
        {
            _waveSets.Add(Prefab(set).Add<EnemyWaveManager>("_plEnemyWaves", new[] { small }, "_finalWave", new[] { final },
                "_numWaves", 2, "_endless", set == "WavesB"));
        }
        // The other enemy helpers add to the same lists after the test level's ghost and wave
        // sets.
        AddEnemies(_enemyTypes, _waveSets);
        AddTutorialEnemies(_enemyTypes);
        AddWorksceneEnemies(_enemyTypes);
    }

    #endregion
}
