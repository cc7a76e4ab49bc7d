/*
 * GameStats holds one int per GameStatType, plus a name, a dragon index and a version.
 * PlayerGameStats fills one GameStats per run from player, bullet, enemy and message events, and
 * publishes it through OnPlayerStats. OnPlayerStart clears the counters and decides whether the
 * run may be sent. PlayerDeath, app quit and destruction all go through OnSaveScore, where
 * _statsSent lets only the first call per run publish. Pausing disables the component, so game
 * time grows in Update only while play runs.
 */
using UnityEngine;

public class GameStats
{
    /// <summary>
    /// Arrays are indexed by (int)stat, so the enum values must run from 0 to NUM_STATS - 1.
    /// </summary>
    public static readonly int NUM_STATS = System.Enum.GetNames(typeof(GameStatType)).Length;

    int[] _gStats;

    string _name;
    int _dragonNum;
    int _version;

    bool _isSet;

    public int Version { get { return _version; } }
    public bool IsSet { get { return _isSet; } }
    public string Name { get { return _name; } }
    public int DragonNum { get { return _dragonNum; } }
    /// <summary>
    /// Returns the live array, so writes through it change this object's counts; PlayerGameStats
    /// updates its stats this way.
    /// </summary>
    public int[] Stats { get { return _gStats; } }

    public GameStats()
    {
        _gStats = new int[NUM_STATS];
        Reset();
    }

    public void AddStat(GameStatType stat, int addAmnt)
    {
        _gStats[(int)stat] += addAmnt;
    }

    public void SetStat(GameStatType stat, int value)
    {
        _gStats[(int)stat] = value;
    }

    public int GetStat(GameStatType stat)
    {
        return _gStats[(int)stat];
    }

    public void SetName(string n)
    {
        _isSet = true;
        _name = n;
    }

    public void SetVersion(int v)
    {
        _version = v;
    }

    /// <summary>
    /// Indexes outside 0 to the familiar count minus one fall back to 0.
    /// </summary>
    public void SetDragon(int d)
    {
        if (d < 0 || d >= UserData.Instance.FamiliarHolder.Familiars.Length)
            d = 0;

        _dragonNum = d;
    }

    /// <summary>
    /// IsSet turns true again only through SetName; the version is left as it is.
    /// </summary>
    public void Reset()
    {
        _isSet = false;
        _name = string.Empty;
        _dragonNum = 0;
        for (int i = 0, count = NUM_STATS; i < count; i++)
            _gStats[i] = 0;
    }
}

[RequireComponent(typeof(PlayerBehaviour))]
public class PlayerGameStats : MonoBehaviour
{
    public static event System.Action<PlayerGameStats> OnPlayerStats;

    GameStats _stats;
    float _gameTime;

    bool _statsSent;

    int _bestStreak;

    bool _tutorialComplete;

    void Awake()
    {
        // OnGamePause toggles enabled, which stops and restarts Update's time counting.
        GameDelta.OnPaused += OnGamePause;
        Messenger.AddListener(Messages.CHEST_BOUGHT, OnChestBought);

        PlayerBehaviour player = GetComponent<PlayerBehaviour>();
        player.OnSaveStats += PlayerDeath;
        player.OnEnemyKill += OnKill;
        player.OnCashPickedUp += OnCashPickup;
        player.OnItemPickedUp += OnItemPickedUp;
        player.OnPlayerStart += OnPlayerStart;
        player.OnObjectDamaged += OnObjDmg;
        player.OnPowerShot += OnPowerShot;

        Bullet.OnBulletAccuracyShot += OnBulletFired;
        Bullet.OnBulletAccuracyHit += OnBulletHit;

        GoldenEnemy.OnGoldenEnemyKilled += GoldenEnemyKilled;
        Messenger.AddListener(Messages.BOSS_KILLED, OnBossKilled);

        _stats = new GameStats();

        // Quitting the app sends the run's stats, and erasing data clears the counters.
        UserData.OnAppQuit += OnSaveScore;
        UserData.OnDataErased += Init;
        UserData.Instance.TotalAttributes.AddStatListener(StatType.Familiar, OnFamiliarFound);
    }

    void OnDestroy()
    {
        GameDelta.OnPaused -= OnGamePause;
        Messenger.RemoveListener(Messages.CHEST_BOUGHT, OnChestBought);

        PlayerBehaviour player = GetComponent<PlayerBehaviour>();
        player.OnSaveStats -= PlayerDeath;
        player.OnEnemyKill -= OnKill;
        player.OnCashPickedUp -= OnCashPickup;
        player.OnItemPickedUp -= OnItemPickedUp;
        player.OnPlayerStart -= OnPlayerStart;
        player.OnObjectDamaged -= OnObjDmg;
        player.OnPowerShot -= OnPowerShot;

        Bullet.OnBulletAccuracyShot -= OnBulletFired;
        Bullet.OnBulletAccuracyHit -= OnBulletHit;

        GoldenEnemy.OnGoldenEnemyKilled -= GoldenEnemyKilled;
        Messenger.RemoveListener(Messages.BOSS_KILLED, OnBossKilled);

        UserData.OnAppQuit -= OnSaveScore;
        UserData.OnDataErased -= Init;

        // While the app is quitting, UserData is not touched here. Otherwise the familiar listener
        // is removed and the run is sent if it has not been already.
        if (!UserData.IsQuitting)
        {
            UserData.Instance.TotalAttributes.RemoveStatListener(StatType.Familiar, OnFamiliarFound);
            OnSaveScore();
        }
    }

    void Update()
    {
        // OnSaveScore stores this as minutes, rounded: 170 becomes 2.83, which rounds to 3.
        _gameTime += GameDelta.g_playerDTime;
    }

    void OnGamePause(bool pause)
    {
        enabled = !pause;
    }

    void PlayerDeath()
    {
        // Record da stats
        _stats.Stats[(int)GameStatType.Deaths] = UserData.Instance.GetDragonStat(GameStatType.Deaths, UserData.Instance.StartingDragon) + 1;
        OnSaveScore();
    }

    void OnSaveScore()
    {
        // Nothing is sent until the tutorial option reached 6 at run start, and only once per run
        // after that.
        if (!_statsSent && _tutorialComplete)
        {
            _statsSent = true;

            // NoDmgKillStreak holds the running streak until here; after this it is overwritten with
            // the best streak of the session.
            UpdateKillStreak();

            _stats.Stats[(int)GameStatType.NoDmgKillStreak] = _bestStreak;
            // GamesPlayed is the starting dragon's stored count plus this run, like Deaths.
            _stats.Stats[(int)GameStatType.GamesPlayed] = UserData.Instance.GetDragonStat(GameStatType.GamesPlayed, UserData.Instance.StartingDragon) + 1;
            _stats.Stats[(int)GameStatType.GameTime] = Mathf.RoundToInt(_gameTime / 60f);
            _stats.Stats[(int)GameStatType.Waves] = EnemyManager.WaveNum;

            // Listeners get this component and read the values through GetStat.
            if (OnPlayerStats != null)
                OnPlayerStats(this);
        }
    }

    void OnChestBought()
    {
        _stats.Stats[(int)GameStatType.ChestsBought]++;
    }

    void OnBulletHit()
    {
        _stats.Stats[(int)GameStatType.BulletHit]++;
    }

    void OnBulletFired()
    {
        _stats.Stats[(int)GameStatType.BulletFired]++;
    }

    void GoldenEnemyKilled()
    {
        _stats.Stats[(int)GameStatType.GoldenEnemiesKilled]++;
    }

    void OnBossKilled()
    {
        _stats.Stats[(int)GameStatType.BossesKilled]++;
    }

    void OnKill()
    {
        _stats.Stats[(int)GameStatType.Kills]++;
        // NoDmgKillStreak counts kills since the last time damage was taken.
        _stats.Stats[(int)GameStatType.NoDmgKillStreak]++;
    }

    void OnCashPickup(int cash, Vector3 pos)
    {
        _stats.Stats[(int)GameStatType.Cash] += cash;
    }

    void OnItemPickedUp()
    {
        _stats.Stats[(int)GameStatType.Items]++;
    }

    void OnPlayerStart()
    {
        // _statsSent is reset here, so each run can be sent once.
        _tutorialComplete = UserData.Instance.GetPlayerOption(UserData.Instance.PlayerSelected, DataOptions.Tutorial) == 6;
        _statsSent = false;
        Init();
    }

    void OnObjDmg(int dmg, Vector3 pos, PopTextType pType)
    {
        // The current streak is folded into the best before it is cleared. Example: 4 kills, a
        // hit, then 6 kills and a save gives a best of 6.
        UpdateKillStreak();
        _stats.Stats[(int)GameStatType.NoDmgKillStreak] = 0;
        _stats.Stats[(int)GameStatType.DamageTaken] += dmg;
    }

    void OnPowerShot()
    {
        _stats.Stats[(int)GameStatType.PowerShots]++;
    }

    /// <summary>
    /// Each Familiar stat change counts as one dragon found, whatever its value.
    /// </summary>
    void OnFamiliarFound(int value, int id)
    {
        _stats.Stats[(int)GameStatType.DragonsFound]++;
    }

    /// <summary>
    /// Clears counters and time, but not _statsSent or _tutorialComplete. It also runs when user
    /// data is erased.
    /// </summary>
    void Init()
    {
        for (int i = 0; i < _stats.Stats.Length; i++)
            _stats.Stats[i] = 0;
        _gameTime = 0;
        _bestStreak = 0;

    }

    void UpdateKillStreak()
    {
        int streak = _stats.Stats[(int)GameStatType.NoDmgKillStreak];

        if (_bestStreak < streak)
            _bestStreak = streak;
    }

    public int GetStat(GameStatType stat)
    {
        return _stats.Stats[(int)stat];
    }
}
