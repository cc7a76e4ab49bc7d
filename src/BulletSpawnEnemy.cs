using UnityEngine;

public class BulletSpawnEnemy : MonoBehaviour {

	public Bullet _bullet;

	public EnemyType _enemy;

	public BulletEvent _bEvent = BulletEvent.OnSpawn;

	void Awake() {
		// Only the chosen event gets a handler, and OnDestroy removes it with the same switch.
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
		SpawnEnemy();
	}

	void OnBHit (Vector3 obj) {
		SpawnEnemy();
	}

	void OnBSpawn() {

		Messenger<int>.Broadcast(Messages.ENEMIES_ADDED, 1);
	}

	/// <summary>
	/// Each enemy made reports one added enemy. The enemy takes the bullet's position and velocity
	/// after Reset, so Reset cannot clear them.
	/// </summary>
	void SpawnEnemy() {
		OnBSpawn();
		Abstract_Enemy e = EnemyFactory.Instance.GetEnemy(_enemy);
		e.SetPos(_bullet.Position, false);
		e.Reset();

		// A zero x velocity counts as facing left (-1).
		e.DirX = _bullet.g_velocity.x > 0 ? 1 : -1;
		e.SetForce(_bullet.g_velocity);
	}
}
