/*
 * Starts the object's default clip after a timer delay, optionally setting its speed and start
 * time first; IsPlaying counts the waiting period as playing.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationDelay : MonoBehaviour
{
    private TimeDelay _tDelay;

    private void Awake()
    {
        _tDelay = TimerManager.AddTimerCallBack<TimeDelay>(DelayComplete, gameObject);
    }

    public void StartAnimation(float delay)
    {
        _tDelay.StartDelay(delay);
    }

    public void StartAnimation(float delay, float speed)
    {
        animation[animation.clip.name].speed = speed;
        // A negative speed plays backwards, so the clip starts from its end; e.g. speed -1 on a
        // 2-second clip starts at time 2.
        animation[animation.clip.name].time = speed < 0f ? animation[animation.clip.name].length : 0;
        StartAnimation(delay);
    }

    private void DelayComplete()
    {
        animation.Play();
    }

    public bool IsPlaying
    {
        get { return animation.isPlaying || _tDelay.g_isRunning; }
    }
}
