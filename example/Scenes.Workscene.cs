// The developer's work scene (Game_Workscene: the test harnesses and the error log), and what every game level shows around the play: the ground, the scenery, the sky, the fog, camera shake and enemy health bars.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    public static readonly int EnvironmentGen = LayerMask.NameToLayer("EnvironmentGen");
    public static readonly int FloorLayer = LayerMask.NameToLayer("Floor");

    // Made once by AddPresentation; every level's rows lay pooled clones of them.
    private static Renderer[] _rocks;
    private static Bullet _testBullet;

    #region Work scene

    /// <summary>
    /// The developer's bench: errors and exceptions go to Log.txt; H fires a gun, U starts a timer
    /// that loops every second, T and Y put a falling body at the mouse, the scenery tries an
    /// environment at random, and the objects on the EnvironmentGen layer (the scenery rows and
    /// what they laid) are logged at the start.
    /// </summary>
    static partial void BuildWorkscene(Level level)
    {
        GameObject.Find("Scenery").Add<RandomEnvironment>();
        if (_testBullet == null) _testBullet = BulletPrefab("TestBullet", 10, 0.25f);
        GameObject bench = Obj("Bench", null, -6f, 3f);
        bench.Add<ExceptionLogging>();
        GameObject gun = Obj("TestGun", bench);
        gun.Add<TestGun>("_gun", gun.Add<Gun_Standard>("_shooter", BulletShooter.Player, "_defaultBullet", _testBullet));
        GameObject delay = Obj("TestDelay", bench);
        delay.Add<TestDelay>();
        GameObject body = Obj("TestBody", bench, 10f, 5f);
        body.Add<Rigidbody2D>();
        body.Add<TestRigidbodyProfiler>();
        Obj("TestFindTag", bench).Add<testfindtag>();
        bench.Add<WorkbenchView>("_gun", gun.GetComponent<Gun_Standard>(), "_delay", delay, "_body", body.transform);
    }

    #endregion

    #region Presentation

    /// <summary>
    /// Once: the rocks the scenery rows lay, the health bar an enemy takes from the UI object manager
    /// while hurt (bosses show theirs in the HUD's banner), each enemy's burst of particles as it pops
    /// (silent), sparks where the player is hit, the camera shaking then, and the load screen's tip
    /// on the way to the shooting lesson.
    /// </summary>
    static partial void AddPresentation(Game game, GameObject prefabManager)
    {
        _rocks = new[] { Prefab("Rock", EnvironmentGen).Add<Renderer>(), Prefab("Boulder", EnvironmentGen).Add<Renderer>() };
        _rocks[1].transform.localScale = new Vector3(2f, 2f, 2f);
        game._playerObject.gameObject.Add<HitableShakeCamera>("_event", HitableObjectEvent.HitableEvent.OnDamaged);
        game._playerObject.gameObject.Add<FX_Hitable>("_vfxHit", Particles("PlayerHitSparks"));
        GameObject tip = Label(game._loadScreen.gameObject, "LoadTip", "Next: aim and shoot").gameObject;
        tip.SetActive(false);
        game._loadScreen.gameObject.Add<EnableOnLevelLoad>("_obj", tip, "_eOnLevel", Levels.Tutorial_2);

        GameObject bar = Prefab("EnemyHealthBar", Gui);
        UIHealthBar health = bar.Add<UIHealthBar>("_sliderHealth", Bar<UISlider>(bar, "EnemyHealth", 1f), "_sliderDamage", Bar<UISlider>(bar, "EnemyDamage", 1f));
        VFX_Scaled pop = New<VFX_Scaled>("_vfx", Particles("EnemyPop"));
        foreach (EnemyFactory.EType type in _enemyTypes)
        {
            GameObject enemy = type.Enemy.gameObject;
            enemy.Add<FX_Enemy>("_VfxExplode", pop, "_audioPop", SoundCommon.None, "_audioLand", SoundCommon.None, "_auDeath", new AudioClip[0]);
            if (enemy.GetComponent<HealthBar>() == null && enemy.GetComponent<EnemyBoss>() == null) enemy.Add<HealthBar>("_uiHealthbar", health);
        }
    }

    /// <summary>
    /// Every game level: three ground tiles on the Floor layer (their top where drops settle), laid
    /// from x -45 to 45 for the environment manager to move along with the camera once it scrolls, two rows of rocks laid as the load screen
    /// fades in, the sky that follows the scenery, the fog, and the main camera's shake.
    /// </summary>
    static partial void DressLevel(Level level)
    {
        GameObject env = Obj("Environment");
        List<Transform> tiles = new List<Transform>();
        for (int i = 0; i < 3; i++)
        {
            GameObject ground = Obj("Ground", env, 30f * (i - 1), 0f, FloorLayer);
            ground.Add<BoxCollider2D>("size", new Vector2(30f, 2f), "offset", new Vector2(0f, Drop.FLOOR_HEIGHT - 1f));
            tiles.Add(ground.transform);
        }
        env.Add<EnvironmentManager>("_length", 30f, "_environments", tiles.ToArray());

        GameObject scenery = Obj("Scenery", null, 0f, 0f, EnvironmentGen);
        EnvironmentController controller = scenery.Add<EnvironmentController>("_envStart", EnvironmentType.Rocky,
            "_environments", new[] { RockRow(scenery, "RocksNear", 2f), RockRow(scenery, "RocksFar", 8f) });
        GameObject sky = Obj("Sky");
        sky.Add<SkyboxEnvironment>("_envController", controller, "_sunnyMat", new Material { name = "Sunny" }, "_mountainsMat", new Material { name = "Mountains" },
            "_animSkybox", Anim(sky, "Clouds", 30f), "_skyBox", level.Camera.Add<Skybox>(), "_mountainEnvironments", new[] { EnvironmentType.Rocky });

        GameObject fog = Obj("Fog");
        fog.Add<SceneFogSetter>("_mobile", fog.Add<RenderSettingsComponent>("fog", true, "fogColor", new Color(0.7f, 0.75f, 0.8f), "fogDensity", 0.02f),
            "_standalone", fog.Add<RenderSettingsComponent>("fog", true, "fogColor", new Color(0.7f, 0.75f, 0.8f), "fogDensity", 0.01f));
        level.Camera.Add<CameraShake>();
    }

    /// <summary>
    /// A row of rocks on the ground from x -30 to 30, at a depth behind the play.
    /// </summary>
    private static EnvironmentGenerator RockRow(GameObject scenery, string name, float depth)
    {
        GameObject row = Obj(name, scenery);
        row.transform.localPosition = new Vector3(-30f, Drop.FLOOR_HEIGHT, depth);
        return row.Add<EnvironmentGenerator>("_end", Obj(name + "End", row, 60f, 0f).transform,
            "_rocky", New<EnvironmentGenerator.Environment>("_distance", new Vector2(1f, 3f), "_yRotation", Vector2.zero, "_objects", _rocks));
    }

    #endregion
}

/// <summary>
/// What the editor's scene view and inspector show the developer at the bench, written to the
/// log: each shot, each pass of the looping timer, and the body each time it is put where gravity
/// would not take it.
/// </summary>
public class WorkbenchView : MonoBehaviour
{
    public Gun_Abstract _gun;
    public GameObject _delay;
    public Transform _body;

    private TimeDelay _timer;
    private bool _running;
    private float _elapsed;
    private int _laps;
    private Vector3 _bodyPos;

    void Awake()
    {
        _gun.OnShotFired += OnShot;
    }

    void OnDestroy()
    {
        _gun.OnShotFired -= OnShot;
    }

    void Start()
    {
        _timer = _delay.GetComponent<TimeDelay>();
        _bodyPos = _body.position;
    }

    void OnShot()
    {
        Debug.Log("TestGun fired " + _gun.DefaultBullet.name + " from " + _gun.SpawnPoint.position);
    }

    void LateUpdate()
    {
        if (_timer.g_isRunning && (!_running || _timer.g_timer < _elapsed))
            Debug.Log(_running ? "TestDelay looped: " + ++_laps + " s" : "TestDelay started");
        _running = _timer.g_isRunning;
        _elapsed = _timer.g_timer;

        Vector3 p = _body.position;
        if (p.x != _bodyPos.x || p.y > _bodyPos.y) Debug.Log("TestBody moved to " + p);
        _bodyPos = p;
    }
}
