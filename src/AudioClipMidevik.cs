/*
 * Serializable bundle of an audio clip with pitch and volume values, passed to
 * SoundManager.PlaySound.
 */
using UnityEngine;

[System.Serializable]
public class AudioClipMidevik {

	public float _pitchOffset, _initPitch = 1f, _volume = 1f;

	public AudioClip _clip;
}
