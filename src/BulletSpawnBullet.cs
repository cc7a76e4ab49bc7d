using UnityEngine;

public class BulletSpawnBullet : MonoBehaviour {

	[SerializeField]
	private Bullet _bulletParent;

	[SerializeField]
	private Bullet _bulletSpawn;

	private Transform _bParentTransform;
	private Transform _bSpawnTransform;

	/// <summary>
	/// Only the latest child is tracked, so disposing the parent disposes just that one; it is
	/// dropped once it disposes itself, since the pool may hand it to another spawner.
	/// </summary>
	private Bullet _bSpawn;

	void Awake() {
		_bParentTransform = _bulletParent.transform;

		_bulletParent.OnBulletSpawned += OnBulletSpawn;
        _bulletParent.OnBulletDisposed += OnBulletDisposed;
	}

    void OnDestroy()
    {
        _bulletParent.OnBulletSpawned -= OnBulletSpawn;
        _bulletParent.OnBulletDisposed -= OnBulletDisposed;
    }

    void OnBulletSpawn()
    {
        _bSpawn = GameObjectFactory.GetObjectInstance(_bulletSpawn.gameObject, true).GetComponent<Bullet>();
        _bSpawn.OnBulletDisposed += OnSpawnDisposed;

        // Copied before Spawn so the child starts with the parent's bonus stats.
        _bSpawn.BonusStats = _bulletParent.BonusStats;

        // The child starts at the parent's position and velocity and carries the same shooter.
        _bSpawn.Spawn(_bParentTransform.position, _bulletParent.g_velocity, _bulletParent.BulletShooter, false);
    }

    void OnBulletDisposed()
    {
		// Null until the parent spawns, and again once the child has disposed itself.
		if(_bSpawn != null) {
			_bSpawn.Dispose();
		}
    }

    void OnSpawnDisposed()
    {
        _bSpawn.OnBulletDisposed -= OnSpawnDisposed;
        _bSpawn = null;
    }
}
