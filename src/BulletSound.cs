/*
 * Plays a random clip from one of three arrays when the referenced bullet hits a target, hits
 * anything, or spawns. Each handler is attached only if its array holds clips, and OnDestroy
 * repeats the same length checks so it removes exactly what Awake added.
 */
using UnityEngine;

public class BulletSound : MonoBehaviour {

	[SerializeField]
	private Bullet _b;

	[SerializeField]
	private AudioClipMidevik[] _auHitTarget, _auHit, _auSpawn;

	void Awake() {
		if(_auHitTarget.Length > 0) {
			_b.OnBulletHitTarget += OnHitTarget;
		}
		if(_auHit.Length > 0) {
			_b.OnBulletHit += OnHit;
		}
		if(_auSpawn.Length > 0) {
			_b.OnBulletSpawned += OnSpawn;
		}
	}


	void OnDestroy() {
		if(_auHitTarget.Length > 0) {
			_b.OnBulletHitTarget -= OnHitTarget;
		}
		if(_auHit.Length > 0) {
			_b.OnBulletHit -= OnHit;
		}
		if(_auSpawn.Length > 0) {
			_b.OnBulletSpawned -= OnSpawn;
		}
	}

	void OnHitTarget(Hitable_Obj obj) {

		// The index ranges from 0 to Length - 1, since integer Random.Range excludes its upper
		// bound.
		SoundManager.Instance.PlaySound(_auHitTarget[Random.Range(0, _auHitTarget.Length)]);
	}

	void OnHit(Vector3 v) {
		SoundManager.Instance.PlaySound(_auHit[Random.Range(0, _auHit.Length)]);
	}

	void OnSpawn() {
		SoundManager.Instance.PlaySound(_auSpawn[Random.Range(0, _auSpawn.Length)]);
	}
}
