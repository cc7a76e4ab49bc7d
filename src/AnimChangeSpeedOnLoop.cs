using UnityEngine;
using CustomMidevik;

[RequireComponent(typeof(Animation))]
public class AnimChangeSpeedOnLoop : MonoBehaviour
{
    [SerializeField]
    private MinMaxFloatValue _speedOffset;

    private TimeDelayPlayer _tdLoop;
    private AnimationState _animState;

    private void Awake()
    {
        // Only the default clip's state is used, so the component expects a clip to be assigned.
        _animState = animation[animation.clip.name];

        _tdLoop = TimerManager.AddTimerCallBack<TimeDelayPlayer>(StartDelay, gameObject);
    }

    private void OnEnable()
    {
        StartDelay();
    }

    private void OnDisable()
    {
        // Skipped while the application quits, when the timer or animation may already be
        // destroyed.
        if(!UserData.IsQuitting)
        {
            _tdLoop.StopDelay();
            animation.Stop();
        }
    }

    /// <summary>
    /// Picks a new random speed each loop. The delay is length divided by speed (one loop), so with
    /// a length of 2 and speed 1.5 the next pick comes after 1.33 seconds.
    /// </summary>
    private void StartDelay()
    {
        _animState.speed = _speedOffset.RandomValue;
        _tdLoop.StartDelay(_animState.length / _animState.speed);
    }
}
