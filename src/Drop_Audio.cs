/*
 * Plays a landing sound when the Drop reports a bounce whose upward velocity is above 1. The
 * volume scales with velocity.y over _maxVelocity.
 */
using UnityEngine;

[RequireComponent(typeof(Drop))]
public class Drop_Audio : MonoBehaviour
{
	private const int MIN_VELOCITY = 1;
	
	public float _maxVelocity;
	public AudioClipMidevik[] _audio;
	
	private void Awake()
	{
		GetComponent<Drop>().OnDropBounce += OnBounce;
	}
	
	private void OnDestroy()
	{
		GetComponent<Drop>().OnDropBounce -= OnBounce;
	}
		
	private void OnBounce(Vector2 velocity)
	{
		if(velocity.y > MIN_VELOCITY)
		{
			if(_audio.Length > 0)
			{
				int indx = Random.Range(0, _audio.Length);
				// Example: clip volume .8, velocity.y 5 and _maxVelocity 10 give .4; results are
				// capped at 1.
				float vol = _audio[indx]._volume * velocity.y / _maxVelocity;
				if(vol > 1f) vol = 1f;
				
				SoundManager.Instance.PlaySound(
					_audio[indx]._clip,
					_audio[indx]._pitchOffset,
					_audio[indx]._initPitch,
					vol);
			}
			else
			{
				// With no clips configured, the ratio goes to the shared item-land sound uncapped.
				SoundFactory.Instance.PlayItemLand(velocity.y / _maxVelocity);
			}
		}
	}
}
