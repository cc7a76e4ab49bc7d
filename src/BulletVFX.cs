/*
 * Spawns a particle effect for each bullet event (spawn, hit, hit target, dispose) that has a VFX
 * assigned, sized to the bullet and facing along its velocity while it moves. Awake and OnDestroy
 * attach and detach only handlers whose VFX is set, and Init pre-fills the pool with count
 * instances of every assigned VFX.
 */
using UnityEngine;

[RequireComponent(typeof(Bullet))]
public class BulletVFX : MonoBehaviour {

	[SerializeField]
	private VFX _spawnVFX, _hitVFX, _hitObjectVFX, _disposeVFX;

	private Bullet _b;

	[SerializeField]
	private bool _scaleWithWidth = true;

	[SerializeField]
	private bool _scaleRelativeToInitRadius = true;

	private Vector3 _depthOffset;

	void Awake() {
		_b = GetComponent<Bullet>();

		if(_spawnVFX != null) {
			_b.OnBulletSpawned += OnBulletSpawned;
		}

		if(_hitVFX != null) {
			_b.OnBulletHit += OnBulletHit;
		}

		if(_hitObjectVFX != null) {
			_b.OnBulletHitTarget += OnHitTarget;
		}

		if(_disposeVFX != null) {
			_b.OnBulletDisposed += OnBulletDisposed;
		}
	}

	void OnDestroy() {

		if(_spawnVFX != null) {
			_b.OnBulletSpawned -= OnBulletSpawned;
		}

		if(_hitVFX != null) {
			_b.OnBulletHit -= OnBulletHit;
		}

		if(_hitObjectVFX != null) {
			_b.OnBulletHitTarget -= OnHitTarget;
		}

		if(_disposeVFX != null) {
			_b.OnBulletDisposed -= OnBulletDisposed;
		}
	}


	public void Init(int count) {
		if(_spawnVFX != null) {
			GameObjectFactory.InitPooledObjects(_spawnVFX.gameObject, count, false);
		}
		if(_hitVFX != null) {
			GameObjectFactory.InitPooledObjects(_hitVFX.gameObject, count, false);
		}
		if(_hitObjectVFX != null) {
			GameObjectFactory.InitPooledObjects(_hitObjectVFX.gameObject, count, false);
		}
		if(_disposeVFX != null) {
			GameObjectFactory.InitPooledObjects(_disposeVFX.gameObject, count, false);
		}
	}

	void OnHitTarget(Hitable_Obj t) {
		// Hit-target effects appear at the struck object's center rather than at the bullet.
		Spawn(_hitObjectVFX, t.ObjectCenter);
	}

	void OnBulletDisposed() {
		Spawn(_disposeVFX, _b.Position);
	}

	void OnBulletSpawned() {
		Spawn(_spawnVFX, _b.Position);
	}

	void OnBulletHit(Vector3 pos) {
		Spawn(_hitVFX, pos);
	}

	void Spawn(VFX v, Vector3 pos) {
		if(v != null) {
			float scale = 1f;
			if(_scaleWithWidth) {
				if(_scaleRelativeToInitRadius) {
					// Compares the current radius with the initial one: a radius grown from 0.5 to
					// 1 gives a scale of 2.
					scale = _b.g_bulletRadius / _b.g_bulletInitRadius;
				}
				else {
					// Otherwise the scale is the diameter, e.g. a radius of 0.25 gives 0.5.
					scale = _b.g_bulletRadius * 2;
				}
			}

			// LookRotation needs a nonzero direction, so a stationary bullet gets its particle
			// without a rotation.
			if(_b.g_velocity.sqrMagnitude > 0) {
				// The effect is shifted along Vector3.back by the scale value, so a scale of 2
				// moves it 2 units along negative z.
				ParticleFactory.CreateParticle(v, pos + Vector3.back * scale, scale, Quaternion.LookRotation(_b.g_velocity.normalized));
			}
			else {
				ParticleFactory.CreateParticle(v, pos + Vector3.back * scale, scale);
			}
		}
	}
}
