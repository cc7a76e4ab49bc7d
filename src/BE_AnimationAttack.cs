/*
 * Triggers one attack after a configurable delay once the behaviour is enabled. _tdRunning marks a
 * pending attack: disabling clears it, so a late timer callback does nothing. Freezing pauses the
 * timer and unfreezing resumes it.
 */
using UnityEngine;

public class BE_AnimationAttack : HitableBehaviour
{
    [SerializeField]
    private EnemyAttackState _state;
    [SerializeField]
    private bool _isTrigger;
    [SerializeField]
    private float _delayAnim;

    private TimeDelayPlayer _td;
    private bool _tdRunning;

    protected override void OnInit()
    {
        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(Attack, gameObject);
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            _tdRunning = true;
            _td.StartDelay(_delayAnim);
        }
        else
        {
            _tdRunning = false;
        }
    }

    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);
        // With a zero delay there is nothing to pause, so freeze handling is skipped.
        if (_tdRunning && _delayAnim > 0f)
        {
            if (frozen)
            {
                _td.StopDelay();
            }
            else
            {
                _td.ResumeDelay(_delayAnim);
            }
        }
    }

    private void Attack()
    {
        if (_tdRunning)
        {
            Obj.Attack(_state, _isTrigger);
            // Cleared so the attack fires only once per enable.
            _tdRunning = false;
        }
    }
}
