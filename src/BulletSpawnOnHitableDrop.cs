/*
 * Spawns an enemy-owned bullet at _spawnPos with the drop velocity when the enemy drops loot. When
 * _delayGunFire is positive, each gun shot starts a timer, and drops during that delay spawn
 * nothing.
 */
using UnityEngine;

public class BulletSpawnOnHitableDrop : MonoBehaviour {

	public Abstract_Enemy _obj;

	public Bullet _bulletToSpawn;

	public Transform _spawnPos;

	public float _delayGunFire;
	public Gun_Abstract _gun;

	private TimeDelayPlayer _td;

	void Awake() {
		_obj.OnObjectDropLoot += OnObjDisposed;

		if(_delayGunFire > 0) {
			_td = TimerManager.AddTimer<TimeDelayPlayer>(gameObject);

			_gun.OnShotFired += OnBFired;
		}
	}

	void OnDestroy() {
		_obj.OnObjectDropLoot -= OnObjDisposed;

		if(_delayGunFire > 0) {
			_gun.OnShotFired -= OnBFired;
		}
	}

	void OnBFired () {
		_td.StartDelay(_delayGunFire);
	}

	void OnObjDisposed(Vector2 vel) {
		// Keeps the spawn velocity's x nonzero, e.g. (0, 3) becomes (0.01, 3).
		if(vel.x == 0) {
			vel.x = 0.01f;
		}

		// _td exists only when _delayGunFire is positive; the short-circuit keeps it from being
		// read otherwise.
		if(_delayGunFire <= 0 || !_td.g_isRunning) {

			GameObjectFactory.GetObjectInstance(_bulletToSpawn.gameObject, true).GetComponent<Bullet>().Spawn(_spawnPos.position, vel, BulletShooter.Enemy, false);
		}
	}
}
