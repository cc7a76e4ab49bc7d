/*
 * Plays a random fire clip through SoundManager on each gun shot; nothing is attached when _auFire
 * is empty.
 */
using UnityEngine;

public class Gun_SFX : MonoBehaviour {

	public Gun_Abstract _gun;

	public AudioClipMidevik[] _auFire;

	void Awake() {
		// Falls back to a Gun_Abstract on the same object.
		if(_gun == null) {
			_gun = GetComponent<Gun_Abstract>();
		}
		if(_auFire.Length > 0) {
			_gun.OnShotFired += OnBulletFired;
		}
	}

	void OnDestroy() {
		if(_auFire.Length > 0) {
			_gun.OnShotFired -= OnBulletFired;
		}
	}

	void OnBulletFired() {
		SoundManager.Instance.PlaySound(_auFire[Random.Range(0, _auFire.Length)]);
	}
}
