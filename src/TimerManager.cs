/*
 * Static helpers for timers: TimerManagerGO lazily creates a shared host object. AddTimer and
 * AddTimerCallBack attach a TimeDelay component of type T to the given parent, with
 * AddTimerCallBack also setting its callback.
 */
using System;
using UnityEngine;

public abstract class TimerManager
{
    private static GameObject _timerManager;

    public static GameObject TimerManagerGO
    {
        get
        {
            if (_timerManager == null)
            {
                _timerManager = new GameObject("Timer Manager");
            }
            return _timerManager;
        }
    }

    public static T AddTimerCallBack<T>(Action callback, GameObject parent) where T : TimeDelay
    {
        T timer = parent.AddComponent<T>();
        timer.SetCallback(callback);
        return timer;
    }

    public static T AddTimer<T>(GameObject parent) where T : TimeDelay
    {
        return TimerManager.AddTimerCallBack<T>(null, parent);
    }
}
