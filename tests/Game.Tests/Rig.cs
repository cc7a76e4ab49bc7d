// The objects that the in-process tests build as a designer would, and the process-wide state cleared between tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

static class Rig
{
    // Exceptions and errors that the engine caught and logged in the scripts' messages.
    public static readonly List<string> Errors = new List<string>();
    static string _prefsFile;

    // A fresh world and save file; the project's lazy singletons and run-once flags cleared; the
    // Resources that UserData loads, with no dragons.
    public static void Fresh()
    {
        Host.Reset();
        Errors.Clear();
        Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception || type == LogType.Error) Errors.Add(text + " " + stack); });
        if (_prefsFile != null) File.Delete(_prefsFile);
        _prefsFile = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", _prefsFile);
        SetStatic(typeof(UserData), "_instance", null);
        SetStatic(typeof(UserData), "_isQuitting", false);
        SetStatic(typeof(DropFactory), "_instance", null);
        SetStatic(typeof(DropFactory), "_dropsInit", false);
        SetStatic(typeof(FamiliarHolder), "_dragonColors", null);
        GameDelta.ForcePause(false);

        GameObject key = Host.CreatePrefab("ItemUserData");
        key.AddComponent<TextMesh>().text = "test-key";
        Host.RegisterResource("ItemUserData", key);
        Host.RegisterResource("AllDrops", Host.CreatePrefab("AllDrops").AddComponent<Drop_Holder>().gameObject);
        Dragons();
    }

    // The FamiliarHolder resource; UserData loads it when first used.
    public static void Dragons(params PlayerFamiliar[] dragons)
    {
        FamiliarHolder holder = Host.CreatePrefab("FamiliarHolder").AddComponent<FamiliarHolder>();
        Host.SetField(holder, "_familiars", dragons);
        Host.RegisterResource("FamiliarHolder", holder.gameObject);
    }

    static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
    }

    public static void Camera()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<GameCamera>();
    }

    // The bullet pools and helpers the player's gun draws from; the main bullet as PlayerBehaviour.Start sets it.
    public static void BulletFactory(Bullet main)
    {
        GameObject go = new GameObject("BulletFactory");
        go.SetActive(false);
        BulletFactory factory = go.AddComponent<BulletFactory>();
        factory._initBullets = new Bullet[0];
        factory._bounce = Host.CreatePrefab("Bounce").AddComponent<BulletBounce>();
        factory._splitter = Host.CreatePrefab("Splitter").AddComponent<BulletCreateBullet>();
        factory._enemyExplode = Host.CreatePrefab("EnemyExplode").AddComponent<BulletCreateBullet>();
        go.SetActive(true);
        factory.SetMainBullet(main);
    }

    public static Bullet BulletPrefab(int damage)
    {
        Bullet bullet = Host.CreatePrefab("Bullet").AddComponent<Bullet>();
        Host.SetField(bullet, "_damage", damage);
        return bullet;
    }

    // A player's dragon: its gun fires the bullet where the player faces; its charged shot has a display.
    public static PlayerFamiliar DragonPrefab(Bullet bullet)
    {
        Spell spell = Host.CreatePrefab("Charged shot").AddComponent<Spell>();
        Host.SetField(spell, "_uIDisplay", Host.CreatePrefab("Dragon display").AddComponent<UISpell>());
        GameObject go = Host.CreatePrefab("Dragon");
        PlayerSpell charged = go.AddComponent<PlayerSpell>();
        Host.SetField(charged, "_spell", spell);
        Gun_Standard gun = go.AddComponent<Gun_Standard>();
        Host.SetField(gun, "_defaultBullet", bullet);
        Host.SetField(gun, "_shooter", BulletShooter.Player);
        go.AddComponent<ComponentEnablerHitableObj>()._gameObj = go;
        PlayerFamiliar dragon = go.AddComponent<PlayerFamiliar>();
        Host.SetField(dragon, "_gun", gun);
        Host.SetField(dragon, "_chargedShot", charged);
        return dragon;
    }

    // A hovering enemy on the HitableObject layer, reset as its wave does.
    public static Abstract_Enemy Enemy(Vector3 pos, int health)
    {
        GameObject go = new GameObject("Enemy");
        go.SetActive(false);
        go.layer = LayerSelector._lHitable;
        go.transform.position = pos;
        go.AddComponent<CircleCollider2D>();
        go.AddComponent<Renderer>();
        Abstract_Enemy enemy = go.AddComponent<Abstract_Enemy>();
        enemy._maxHealth = health;
        go.SetActive(true);
        enemy.Reset();
        enemy.RigidBody.gravityScale = 0f;
        return enemy;
    }
}
