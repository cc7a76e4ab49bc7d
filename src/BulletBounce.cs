/*
 * Chains bounced bullets. Init subscribes to a bullet's hit events. Each hit then unsubscribes,
 * spawns a new factory bullet with a reflected velocity, and follows that bullet instead. The
 * component deactivates once the bounce count reaches the BulletBounce stat, or when a followed
 * bullet is disposed.
 */
using UnityEngine;

public class BulletBounce : MonoBehaviour {
	private Bullet _b;
	private bool _hasBullet;
	private int _timesBounced;
	private int _bounceTimes = 10;

	private void OnDestroy() {
		Clear();
	}

	public void Init(Bullet mainBullet) {
		Clear();
		_bounceTimes = mainBullet.BonusStats.GetStat(StatType.BulletBounce).Value;
		
		NewBullet(mainBullet);
		_timesBounced = 0;
	}

	private void NewBullet(Bullet mainBullet) {
		if (!_hasBullet) {
			_b = mainBullet;
			_b.OnBulletHit += OnBulletHit;
			_b.OnBulletHitTarget += OnBulletHitTarget;
			_b.OnBulletDisposed += OnDisposed;
			_hasBullet = true;
		}
	}

	private void Clear() {
		if (_hasBullet) {
			_b.OnBulletHit -= OnBulletHit;
			_b.OnBulletHitTarget -= OnBulletHitTarget;
			_b.OnBulletDisposed -= OnDisposed;
			_hasBullet = false;
		}
	}

	void OnBulletHitTarget(Hitable_Obj obj) {
		// The normal points from the target's center toward where the bullet was on the previous
		// frame, so the reflection sends it back away from the target.
		Vector2 normal = ((Vector2)(_b.PrevPositon - obj.ObjectCenter)).normalized;
		Bounce(_b.Position, Vector3.Reflect(_b.g_velocity, normal));
	}

	void OnBulletHit(Vector3 hitPos) {
		// Reflecting off Vector2.up flips only the vertical part: a velocity of (3, -4) becomes
		// (3, 4).
		Bounce(hitPos, Vector3.Reflect(_b.g_velocity, Vector2.up));
	}

	void OnDisposed() {
		// A disposed bullet ends the chain without spawning anything.
		Clear();
		gameObject.SetActive(false);
	}

	void Bounce(Vector3 spawnPos, Vector2 velocity) {
		// Unsubscribing first means the old bullet's later events no longer drive this chain.
		Clear();
		// With _bounceTimes 2, the first two hits spawn bullets and the third deactivates.
		if (_timesBounced < _bounceTimes) {
			Bullet b = BulletFactory.Instance.GetBulletWeak(_b.BonusStats);
			// Passes the old bullet's damaged objects to the new bullet with 0.1.
			// BulletCreateBullet makes the same call with its ignore-contact duration.
			b.AddToDamagedObjects(_b.DamagedObjects, 0.1f);
			b.SetBonusBulletStats(_b.BonusStats);
			// The shooter is read before NewBullet moves _b to the new bullet.
			BulletShooter shooter = _b.BulletShooter;
			NewBullet(b);
			b.Spawn(spawnPos, velocity, shooter);
			_timesBounced++;
		} else {
			gameObject.SetActive(false);
		}
	}
}
