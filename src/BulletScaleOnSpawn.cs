using UnityEngine;

public class BulletScaleOnSpawn : MonoBehaviour {

	public Bullet _bullet;

	public bool _radiusDouble = true;	// Radius is half diameter, set to false if this will be multi by scale

	private Vector3 _initScale;

	void Awake() {
		// The prefab scale is stored once so each spawn scales from it and not from the last
		// spawn's result.
		_initScale = transform.localScale;
		if(_bullet == null) {
			_bullet = GetComponent<Bullet>();
		}
		_bullet.OnBulletSpawned += OnBulletSpawned;
	}

	void OnDestroy() {
		if(_bullet != null) {
			_bullet.OnBulletSpawned -= OnBulletSpawned;
		}
	}

	void OnBulletSpawned() {
		// With doubling, a radius of 0.5 gives the original scale: 1 * 0.5 * 2 = 1.
		transform.localScale = _initScale * _bullet.g_bulletRadius * (_radiusDouble ? 2f : 1f);
	}
}
