/*
 * Counts an exit step after a random delay and keeps repeating with a newly drawn delay until the
 * exit is reached. If the object must be visible and has not yet appeared, the first delay waits
 * for the first-visible event instead. _savedTime holds the current delay so a freeze can stop it
 * and later resume it.
 */
using BrataVex;
using UnityEngine;

public class BE_S_Timer : HitableBehaviour_Exit
{
    public MinMaxFloatValue _timer;

    private TimeDelayPlayer _td;
    private bool _tdWasRunning;
    private float _savedTime;

    protected override void OnInit()
    {
        base.OnInit();

        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(OnTick, gameObject);
    }
    protected override void OnBehaviourDestroy()
    {
        base.OnBehaviourDestroy();
    }

    protected override void OnEnableBehaviour(bool en)
    {
        base.OnEnableBehaviour(en);

        if (en)
        {
            //wait until visible
            Obj.HitObjCheckVisible.OnFirstBecameVisible += OnObjBecameVisible;

            // The timer starts now if the object has already appeared or visibility isn't
            // required. The visibility handler will not start a second one while this one runs.
            if(Obj.HasAppearedOnce || !EnemyMustBeVisible)
            {
                _savedTime = _timer.RandomValue;
                _td.StartDelay(_savedTime);
                _tdWasRunning = true;
            }
        }
        else
        {
            _tdWasRunning = false;
            Obj.HitObjCheckVisible.OnFirstBecameVisible -= OnObjBecameVisible;
            _td.StopDelay();
        }
    }

    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);

        if (_tdWasRunning)
        {
            if(frozen)
            {
                _td.StopDelay();
            }
            else
                _td.ResumeDelay(_savedTime);
        }
    }

    private void OnTick()
    {
        IncreaseCount();

        // No new delay is armed once the count has produced an exit.
        if(!HasExited)
        {
            _tdWasRunning = true;
            _savedTime = _timer.RandomValue;
            _td.StartDelay(_savedTime);
        }
    }

    private void OnObjBecameVisible()
    {
        // Skips starting a delay if one already started on enable is still running.
        if (!_td.g_isRunning)
        {
            _tdWasRunning = true;
            _savedTime = _timer.RandomValue;
            _td.StartDelay(_savedTime);
        }
    }
}
