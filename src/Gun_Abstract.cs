using UnityEngine;
using System;

/// <summary>
/// A gun on the player's familiar or an enemy. Shoot fires on a repeating TimeDelayPlayer at the
/// gun's fire rate; FireBullet fires once. Bullets leave SpawnPoint along its forward direction
/// (the direction AimLine draws). Subclasses decide the pattern each trigger pull fires.
/// </summary>
public abstract class Gun_Abstract : MonoBehaviour
{
	#region Members
	/// <summary>
	/// Once per trigger pull, however many bullets it fires.
	/// </summary>
	public event Action OnShotFired;
	/// <summary>
	/// Continuous fire starts (true) or stops (false).
	/// </summary>
	public event Action<bool> OnGunFiring;

	[SerializeField]
	private Transform _spawnPoint;
	[SerializeField]
	private Bullet _defaultBullet;
	[SerializeField]
	private BulletShooter _shooter = BulletShooter.Enemy;
	/// <summary>
	/// Seconds between shots while firing.
	/// </summary>
	[SerializeField]
	private float _fireDelay = 0.25f;
	[SerializeField]
	private float _bulletSpeed = 20f;

	private TimeDelayPlayer _tdFire;
	private StatBonus _attributes;
	private bool _saveBulletStats;
	private bool _isFiring;
	private Bullet _fireBullet;
	private bool _hasCustomVelocity;
	private Vector2 _customVelocity;
	#endregion

	#region Unity
	protected virtual void Awake()
	{
		_tdFire = TimerManager.AddTimerCallBack<TimeDelayPlayer>(OnFireDelay, gameObject);
		_fireBullet = _defaultBullet;
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// Starts or stops continuous fire with the default bullet. With restart true a start fires at
	/// once unless the last shot is too recent, in which case the shot comes when the interval
	/// ends. With restart false (unfreezing) the bullet in use is kept and the first shot waits a
	/// full interval.
	/// </summary>
	public void Shoot(bool on, bool restart = true)
	{
		if (on && restart)
			_fireBullet = _defaultBullet;

		SetFiring(on, restart);
	}

	/// <summary>
	/// Starts or stops continuous fire with a custom bullet.
	/// </summary>
	public void Shoot(bool on, Bullet custom)
	{
		if (on)
			_fireBullet = custom;

		SetFiring(on, true);
	}

	public void FireBullet()
	{
		FireBullet(_defaultBullet);
	}

	/// <summary>
	/// One trigger pull with bullet, aimed along SpawnPoint or at the CustomVelocity set for it.
	/// </summary>
	public void FireBullet(Bullet bullet)
	{
		Vector2 velocity;
		if (_hasCustomVelocity)
		{
			velocity = _customVelocity;
			_hasCustomVelocity = false;
		}
		else
		{
			Vector2 dir = SpawnPoint.forward;
			if (dir.sqrMagnitude <= 0)
				dir = SpawnPoint.right;
			velocity = dir.normalized * BulletSpeed;
		}

		Fire(bullet, velocity);

		if (OnShotFired != null)
			OnShotFired();
	}

	/// <summary>
	/// Bullet stats from the player's totals. They are read at every shot, so changes during the
	/// run (ShieldAdrenaline's fire rate) take effect at once.
	/// </summary>
	public void ApplyAttributes(StatBonus attributes)
	{
		_attributes = attributes;
	}
	#endregion

	#region Firing
	/// <summary>
	/// Fires this trigger pull's bullets; SpawnBullet fires each one.
	/// </summary>
	protected abstract void Fire(Bullet bullet, Vector2 velocity);

	/// <summary>
	/// Takes a bullet from its pool and spawns it at SpawnPoint. The player's default bullet comes
	/// from BulletFactory, which adds the split and bounce helpers. Bullets carry the gun's stats
	/// only when SaveBulletStats is set; enemy bullets carry none.
	/// </summary>
	protected Bullet SpawnBullet(Bullet bullet, Vector2 velocity)
	{
		Bullet b;
		if (_saveBulletStats && _attributes != null && bullet == _defaultBullet && BulletFactory.Instance != null)
		{
			b = BulletFactory.Instance.GetMainBullet(_attributes);
		}
		else
		{
			b = GameObjectFactory.GetObjectInstance(bullet.gameObject, true).GetComponent<Bullet>();
			b.InitSize();
			b.BonusStats = _saveBulletStats ? _attributes : null;
		}

		b.Spawn(SpawnPoint.position, velocity, _shooter);
		return b;
	}

	private void SetFiring(bool on, bool restart)
	{
		bool changed = _isFiring != on;
		_isFiring = on;

		// Raised before the first shot, while TDRunning still tells whether this is a fresh burst.
		if (changed && OnGunFiring != null)
			OnGunFiring(on);

		if (on && !_tdFire.g_isRunning)
		{
			if (restart)
				OnFireDelay();
			else
				_tdFire.StartDelay(FireDelay);
		}
	}

	/// <summary>
	/// The interval ended: fire again while firing. When fire has stopped the timer stays off, so
	/// the next start may fire at once.
	/// </summary>
	private void OnFireDelay()
	{
		if (_isFiring)
		{
			FireBullet(_fireBullet != null ? _fireBullet : _defaultBullet);
			_tdFire.StartDelay(FireDelay);
		}
	}
	#endregion

	#region Getters
	/// <summary>
	/// FireRate is a percent: 100 fires twice as often.
	/// </summary>
	private float FireDelay
	{
		get { return _attributes != null ? _fireDelay / _attributes.GetStat(StatType.FireRate).ValuePercent : _fireDelay; }
	}

	/// <summary>
	/// BulletSpeed is a percent: 50 makes bullets 1.5 times as fast.
	/// </summary>
	protected float BulletSpeed
	{
		get { return _attributes != null ? _bulletSpeed * _attributes.GetStat(StatType.BulletSpeed).ValuePercent : _bulletSpeed; }
	}

	protected StatBonus Attributes { get { return _attributes; } }

	/// <summary>
	/// The fire interval is running, so a new start waits for it.
	/// </summary>
	public bool TDRunning { get { return _tdFire.g_isRunning; } }

	public Transform SpawnPoint { get { return _spawnPoint != null ? _spawnPoint : transform; } }

	public Bullet DefaultBullet { get { return _defaultBullet; } }

	/// <summary>
	/// The serialized prefab, safe to read on a familiar prefab that was never awakened.
	/// </summary>
	public Bullet DefaultBulletInit { get { return _defaultBullet; } }

	/// <summary>
	/// Used by the next FireBullet only, in place of the aim along SpawnPoint.
	/// </summary>
	public Vector2 CustomVelocity
	{
		set
		{
			_customVelocity = value;
			_hasCustomVelocity = true;
		}
	}

	/// <summary>
	/// On for the player's gun: its bullets carry the attributes from ApplyAttributes.
	/// </summary>
	public bool SaveBulletStats { set { _saveBulletStats = value; } }
	#endregion
}
