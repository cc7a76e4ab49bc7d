/*
 * On each shot of the gun on this object, spawns the fire effect at its position and rotation,
 * scale one.
 */
using UnityEngine;

[RequireComponent(typeof(Gun_Abstract))]
public class Gun_VFX : MonoBehaviour {

	[SerializeField]
	private VFX _fireVfx;

	void Awake() {
		GetComponent<Gun_Abstract>().OnShotFired += OnFire;
	}

	void OnDestroy() {
		GetComponent<Gun_Abstract>().OnShotFired -= OnFire;
	}

	void OnFire() {
		ParticleFactory.CreateParticle(_fireVfx, transform.position, 1, transform.rotation);
	}
}
