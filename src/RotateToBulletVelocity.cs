/*
 * Each late frame, eases this transform toward the bullet's velocity direction plus an Euler
 * _offset that is negated for leftward motion.
 */
using UnityEngine;

public class RotateToBulletVelocity : MonoBehaviour {

	public Bullet _b;

	public Vector3 _offset;

	private Transform transform;

	public float _lerpSpeed = 0.15f;

	void Awake() {
		transform = base.transform;
	}

	void LateUpdate () {
		if(_b.g_velocity.sqrMagnitude > 0) {
			Quaternion look = Quaternion.LookRotation(_b.g_velocity);

			look *= Quaternion.Euler(_b.g_velocity.x > 0 ? _offset : -_offset);

			// A _lerpSpeed of 0.15 closes 15% of the remaining angle per frame.
			transform.rotation = Quaternion.Slerp(transform.rotation, look, _lerpSpeed);
		}
	}
}
