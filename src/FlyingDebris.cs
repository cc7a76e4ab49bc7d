/*
 * Moves one debris piece ballistically once it is launched: its velocity loses _dropSpeed per
 * second, the piece tumbles at a random per-axis rate, and it deactivates itself after _life
 * seconds. Time steps use the player delta time rather than Unity's delta.
 */
using UnityEngine;

public class FlyingDebris : MonoBehaviour
{
    [SerializeField] CustomMidevik.MinMaxFloatValue _randomRotation;
	[SerializeField] float _dropSpeed = 20;
    [SerializeField] float _life = 4;
	[SerializeField] Vector3 _launchAdd = Vector3.zero;
    TimeDelayPlayer _tdLife;

	Vector3 _velocity;
	Vector3 _rotationForce;

    /// <summary>
    /// This field hides the inherited transform and is filled from base.transform in Awake.
    /// </summary>
    Transform transform;

    void Awake()
    {
        transform = base.transform;
        _tdLife = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDComplete, gameObject);
    }
    void TDComplete()
    {
        gameObject.SetActive(false);
    }

    public float Life
    {
        get { return _life; }
    }

	public void ResetTransform()
	{
		transform.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
	}

    public void Launch(Vector3 v)
    {
        // Each axis draws its own random spin in degrees per second.
        _rotationForce = new Vector3(_randomRotation.RandomValue, _randomRotation.RandomValue, _randomRotation.RandomValue);
		// The extra launch vector is rotated into the piece's current orientation before it is
		// added.
		_velocity = v + transform.rotation * _launchAdd;
        _tdLife.StartDelay(_life);
    }

    void Update()
    {
		// For example, with a drop speed of 20 and a 0.1 s step, the vertical velocity falls by 2.
		_velocity.y -= _dropSpeed * GameDelta.g_playerDTime;
		transform.position += _velocity * GameDelta.g_playerDTime;
        transform.rotation *= Quaternion.Euler(_rotationForce * GameDelta.g_playerDTime);
    }
}
