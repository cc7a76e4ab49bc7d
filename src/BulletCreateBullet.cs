/*
 * Spawns extra bullets from a main bullet when it hits something, hits a target or is disposed,
 * depending on _createOn. Init subscribes to the chosen event and Remove undoes it. When the
 * component sits on a bullet, Awake wires it to that bullet for its whole life. Otherwise the
 * caller runs Init, and the component unhooks and deactivates itself once that bullet is disposed.
 * Each trigger fires every entry of _bullets once, plus _newCustomCount copies of _customBullet
 * fanned out evenly.
 */
using UnityEngine;

public class BulletCreateBullet : MonoBehaviour {
	public enum CreateOn {
		Dispose,
		BulletHit,
		BulletHitObject
	}
	
	[SerializeField]
	private BulletObject _customBullet;
	[SerializeField]
	private int _customCount = 0;
	[SerializeField]
	private float _customSeperation = 0;
	[SerializeField]
	private BulletObject[] _bullets;
	
	public bool _createIfNotVisible;
	public CreateOn _createOn;
	
	private int _newCustomCount;
	private float _newDistanceOffset;
	
	private Bullet _mainBullet;
	private bool _hasMainBullet;
	
	/// <summary>
	/// Stays true only for a detached helper. It decides whether disposal of the main bullet also
	/// unhooks and hides this object.
	/// </summary>
	private bool _disableOnComplete = true;
	
	private void Awake() {
		if (GetComponent<Bullet>() != null) {
			_disableOnComplete = false;
			Init(GetComponent<Bullet>());
		}
	}
	
	private void OnDestroy() {
		Remove();
	}
	
	public int CustomCount {
		// Init overwrites this with _customCount, so it takes effect only if set after Init.
		set {
			_newCustomCount = value;
		}
	}
	
	public float DistanceOffsetAdd {
		set {
			_newDistanceOffset = value;
		}
	}
	
	public void Init(Bullet mainBullet) {
		// Drops any earlier subscription, so re-initialising leaves no handlers on the previous
		// bullet.
		Remove();
		_mainBullet = mainBullet;
		
		if (_mainBullet != null) {
			_newCustomCount = _customCount;
			_hasMainBullet = true;
			switch (_createOn) {
				case CreateOn.BulletHit:
					_mainBullet.OnBulletHit += OnHit;
					break;
				case CreateOn.Dispose:
					_mainBullet.OnBulletDisposed += OnDisposed;
					break;
				case CreateOn.BulletHitObject:
					_mainBullet.OnBulletHitTarget += OnHitObject;
					break;
				default:
					break;
			}
			
			if (_disableOnComplete)
				_mainBullet.OnBulletDisposed += Remove;
		}
	}
	
	private void Remove() {
		if (_hasMainBullet) {
			// Cleared before unsubscribing, so a repeated call, including the one from
			// OnBulletDisposed, does nothing more.
			_hasMainBullet = false;
			switch (_createOn) {
				case CreateOn.BulletHit:
					_mainBullet.OnBulletHit -= OnHit;
					break;
				case CreateOn.Dispose:
					_mainBullet.OnBulletDisposed -= OnDisposed;
					break;
				case CreateOn.BulletHitObject:
					_mainBullet.OnBulletHitTarget -= OnHitObject;
					break;
				default:
					break;
			}
			
			if (_disableOnComplete) {
				_mainBullet.OnBulletDisposed -= Remove;
				gameObject.SetActive(false);
			}
		}
	}
	
	void OnDisposed() {
		CreateObject(_mainBullet.Position);
	}
	
	void OnHit(Vector3 pos) {
		CreateObject(pos);
	}
	
	void OnHitObject(Hitable_Obj obj) {
		CreateObject(_mainBullet.Position);
	}
	
	[System.Serializable]
	public class BulletObject {
		public Bullet _bullet;
		public bool _ignoreMainContact;
		public CustomMidevik.BulletAngle _bulletAngle;
		public CustomMidevik.MinMaxIntValue _addMainVelocityPercent;
		public CustomMidevik.MinMaxIntValue _velocity;
		public float _ignoreContactDuration = 0.25f;
		public float _customRadius = -1;
		public int _customDamage = -1;
		public int _customStoppingPower = -1;
		public float _distanceOffset = 0.5f;
	}
	
	void CreateObject(Vector3 pos) {
		if (_mainBullet.g_isVisible || _createIfNotVisible) {
			
			// The heading in radians comes from the main bullet's velocity. A stationary bullet
			// keeps 0 rather than calling Atan2 on a zero vector.
			float mainBulletAngle = 0.0f;
			
			if (_mainBullet.g_velocity.sqrMagnitude > 0)
				mainBulletAngle = Mathf.Atan2(_mainBullet.g_velocity.y, _mainBullet.g_velocity.x);
	
			for (int b = 0; b < _bullets.Length; b++)
				CreateBullet(_bullets[b], _bullets[b]._bulletAngle._localSpace ? mainBulletAngle : 0.0f, pos);
			
			// Half the total spread, so the copies sit symmetrically: a separation of 10 with 3
			// copies gives an offset of 10 and angles of -10, 0 and 10 degrees.
			float sep = (_customSeperation * (_newCustomCount - 1)) / 2.0f;
			
			// Unless the custom bullet uses local space, its fan is centred on world angle 0
			// instead of the heading.
			if (!_customBullet._bulletAngle._localSpace)
				mainBulletAngle = 0.0f;
			
			for (int c = 0; c < _newCustomCount; c++) {
				CreateBullet(_customBullet, ((_customSeperation * c) - sep) * Mathf.Deg2Rad + mainBulletAngle, pos);
			}
		}
	}
	
	private void CreateBullet(BulletObject bulletObj, float seperation, Vector3 pos) {
		Bullet b;
		
		// Without a prefab, a factory bullet carrying the main bullet's stats is used; otherwise a
		// pooled copy of the prefab is used.
		if (bulletObj._bullet == null) {
			b = BulletFactory.Instance.GetBullet(_mainBullet.BonusStats);
			b.SetBonusBulletStats(_mainBullet.BonusStats, false);
		} else {
			b = GameObjectFactory.GetObjectInstance(bulletObj._bullet.gameObject).GetComponent<Bullet>();
			b.BonusStats = _mainBullet.BonusStats;
		}
		
		// A random angle between the entry's min and max, in degrees, is converted to radians and
		// added to the fan offset.
		float randomAngle = Random.Range(bulletObj._bulletAngle._bulletAngleMin, bulletObj._bulletAngle._bulletAngleMax) * Mathf.Deg2Rad;
		Vector3 dir = new Vector2(Mathf.Cos(randomAngle + seperation), Mathf.Sin(randomAngle + seperation));
		float velocity = Random.Range((float)bulletObj._velocity.Min, (float)bulletObj._velocity.Max);
		// Adds a percentage of the main bullet's spawn speed: a spawn speed of 20 at 50 percent
		// adds 10.
		velocity += _mainBullet.SpawnSpeed * bulletObj._addMainVelocityPercent.RandomValue * 0.01f;
		
		b.SetCustomBullet(bulletObj._customRadius, bulletObj._customDamage, bulletObj._customStoppingPower);
		if (bulletObj._ignoreMainContact)
			b.AddToDamagedObjects(_mainBullet.DamagedObjects, bulletObj._ignoreContactDuration, false);
		// The bullet starts ahead along its direction by the entry offset plus DistanceOffsetAdd,
		// and keeps the main bullet's shooter.
		b.Spawn(pos + (dir * (bulletObj._distanceOffset + _newDistanceOffset)), dir.normalized * velocity, _mainBullet.BulletShooter);
	}
}
