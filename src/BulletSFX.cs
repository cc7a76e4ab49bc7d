/*
 * Plays one randomly chosen clip from _audio through SoundManager when the bullet raises the event
 * selected in _bEvent.
 */
using UnityEngine;

[RequireComponent(typeof(Bullet))]
public class BulletSFX : MonoBehaviour {

	public AudioClipMidevik[] _audio;

	public BulletEvent _bEvent = BulletEvent.OnSpawn;

	void Awake() {
		Bullet b = GetComponent<Bullet>();
		// Only the chosen event is subscribed, and only once in Awake, so changing _bEvent
		// afterwards has no effect.
		switch(_bEvent) {
		case BulletEvent.OnSpawn:
			b.OnBulletSpawned += PlaySpawn;
			break;
		case BulletEvent.OnHit:
			b.OnBulletHit += PlayHit;
			break;
		case BulletEvent.OnHitTarget:
			b.OnBulletHitTarget += PlayHitTarget;
			break;
		case BulletEvent.OnDispose:
			b.OnBulletDisposed += PlaySpawn;
			break;
		}

	}

	void PlayHit(Vector3 pos) {
		PlayAudio(_audio);
	}

	void PlayHitTarget(Hitable_Obj obj) {
		PlayAudio(_audio);
	}

	void PlaySpawn() {
		PlayAudio(_audio);
	}


	void PlayAudio(AudioClipMidevik[] audioClips) {
		// Integer Random.Range excludes the upper bound, so three clips give index 0, 1 or 2.
		SoundManager.Instance.PlaySound(audioClips[Random.Range(0, audioClips.Length)]);
	}
}
