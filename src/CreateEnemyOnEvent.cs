/*
 * Spawns a fixed batch of enemies at the host enemy's position when the host is disposed or
 * damaged, as chosen by _event. Awake flattens the configured spawner list into a jagged array of
 * enemy types and counts them. Each trigger broadcasts that count on ENEMIES_ADDED, then spawns
 * the batch at once or after _spawnDelay. The delay timer sits on one shared holder object, and a
 * level load stops it.
 */
using UnityEngine;
using BrataVex;

[RequireComponent(typeof(Abstract_Enemy))]
public class CreateEnemyOnEvent : MonoBehaviour
{
    public enum EventCreate
    {
        OnDispose,
        OnDamaged
    }

    [SerializeField]
    private MinMaxFloatValue _xVelocity;
    [SerializeField]
    private MinMaxFloatValue _yVelocity;
    [SerializeField]
    private EnemySpawner[] _enemyList;
    [SerializeField]
    private EventCreate _event;
    [SerializeField]
    private float _spawnDelay;

    private int _totalEnemies;
    private EnemyType[][] _enemiesToAdd;
    private Abstract_Enemy _host;
    private TimeDelayPlayer _tdSpawn;
    private Vector3 _spawnPos;

    /// <summary>
    /// One holder object is shared by every instance. It is created on first use and kept across
    /// scene loads, so delay timers live on it rather than on the host.
    /// </summary>
    private static GameObject _tdHolder;

    private static GameObject TDHolder
    {
        get
        {
            if (_tdHolder == null)
            {
                _tdHolder = new GameObject("TD Holder");
                DontDestroyOnLoad(_tdHolder);
            }

            return _tdHolder;
        }
    }

    private void Awake()
    {
        _host = GetComponent<Abstract_Enemy>();

        // The timer and the level-load listener exist only when the delay is positive, and
        // OnDestroy removes them under the same condition.
        if (_spawnDelay > 0)
        {
            Messenger<Levels>.AddListener(Messages.LOAD_LEVEL, OnLvlLoad);
            _tdSpawn = TimerManager.AddTimerCallBack<TimeDelayPlayer>(Spawn, TDHolder);
        }

        switch (_event)
        {
            case EventCreate.OnDispose: _host.OnObjectDisposed += OnObjectDisposed; break;
            case EventCreate.OnDamaged: _host.OnObjectDamaged += OnObjectDamaged; break;
        }

        // Two entries with TotalEnemies 3 and 2 give rows of length 3 and 2, and _totalEnemies
        // ends at 5.
        _enemiesToAdd = new EnemyType[_enemyList.Length][];

        for (int i = 0; i < _enemyList.Length; i++)
        {
            _enemiesToAdd[i] = new EnemyType[_enemyList[i].TotalEnemies];

            for (int n = 0; n < _enemiesToAdd[i].Length; n++)
            {
                // After the loops this holds every entry's count, and that total is what
                // ENEMIES_ADDED broadcasts.
                _totalEnemies++;
                _enemiesToAdd[i][n] = _enemyList[i]._enemyType;
            }
        }
    }

    private void OnDestroy()
    {
        if (_spawnDelay > 0)
        {
            Destroy(_tdSpawn);
            Messenger<Levels>.RemoveListener(Messages.LOAD_LEVEL, OnLvlLoad);
        }

        switch (_event)
        {
            case EventCreate.OnDispose: _host.OnObjectDisposed -= OnObjectDisposed; break;
            case EventCreate.OnDamaged: _host.OnObjectDamaged -= OnObjectDamaged; break;
        }
    }

    private void OnLvlLoad(Levels level)
    {
        _tdSpawn.StopDelay();
    }

    private void OnObjectDamaged(int dmg, Vector3 pos, PopTextType pType)
    {
        CreatedEnemies(pos);
    }

    private void OnObjectDisposed()
    {
        CreatedEnemies(_host.ObjectCenter);
    }

    private void CreatedEnemies(Vector3 pos)
    {
        // Spawn reads the position stored here. A new trigger overwrites it.
        _spawnPos = pos;

        Messenger<int>.Broadcast(Messages.ENEMIES_ADDED, _totalEnemies);

        if (_spawnDelay > 0)
        {
            // If a delayed batch is still pending, it is spawned now at the position just stored,
            // and then the delay restarts for the new batch.
            if (_tdSpawn.g_isRunning) Spawn();
            _tdSpawn.StartDelay(_spawnDelay);
        }
        else Spawn();
    }

    private void Spawn()
    {
        for (int i = 0; i < _enemiesToAdd.Length; i++)
        {
            for (int n = 0; n < _enemiesToAdd[i].Length; n++)
            {
                Abstract_Enemy newEnemy = EnemyFactory.Instance.GetEnemy(_enemiesToAdd[i][n]);
                newEnemy.SetPos(_spawnPos);
                // Reset runs after SetPos and before SetForce. It turns physics back on and picks
                // a random DirX for an enemy that was not warped, so the x velocity goes either
                // way.
                newEnemy.Reset();
                newEnemy.SetForce(new Vector2(_xVelocity.RandomValue * newEnemy.DirX, _yVelocity.RandomValue));
            }
        }
    }
}
