/*
 * Disposes its bullet after a random number of target hits, rerolled on every spawn.
 */
using UnityEngine;

public class BulletDisposeAfterHits : MonoBehaviour {
	private int _numHits;
	private int _hitTarget;
	
	public int _maxHits = 12;
	public int _minHits = 10;
	
	private void Awake() {
		Bullet b = GetComponent<Bullet>();
		b.OnBulletHitTarget += OnBHitTarget;
		b.OnBulletSpawned += OnBSpawned;
	}

	private void OnDestroy() {
		Bullet b = GetComponent<Bullet>();
		b.OnBulletHitTarget -= OnBHitTarget;
		b.OnBulletSpawned -= OnBSpawned;
	}

	void OnBHitTarget (Hitable_Obj obj) {
		_numHits++;
		if (_numHits >= _hitTarget)
			GetComponent<Bullet>().Dispose();
	}

	void OnBSpawned () {
		_numHits = 0;
		// Integer Random.Range excludes the max, so the defaults of 10 and 12 give a target of 10
		// or 11 hits.
		_hitTarget = Random.Range(_minHits, _maxHits);
	}
}
