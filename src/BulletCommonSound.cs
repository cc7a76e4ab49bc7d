/*
 * Plays layered bullet sounds: each call picks one random clip from each of two arrays and hands
 * both to SoundManager, reached through a static instance set in Awake.
 */
using UnityEngine;

public class BulletCommonSound : MonoBehaviour {
	private static BulletCommonSound _instance;
	public static BulletCommonSound Instance {
		get {
			return _instance;
		}
	}

	public AudioClipMidevik[] _audioHit;
	public AudioClipMidevik[] _audioHit2;
	public AudioClipMidevik[] _audioSpawn;
	public AudioClipMidevik[] _audioSpawn2;

	private void Awake() {
		_instance = this;
	}

	public void Spawn() {
		// Integer Random.Range excludes the upper bound, so the index stays in [0, Length); each
		// array needs at least one clip.
		SoundManager.Instance.PlaySound(_audioSpawn[Random.Range(0, _audioSpawn.Length)]);
		SoundManager.Instance.PlaySound(_audioSpawn2[Random.Range(0, _audioSpawn2.Length)]);
	}

	public void Hit() {
		SoundManager.Instance.PlaySound(_audioHit[Random.Range(0, _audioHit.Length)]);
		SoundManager.Instance.PlaySound(_audioHit2[Random.Range(0, _audioHit2.Length)]);
	}
}
