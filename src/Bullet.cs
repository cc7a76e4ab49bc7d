using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A pooled projectile. Spawn sets it flying; each frame it moves on gameplay time, hits what
/// Physics2D finds on its shooter's collision layer and hands the hit to the target's
/// DamageReceiver. Dispose returns it to its pool. Damage, size, crits and the other bullet stats
/// come from its BonusStats when they are applied.
/// </summary>
public class Bullet : MonoBehaviour
{
	#region Members
	/// <summary>
	/// Shortest cast length, so slow or stopped bullets still detect contact.
	/// </summary>
	protected const float MIN_DISTANCE_RAY = 0.05f;
	/// <summary>
	/// Every bullet flies at this depth.
	/// </summary>
	private const float BULLET_DEPTH = -8f;
	/// <summary>
	/// A crit deals double damage before the CritMultiplier stat adds its percent.
	/// </summary>
	private const float CRIT_MULTIPLIER = 2f;
	/// <summary>
	/// A lethal shot deals enough damage to kill anything it hits.
	/// </summary>
	private const int LETHAL_DAMAGE = 999999;
	/// <summary>
	/// An exploding bullet hits everything within this distance past its radius.
	/// </summary>
	private const float EXPLODE_RADIUS = 2f;
	/// <summary>
	/// Stands in for a bullet without stats, so readers of BonusStats always get a set of zeros.
	/// </summary>
	private static readonly StatBonus NO_BONUS = new StatBonus();

	/// <summary>
	/// Player shots that count for accuracy, and the first target each of them hits.
	/// </summary>
	public static event Action OnBulletAccuracyShot;
	public static event Action OnBulletAccuracyHit;

	public event Action OnBulletSpawned;
	public event Action OnBulletDisposed;
	/// <summary>
	/// A surface was hit (floor or blocker), with the hit point.
	/// </summary>
	public event Action<Vector3> OnBulletHit;
	public event Action<Hitable_Obj> OnBulletHitTarget;

	[SerializeField]
	private BulletType _bulletType = BulletType.Normal;
	[SerializeField]
	private float _radius = 0.25f;
	[SerializeField]
	private int _damage = 10;
	[SerializeField]
	private float _stoppingPower = 5f;
	[SerializeField]
	private float _lifeTime = 2f;
	/// <summary>
	/// World acceleration per second, for example gravity with a negative y.
	/// </summary>
	[SerializeField]
	private Vector2 _velocityWorld;
	/// <summary>
	/// Off for bullets that pass through what they hit (gas, explosions) or that
	/// BulletDisposeAfterHits disposes.
	/// </summary>
	[SerializeField]
	private bool _disposeOnHit = true;
	/// <summary>
	/// Passive bullets push without damaging.
	/// </summary>
	[SerializeField]
	private bool _isPassive;
	[SerializeField]
	private bool _pushFromCenter;

	protected Vector2 _velocity;
	protected int _collisionLayer;

	private TimeDelayPlayer _tdLife;
	private TimeDelayPlayer _tdIgnore;

	private StatBonus _bonusStats;
	private bool _applyBonusStats = true;
	private BulletShooter _shooter;
	private BulletDamageType _dmgType;

	private float _bulletRadius;
	private int _bulletDamage;
	private float _bulletStoppingPower;
	private float _spawnSpeed;
	private Vector3 _prevPosition;

	private bool _isSpawned;
	private bool _countShot;
	private bool _hasHitTarget;
	private int _pierceLeft;
	private int _pierceBonus;
	private int _explodeChance;

	private float _customRadius = -1f;
	private int _customDamage = -1;
	private float _customStoppingPower = -1f;

	private List<Hitable_Obj> _damagedObjects = new List<Hitable_Obj>();
	private List<Hitable_Obj> _ignoredObjects = new List<Hitable_Obj>();
	private List<Hitable_Obj> _ignoreTimed = new List<Hitable_Obj>();
	private List<Hitable_Obj> _explodedObjects = new List<Hitable_Obj>();
	private List<Collider2D> _hitSurfaces = new List<Collider2D>();
	#endregion

	#region Unity
	protected virtual void Awake()
	{
		_tdLife = TimerManager.AddTimerCallBack<TimeDelayPlayer>(Dispose, gameObject);
		_tdIgnore = TimerManager.AddTimerCallBack<TimeDelayPlayer>(IgnoreComplete, gameObject);
		_bulletRadius = _radius;
	}

	protected virtual void OnDisable()
	{
		// Any disable ends the flight, including a level load that pools the bullet mid-air.
		_isSpawned = false;
		_tdLife.StopDelay();
		_tdIgnore.StopDelay();
		_damagedObjects.Clear();
		_ignoredObjects.Clear();
		_ignoreTimed.Clear();
		_hitSurfaces.Clear();
	}

	private void Update()
	{
		// Nothing moves or hits while gameplay time stands still.
		if (_isSpawned && GameDelta.g_playerDTime > 0)
		{
			_prevPosition = transform.position;
			Move();
		}
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// Starts the bullet at pos with velocity. The shooter picks what it can hit: player bullets
	/// hit HitableObjects, enemy bullets the player and blockers. countShot false keeps secondary
	/// bullets (gas, explosions, child bullets, drops) out of the player's accuracy.
	/// </summary>
	public void Spawn(Vector3 pos, Vector2 velocity, BulletShooter shooter, bool countShot = true)
	{
		_shooter = shooter;
		_collisionLayer = shooter == BulletShooter.Player ? LayerSelector._bulletLMHitable : LayerSelector._bulletLMFPlayer;
		_velocity = velocity;
		_spawnSpeed = velocity.magnitude;

		transform.position = new Vector3(pos.x, pos.y, BULLET_DEPTH);
		_prevPosition = transform.position;

		ApplyStats();

		_countShot = countShot && shooter == BulletShooter.Player;
		_hasHitTarget = false;
		_hitSurfaces.Clear();
		_isSpawned = true;
		_tdLife.StartDelay(_lifeTime);

		if (_countShot && OnBulletAccuracyShot != null)
			OnBulletAccuracyShot();

		// Listeners set up first (mesh, trail, VFX), so a hit at the spawn point finds them ready.
		if (OnBulletSpawned != null)
			OnBulletSpawned();

		if (_isSpawned)
			CheckCollisionsOnSpawn(_bulletRadius);
	}

	/// <summary>
	/// Raises OnBulletDisposed while the bullet still holds its position and hits, then disables
	/// it, which returns it to its pool. Only the first call counts.
	/// </summary>
	public void Dispose()
	{
		if (_isSpawned)
		{
			_isSpawned = false;
			_tdLife.StopDelay();

			if (OnBulletDisposed != null)
				OnBulletDisposed();

			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Back to the prefab radius, for a pooled bullet being reused.
	/// </summary>
	public void InitSize()
	{
		_bulletRadius = _radius;
	}

	/// <summary>
	/// Overrides the prefab's radius, damage and stopping power for the next Spawn only. A value
	/// below 0 keeps the prefab's.
	/// </summary>
	public void SetCustomBullet(float radius, int damage, int stoppingPower)
	{
		_customRadius = radius;
		_customDamage = damage;
		_customStoppingPower = stoppingPower;
	}

	/// <summary>
	/// Gives the bullet its stats. With applyBonus false it carries them (for bounces, splits,
	/// status effects) but keeps its own damage, size and stopping power.
	/// </summary>
	public void SetBonusBulletStats(StatBonus stats, bool applyBonus = true)
	{
		_bonusStats = stats;
		_applyBonusStats = applyBonus;
	}

	/// <summary>
	/// The bullet skips these objects for ignoreTime seconds, so a bullet born on a target does not
	/// hit it again at once. With passOn they also join DamagedObjects, so bullets made from this
	/// one skip them too.
	/// </summary>
	public void AddToDamagedObjects(List<Hitable_Obj> objects, float ignoreTime, bool passOn = true)
	{
		List<Hitable_Obj> list = passOn ? _damagedObjects : _ignoredObjects;
		for (int i = 0; i < objects.Count; i++)
		{
			if (!list.Contains(objects[i]))
			{
				list.Add(objects[i]);
				_ignoreTimed.Add(objects[i]);
			}
		}
		_tdIgnore.StartDelay(ignoreTime);
	}
	#endregion

	#region Movement and Hits
	/// <summary>
	/// One step on gameplay time: hits whatever overlaps the bullet where the step ends (a falling
	/// bullet also checks the floor along the step), then moves there.
	/// </summary>
	protected virtual void Move()
	{
		Vector2 pos = transform.position;
		Vector2 endPos = pos + _velocity * GameDelta.g_playerDTime;

		HitOverlaps(endPos, _bulletRadius, false);

		if (_isSpawned && _velocity.y < 0)
		{
			float distance = Vector2.Distance(endPos, pos);
			if (distance < MIN_DISTANCE_RAY)
				distance = MIN_DISTANCE_RAY;
			RaycastHit2D r = Physics2D.Raycast(pos, _velocity, distance, LayerSelector._bulletLMFloor);
			if (r)
				HitObject(r.collider, r.point, false);
		}

		if (UpdateVelocty)
			_velocity += VelocityWorld * GameDelta.g_playerDTime;

		transform.position = new Vector3(endPos.x, endPos.y, BULLET_DEPTH);
	}

	/// <summary>
	/// Hits what already overlaps the bullet where it appears.
	/// </summary>
	protected virtual void CheckCollisionsOnSpawn(float radius)
	{
		HitOverlaps(transform.position, radius, true);
	}

	private void HitOverlaps(Vector2 pos, float radius, bool onSpawn)
	{
		Collider2D[] cols = Physics2D.OverlapCircleAll(pos, radius, _collisionLayer);
		for (int i = 0; i < cols.Length && _isSpawned; i++)
		{
			HitObject(cols[i], pos, onSpawn);
		}
	}

	/// <summary>
	/// A collider with a DamageReceiver is a target: it takes the bullet once. Anything else is a
	/// surface (floor, blocker), hit once and ending the bullet unless it passes through; at the
	/// spawn point surfaces are left alone, so a bullet born against a wall still flies.
	/// </summary>
	protected void HitObject(Collider2D col, Vector2 point, bool onSpawn)
	{
		if (!_isSpawned || col == null)
			return;

		DamageReceiver receiver = col.GetComponent<DamageReceiver>();
		if (receiver != null && receiver.Host != null)
		{
			HitTarget(receiver, point);
		}
		else if (!onSpawn && !_hitSurfaces.Contains(col))
		{
			_hitSurfaces.Add(col);

			if (OnBulletHit != null)
				OnBulletHit(point);

			if (_disposeOnHit)
				Dispose();
		}
	}

	private void HitTarget(DamageReceiver receiver, Vector2 point)
	{
		Hitable_Obj target = receiver.Host;
		if (_damagedObjects.Contains(target) || _ignoredObjects.Contains(target))
			return;

		// Recorded before the events, so bullets made on this hit already skip the target.
		_damagedObjects.Add(target);
		receiver.BulletDamageReceived(this, point);

		if (_countShot && !_hasHitTarget)
		{
			_hasHitTarget = true;
			if (OnBulletAccuracyHit != null)
				OnBulletAccuracyHit();
		}

		if (OnBulletHitTarget != null)
			OnBulletHitTarget(target);

		// A listener may have disposed the bullet (BulletDisposeAfterHits).
		if (!_isSpawned)
			return;

		if (_explodeChance > UnityEngine.Random.Range(0, 100))
			Explode(point, target);

		// BulletWall lets the bullet pass through that many targets, each adding BulletWallBonus
		// percent to its damage.
		if (_pierceLeft > 0)
		{
			_pierceLeft--;
			_bulletDamage += Mathf.RoundToInt(_bulletDamage * _pierceBonus / 100f);
		}
		else if (_disposeOnHit)
		{
			Dispose();
		}
	}

	/// <summary>
	/// Deals the bullet's damage to every other target around the hit point.
	/// </summary>
	private void Explode(Vector2 point, Hitable_Obj target)
	{
		_explodedObjects.Clear();
		_explodedObjects.Add(target);

		Collider2D[] cols = Physics2D.OverlapCircleAll(point, EXPLODE_RADIUS + _bulletRadius, _collisionLayer);
		for (int i = 0; i < cols.Length; i++)
		{
			DamageReceiver receiver = cols[i].GetComponent<DamageReceiver>();
			if (receiver != null && receiver.Host != null && !_explodedObjects.Contains(receiver.Host))
			{
				_explodedObjects.Add(receiver.Host);
				receiver.ReceiveDamage(_bulletDamage, PopTextType.Damage);
			}
		}
	}

	private void IgnoreComplete()
	{
		for (int i = 0; i < _ignoreTimed.Count; i++)
		{
			_damagedObjects.Remove(_ignoreTimed[i]);
			_ignoredObjects.Remove(_ignoreTimed[i]);
		}
		_ignoreTimed.Clear();
	}
	#endregion

	#region Stats
	/// <summary>
	/// Works out this flight's radius, damage and stopping power: custom values or the prefab's,
	/// then the bonus stats when applied. Crit and lethal are rolled here, once per bullet.
	/// </summary>
	private void ApplyStats()
	{
		_bulletRadius = _customRadius >= 0 ? _customRadius : _radius;
		float damage = _customDamage >= 0 ? _customDamage : _damage;
		_bulletStoppingPower = _customStoppingPower >= 0 ? _customStoppingPower : _stoppingPower;

		// Custom values last one flight, so a reused bullet starts from the prefab again.
		_customRadius = -1f;
		_customDamage = -1;
		_customStoppingPower = -1f;

		_dmgType = BulletDamageType.Normal;
		_pierceLeft = 0;
		_pierceBonus = 0;
		_explodeChance = 0;

		if (_applyBonusStats)
		{
			StatBonus stats = BonusStats;

			// Percent stats: 50 makes the bullet 1.5 times as big, as hard-pushing, as damaging.
			_bulletRadius *= stats.GetStat(StatType.BulletRadius).ValuePercent;
			_bulletStoppingPower *= stats.GetStat(StatType.StoppingPower).ValuePercent;
			damage *= stats.GetStat(StatType.BonusBulletDamage).ValuePercent;

			// Chances are in percent. Lethal wins over crit.
			if (damage > 0)
			{
				if (stats.GetStat(StatType.LethalShot).Value > UnityEngine.Random.Range(0, 100))
				{
					_dmgType = BulletDamageType.Lethal;
					damage = LETHAL_DAMAGE;
				}
				else if (stats.GetStat(StatType.CritChance).Value + stats.GetStat(StatType.BonusBulletCrit).Value > UnityEngine.Random.Range(0, 100))
				{
					_dmgType = BulletDamageType.Crit;
					damage *= CRIT_MULTIPLIER * stats.GetStat(StatType.CritMultiplier).ValuePercent;
				}
			}

			_pierceLeft = stats.GetStat(StatType.BulletWall).Value;
			_pierceBonus = stats.GetStat(StatType.BulletWallBonus).Value;
			_explodeChance = stats.GetStat(StatType.BulletExplode).Value;
		}

		_bulletDamage = Mathf.RoundToInt(damage);
	}
	#endregion

	#region Getters
	/// <summary>
	/// Never null: a bullet without stats reads a set of zeros.
	/// </summary>
	public StatBonus BonusStats
	{
		get { return _bonusStats != null ? _bonusStats : NO_BONUS; }
		set
		{
			_bonusStats = value;
			_applyBonusStats = true;
		}
	}

	public List<Hitable_Obj> DamagedObjects { get { return _damagedObjects; } }

	public BulletShooter BulletShooter { get { return _shooter; } }
	public BulletDamageType BulletDmgType { get { return _dmgType; } }
	public BulletType g_bulletType { get { return _bulletType; } }

	public Vector3 Position { get { return transform.position; } }
	public Vector3 PrevPositon { get { return _prevPosition; } }

	public Vector2 g_velocity { get { return _velocity; } }
	public Vector2 VelocityWorld { get { return _velocityWorld; } }
	public float SpawnSpeed { get { return _spawnSpeed; } }
	protected bool UpdateVelocty { get { return _velocityWorld != Vector2.zero; } }

	public float g_bulletRadius { get { return _bulletRadius; } }
	public float g_bulletInitRadius { get { return _radius; } }
	public int g_bulletDamage { get { return _bulletDamage; } }
	public float g_stoppingPower { get { return _bulletStoppingPower; } }
	public bool g_pushFromCenter { get { return _pushFromCenter; } }
	public bool IsPassive { get { return _isPassive; } }

	public float LifetTime { get { return _lifeTime; } }
	public float g_lifePercent { get { return _tdLife.g_percentComplete; } }

	/// <summary>
	/// On screen, with the radius as margin. True when there is no game camera.
	/// </summary>
	public bool g_isVisible
	{
		get
		{
			GameCamera cam = GameCamera.Instance;
			if (cam == null)
				return true;

			Vector3 pos = transform.position;
			return pos.x > cam.MinX - _bulletRadius && pos.x < cam.MaxX + _bulletRadius
				&& pos.y > cam.BorderMin.y - _bulletRadius && pos.y < cam.BorderMax.y + _bulletRadius;
		}
	}
	#endregion
}
