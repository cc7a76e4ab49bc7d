/*
 * Starts a 0.5 delayed callback, runs a quarter, then pauses the game: its timer must hold, and
 * after resuming it fires once.
 */
using UnityEngine;
using Xunit;

public class TimerAndMessengerTests
{
    [Fact]
    public void PlayerTimerHoldsWhilePausedAndFiresOnceAfterResume()
    {
        Host.Reset();
        GameDelta.ForcePause(false);
        int fired = 0;
        TimeDelayPlayer timer = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => fired++, new GameObject("timer"));
        timer.StartDelay(0.5f);
        Host.Run(0.25f);

        GameDelta.ForcePause(true);
        float held = timer.g_timer;
        // A paused second outlasts the 0.5 delay, so no firing proves the pause held.
        Host.Run(1f);
        Assert.Equal(held, timer.g_timer);
        Assert.Equal(0, fired);

        GameDelta.ForcePause(false);
        Host.Run(1f);
        Assert.Equal(1, fired);
        Assert.False(timer.g_isRunning);
    }
}
