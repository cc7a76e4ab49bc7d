/*
 * Creates an enemy of type _enemy at the bullet's position, pushed by the bullet's velocity, on
 * the bullet event selected in _bEvent, and broadcasts ENEMIES_ADDED with a count of one per
 * enemy. Spawn and dispose modes send the count as the bullet spawns, while hit modes send it at
 * the moment they create the enemy.
 */
using UnityEngine;

public class BulletSpawnEnemy : MonoBehaviour {

	public Bullet _bullet;

	public EnemyType _enemy;

	public BulletEvent _bEvent = BulletEvent.OnSpawn;

	void Awake() {
		// A spawn or a dispose makes exactly one enemy, reported as the bullet spawns; each hit
		// reports its own enemy as it makes it.
		if (_bEvent == BulletEvent.OnSpawn || _bEvent == BulletEvent.OnDispose) {
			_bullet.OnBulletSpawned += OnBSpawn;
		}

		switch(_bEvent) {
		
		case BulletEvent.OnSpawn:
			_bullet.OnBulletSpawned += SpawnEnemy;
			break;
		case BulletEvent.OnHit:
			_bullet.OnBulletHit += OnBHit;
			break;
		case BulletEvent.OnHitTarget:
			_bullet.OnBulletHitTarget += OnBHitTarget;
			break;
		case BulletEvent.OnDispose:
			_bullet.OnBulletDisposed += OnBDisposed;
			break;
		}
	}

	void OnDestroy() {
		// Removing a handler that was never added leaves a C# delegate unchanged, so this runs
		// whatever the mode.
		_bullet.OnBulletSpawned -= OnBSpawn;

		switch(_bEvent) {
		
		case BulletEvent.OnSpawn:
			_bullet.OnBulletSpawned -= SpawnEnemy;
			break;
		case BulletEvent.OnHit:
			_bullet.OnBulletHit -= OnBHit;
			break;
		case BulletEvent.OnHitTarget:
			_bullet.OnBulletHitTarget -= OnBHitTarget;
			break;
		case BulletEvent.OnDispose:
			_bullet.OnBulletDisposed -= OnBDisposed;
			break;
		}
	}

	void OnBDisposed () {
		SpawnEnemy();
	}

	void OnBHitTarget (Hitable_Obj obj) {
		OnBSpawn();
		SpawnEnemy();
	}

	void OnBHit (Vector3 obj) {
		OnBSpawn();
		SpawnEnemy();
	}

	void OnBSpawn() {

		Messenger<int>.Broadcast(Messages.ENEMIES_ADDED, 1);
	}

	void SpawnEnemy() {
		Abstract_Enemy e = EnemyFactory.Instance.GetEnemy(_enemy);
		e.SetPos(_bullet.Position, false);
		e.Reset();

		// DirX is 1 for rightward velocity and -1 otherwise, so a zero x counts as leftward.
		e.DirX = _bullet.g_velocity.x > 0 ? 1 : -1;
		e.SetForce(_bullet.g_velocity);
	}
}
