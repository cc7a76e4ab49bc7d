/*
 * Shakes this transform's local position around its starting point on a SHAKE_SCREEN message. The
 * handler starts or extends a shake and enables the component; Update samples Perlin noise each
 * frame, then restores the position and disables itself when the time is up.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	private float _timer;
	private float _randomStart;

	private float _duration;
	private float _speed;
	private float _magnitude;

	private float _percentComplete;

	Vector3 _initPos;

	private Transform transform;

	void Awake()
	{
		transform = base.transform;

		Messenger<float,float,float>.AddListener(Messages.SHAKE_SCREEN, OnScreenShake);
		enabled=false;
	}

	void OnDestroy()
	{
		Messenger<float,float,float>.RemoveListener(Messages.SHAKE_SCREEN, OnScreenShake);
	}

	// Use this for initialization
	void Start ()
	{
		_initPos = transform.localPosition;
	}

	void OnScreenShake(float duration, float speed, float magnitude)
	{
		//Keep old shake going
		if (magnitude>_magnitude*(1-_percentComplete) || !enabled)
		{
			// Remaining parts of the old shake carry over: magnitude 2 at 50% done leaves 1, so a
			// new magnitude 3 passes the check and becomes 4.
			_magnitude = magnitude + _magnitude*(1-_percentComplete);
			_duration = duration + _duration*(1-_percentComplete);
			_speed = speed + _speed*(1-_percentComplete);
			
			_timer = 0;
			// A random offset so each shake reads a different stretch of the noise.
			_randomStart = Random.Range(-1000.0f, 1000.0f);
			
			enabled=true;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		_timer+=Time.deltaTime;

		if (_timer<_duration)
		{
			_percentComplete = _timer/_duration;
			
			// map value to [0, 1]
			float damper = 1.0f - Mathf.Clamp(1.5f*_percentComplete - 1.0f, 0.0f, 1.0f);
			
			float alpha = _randomStart + _speed* _percentComplete;
			
			float xx = Mathf.PerlinNoise(alpha, 0) * 2 - 1;
			float yy = Mathf.PerlinNoise(0, alpha) * 2 - 1;
			
			xx *= _magnitude * damper;
			yy *= _magnitude * damper;
			
			transform.localPosition = new Vector3(xx,yy)+_initPos;
		}
		else
		{
			_percentComplete=1;
			transform.localPosition = _initPos;
			enabled = false;
		}
	}
}
