// The test level's own enemies: a zombie that drops to the floor and hops at the player, an orc that hovers and shoots at the player (golden from wave 3), and the Orc Chief, the boss of the first wave set; the boss banner of the HUD.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// A zombie joins the short waves (both sets share them), the Orc Chief and an orc end the
    /// first set, an orc joins the swarm that ends the second.
    /// </summary>
    static partial void AddEnemies(List<EnemyFactory.EType> enemies, List<EnemyWaveManager> waveSets)
    {
        GameObject fall = Prefab("EnemyFall");
        fall.Add<BE_ApplyGravity>();
        enemies.Add(EType(EnemyType.Zombie, Zombie(fall), 3));
        enemies.Add(EType(EnemyType.Orc, Orc(fall), 3));
        enemies.Add(EType(EnemyType.BossOrc, OrcChief(fall), 1));

        AddSpawner(waveSets[0]._plEnemyWaves[0], Spawn(EnemyType.Zombie, 1, 0.5f, 0.5f));
        AddSpawner(waveSets[1]._finalWave[0], Spawn(EnemyType.Orc, 1, 0f, 0.5f));
        waveSets[0]._finalWave = new[] { Wave("OrcChiefWave", Spawn(EnemyType.BossOrc, 1, 0f, 0.5f), Spawn(EnemyType.Orc, 1, 1f, 0.5f)) };
    }

    private static void AddSpawner(EnemyWave wave, EnemySpawner spawner)
    {
        wave._enemyList = new List<EnemySpawner>(wave._enemyList) { spawner }.ToArray();
    }

    /// <summary>
    /// Falls from the sky beside the screen, lands on the floor and hops at the player, turning
    /// toward it at each landing; every third landing it takes a long leap.
    /// </summary>
    private static Abstract_Enemy Zombie(GameObject fall)
    {
        GameObject hop = Prefab("ZombieHop");
        ZombieJump(hop, Range(7f, 9f), Range(3f, 4f)).Add<BE_S_Bounce>("_count", Range(3, 3), "_exitState", HitableBehaviourState.Movement_1);
        GameObject leap = Prefab("ZombieLeap");
        ZombieJump(leap, Range(11f, 12f), Range(5f, 6f)).Add<BE_S_Bounce>("_count", Range(1, 1), "_exitState", HitableBehaviourState.Default);

        GameObject body;
        GameObject z = EnemyPrefab("Zombie", 1f, out body);
        Abstract_Enemy enemy = z.Add<Abstract_Enemy>("_maxHealth", 20, "_deathTimer", 0.5f, "_startHeight", 5f, "_heightOffset", 1f,
            "_warpDistance", 1f, "_warpOffset", 0.5f, "_damage", 2, "_expAmount", 5);
        RaycastFloor feet = z.Add<RaycastFloor>("_enemy", enemy, "_rayLength", 0.3f);
        body.Add<SqueezeBounce>("_rayCastCheck", feet, "_squishTime", 0.05f, "_stretchTime", 0.1f,
            "_maxSquishScale", new Vector3(1.2f, 0.8f, 1f), "_maxStrechScale", new Vector3(0.9f, 1.1f, 1f));
        return Behaviours(enemy, fall, hop, HitableBehaviourState.Movement_1, leap);
    }

    private static GameObject ZombieJump(GameObject holder, CustomMidevik.MinMaxFloatValue height, CustomMidevik.MinMaxFloatValue length)
    {
        // Turned first, then gravity stops, then the jump: the landing handlers run in this order.
        holder.Add<BE_ChangeDirTowardsPlayer>("_turnAtBounce", true);
        holder.Add<BE_ApplyGravity>();
        holder.Add<BE_BounceOnFloor>("_jumpHeight", height, "_jumpLength", length);
        return holder;
    }

    /// <summary>
    /// Hovers side to side above the player; now and then it stops and fires two bolts that shock
    /// the player. From wave 3 it may come golden: it then crosses the screen once and drops a bag
    /// of gold if shot.
    /// </summary>
    private static Abstract_Enemy Orc(GameObject fall)
    {
        GameObject fly = Prefab("OrcFly");
        Flight(fly, Range(2.5f, 3.5f)).Add<BE_S_Timer>("_timer", Seconds(1.5f, 2.5f), "_count", Range(1, 1), "_exitState", HitableBehaviourState.Attack_1);

        GameObject body;
        GameObject o = EnemyPrefab("Orc", 1f, out body);
        Abstract_Enemy enemy = o.Add<Abstract_Enemy>("_maxHealth", 10, "_deathTimer", 0.5f, "_startHeight", 5f, "_heightOffset", 1f,
            "_warpDistance", 1.5f, "_warpOffset", 0.5f, "_expAmount", 8, "_gun", EnemyGun(body, "OrcBolt", 1));
        enemy.Gun.DefaultBullet.gameObject.Add<StatusAffectBullet>("_statusAffector", Shock("OrcShock").GetComponent<StatusAffector>());
        Renderer look = body.GetComponent<Renderer>();
        o.Add<HitableObjHitVFX>("_renderers", new[] { look });
        GameObject gold = Prefab("GoldBag", DropLayer);
        gold.Add<CircleCollider2D>("radius", 0.3f, "isTrigger", true);
        gold.Add<Drop>("_pickUpType", PickUpType.Coin);
        o.Add<GoldenEnemy>("_goldenChance", 0.5f, "_enemy", enemy, "_renderer", look, "_matGolden", new Material { name = "Golden" },
            "_drops", new[] { gold.Add<Drop_Coin>("_value", 25).GetComponent<Drop>() }, "_vfxObject", Prefab("GoldenGlow").Add<VFX>());
        return Behaviours(enemy, fall, fly, HitableBehaviourState.Attack_1, Volley("OrcShoot", Seconds(0.4f, 0.6f), 2));
    }

    /// <summary>
    /// The boss of the first wave set: a big orc pacing to and fro above the player; a few hits make
    /// it stop and fire volleys at the player. Its name and health show in the HUD's boss banner.
    /// </summary>
    private static Abstract_Enemy OrcChief(GameObject fall)
    {
        GameObject fly = Prefab("ChiefFly");
        fly.Add<BE_ChangeDirTowardsPlayer>("_minDistanceForTurn", 4f);
        Flight(fly, Range(3f, 3.5f)).Add<BE_S_OnDamaged>("_count", Range(2, 3), "_exitState", HitableBehaviourState.Attack_1);

        GameObject body;
        GameObject c = EnemyPrefab("OrcChief", 2f, out body);
        Abstract_Enemy enemy = c.Add<Abstract_Enemy>("_maxHealth", 60, "_deathTimer", 0.5f, "_startHeight", 3.5f, "_heightOffset", 0f,
            "_warpDistance", 2f, "_warpOffset", 0f, "_expAmount", 50, "_gun", EnemyGun(body, "ChiefBolt", 1));
        c.Add<EnemyBoss>("_name", "Orc Chief", "_uiColor", new Color(0.3f, 0.7f, 0.2f));
        return Behaviours(enemy, fall, fly, HitableBehaviourState.Attack_1, Volley("ChiefShoot", Seconds(0.3f, 0.4f), 3));
    }

    private static GameObject Flight(GameObject holder, CustomMidevik.MinMaxFloatValue speed)
    {
        holder.Add<BE_MoveSideToSide>("_speedX", speed);
        holder.Add<BE_HoverUpDown>("_acc", Range(3f, 4f), "_speed", Range(1f, 1.5f), "_heightOffset", 0.5f);
        return holder;
    }

    /// <summary>
    /// An attack: holds its place and fires bolts that fall onto the player, then goes back to the
    /// default behaviour.
    /// </summary>
    private static GameObject Volley(string name, BrataVex.MinMaxFloatValue every, int shots)
    {
        GameObject holder = Prefab(name);
        holder.Add<BE_StayInPosition>("_lerpSpeed", 0.25f, "_minHeight", 3f);
        holder.Add<BE_ShootPlayer>("_fireFrequency", every, "_timeToHitPlayer", Seconds(0.8f, 1f), "_customBullets", new Bullet[0]);
        holder.Add<BE_S_ExitAfterShotsFired>("_count", Range(shots, shots), "_exitState", HitableBehaviourState.Default);
        return holder;
    }

    /// <summary>
    /// An enemy's root: a trigger circle for bullets and touches over its feet, and a body (its
    /// width is the enemy's).
    /// </summary>
    private static GameObject EnemyPrefab(string name, float size, out GameObject body)
    {
        GameObject e = Prefab(name, Hitable);
        e.Add<Rigidbody2D>("gravityScale", 0f);
        e.Add<CircleCollider2D>("radius", 0.5f * size, "offset", new Vector2(0f, 0.5f * size), "isTrigger", true);
        body = Obj("Body", e, 0f, 0.5f * size);
        body.transform.localScale = Vector3.one * size;
        body.Add<Renderer>();
        return e;
    }

    private static Gun_Standard EnemyGun(GameObject body, string bullet, int damage)
    {
        return Obj("Gun", body).Add<Gun_Standard>("_shooter", BulletShooter.Enemy,
            "_defaultBullet", BulletPrefab(bullet, damage, 0.3f).Set("_velocityWorld", new Vector2(0f, -10f)));
    }

    /// <summary>
    /// The behaviour states: the default one, a second one (an attack or a move), and the fall on
    /// death.
    /// </summary>
    private static Abstract_Enemy Behaviours(Abstract_Enemy enemy, GameObject fall, GameObject main, HitableBehaviourState secondState, GameObject second)
    {
        enemy.gameObject.Add<HitableObjDamagePopup>();
        enemy.gameObject.Add<HitableBehaviourManager>("_behaviours", new[] { EnemyState(HitableBehaviourState.Default, main),
            EnemyState(secondState, second), EnemyState(HitableBehaviourState.Death, fall) });
        return enemy;
    }

    private static HitableBehaviourContainer EnemyState(HitableBehaviourState state, GameObject holder)
    {
        return New<HitableBehaviourContainer>("_state", state, "_pBehaviours", new[] { holder.GetComponent<HitableBehaviourHolder>() });
    }

    private static BrataVex.MinMaxFloatValue Seconds(float min, float max)
    {
        return New<BrataVex.MinMaxFloatValue>("_min", min, "_max", max);
    }

    /// <summary>
    /// The boss banner in the HUD: hidden until a boss comes, then its name and health bar fade in;
    /// they fade out when it dies.
    /// </summary>
    public static void BossBanner(GameObject hud)
    {
        GameObject banner = Obj("BossBanner", hud);
        GameObject box = Obj("BossContainer", banner);
        UILabel name = Label(box, "BossName", "");
        UISprite bkg = Obj("BossNameBkg", box).Add<UISprite>();
        GameObject bars = Obj("BossHealth", box);
        UIHealthBar health = bars.Add<UIHealthBar>("_sliderHealth", Bar<UISlider>(bars, "BossHealthBar", 1f), "_sliderDamage", Bar<UISlider>(bars, "BossDamageBar", 1f));
        banner.Add<UIBossDisplay>("_anim", Anim(banner, "BossDrop", 0.5f), "_label", name, "_txtBkg", bkg, "_healthBar", health,
            "_fadeObjects", new UIWidget[] { name, bkg }, "_bossContainer", box);
    }
}
