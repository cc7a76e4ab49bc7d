/*
 * Forwards the bullet's spawn and hit events to the shared BulletCommonSound instance, subscribing
 * in Awake and unsubscribing in OnDestroy.
 */
using UnityEngine;

public class BulletSFXCommon :  MonoBehaviour {

	void Awake() {
		Bullet b = GetComponent<Bullet>();
		b.OnBulletHit += OnBHit;
		b.OnBulletSpawned += OnBSpawned;
	}

	void OnDestroy() {
		Bullet b = GetComponent<Bullet>();
		b.OnBulletHit -= OnBHit;
		b.OnBulletSpawned -= OnBSpawned;
	}

	void OnBSpawned() {
		BulletCommonSound.Instance.Spawn();
	}

	void OnBHit(Vector3 v) {
		BulletCommonSound.Instance.Hit();
	}
}
