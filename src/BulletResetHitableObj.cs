/*
 * Calls Reset on the assigned Hitable_Obj each time the assigned bullet spawns.
 */
using UnityEngine;

public class BulletResetHitableObj: MonoBehaviour {
	public Bullet _bullet;
	public Hitable_Obj _obj;
	
	// Use this for initialization
	void Awake () {
		_bullet.OnBulletSpawned += OnBSpawn;
	}
	
	private void OnDestroy () {
		_bullet.OnBulletSpawned -= OnBSpawn;
	}

	void OnBSpawn() {
		_obj.Reset();
	}
}
