using System;
using UnityEngine;

/// <summary>
/// A countdown added through TimerManager. It counts in its own Update, so it holds still while its
/// GameObject is inactive. It counts Time.deltaTime and keeps running while the game is paused, as
/// the load screen and menus need; TimeDelayPlayer counts gameplay time instead.
/// </summary>
public class TimeDelay : MonoBehaviour
{
    private Action _callback;
    private float _timer;
    private float _initTime;
    private bool _isRunning;

    /// <summary>
    /// Seconds elapsed, from 0 up to g_initTime. StopDelay keeps it, so ResumeDelay goes on from it.
    /// </summary>
    public float g_timer { get { return _timer; } }
    public float g_initTime { get { return _initTime; } }
    public bool g_isRunning { get { return _isRunning; } }

    /// <summary>
    /// From 0 to 1. A delay of zero or less counts as complete.
    /// </summary>
    public float g_percentComplete
    {
        get
        {
            if (_initTime <= 0f)
            {
                return 1f;
            }
            return Mathf.Clamp01(_timer / _initTime);
        }
    }

    protected virtual float DeltaTime
    {
        get { return Time.deltaTime; }
    }

    /// <summary>
    /// A null callback is allowed (TimerManager.AddTimer): the timer is then only read.
    /// </summary>
    public void SetCallback(Action callback)
    {
        _callback = callback;
    }

    /// <summary>
    /// Counts from 0. A zero delay, the default, completes on the next Update, never during this
    /// call (FollowSpringy defers its set-up out of the loading frame this way).
    /// </summary>
    public void StartDelay(float seconds = 0f)
    {
        _timer = 0f;
        ResumeDelay(seconds);
    }

    /// <summary>
    /// Goes on from the elapsed time that StopDelay kept, toward a new duration.
    /// </summary>
    public void ResumeDelay(float seconds)
    {
        _initTime = seconds;
        _isRunning = true;
        enabled = true;
    }

    /// <summary>
    /// Stops without calling back.
    /// </summary>
    public void StopDelay()
    {
        _isRunning = false;
        enabled = false;
    }

    void Update()
    {
        if (!_isRunning)
        {
            // A component starts enabled when added; an idle timer switches itself off.
            enabled = false;
            return;
        }

        _timer += DeltaTime;
        if (_timer >= _initTime)
        {
            // The timer is finished before the callback runs, because callbacks often restart it.
            _timer = _initTime;
            StopDelay();
            if (_callback != null)
            {
                _callback();
            }
        }
    }
}
