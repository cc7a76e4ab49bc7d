/*
 * Launches every FlyingDebris child each time the object is enabled. It resets each piece's local
 * position and rotation and gives it _launchForce rotated by the holder's rotation.
 */
using UnityEngine;

public class FlyingDebrisHolder : MonoBehaviour
{
    public Vector3 _launchForce = Vector3.zero;
    public bool _localScaleReset = true;
    
    bool _started;
    FlyingDebris[] _flyingDebris;

    TimeDelay _td;
    void Awake()
    {
        _flyingDebris = GetComponentsInChildren<FlyingDebris>();
        _td = TimerManager.AddTimerCallBack<TimeDelay>(TDComplete, gameObject);
    }

    void OnEnable()
    {       
        // A zero delay moves the launch into the timer callback instead of running it inside
        // OnEnable.
        _td.StartDelay(0f);
    }

    void TDComplete()
    {
        for (int i = 0; i < _flyingDebris.Length; i++)
        {
			_flyingDebris[i].ResetTransform();
            _flyingDebris[i].Launch(transform.rotation * _launchForce);
        }
    }
}
