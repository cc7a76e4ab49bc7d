/*
 * Fires one bullet from the object's gun after a fixed delay from enable, using a random custom
 * bullet when any are set. _tdWasRunning marks a pending shot. It is cleared on disable, and on
 * freeze it becomes whether the timer was still running, so a delay that had already finished is
 * not resumed.
 */
using UnityEngine;

public class BE_ShootInstant : HitableBehaviour
{
    [SerializeField]
    private Bullet[] _customBullets;
    [SerializeField]
    private float _delayFire = 1f;

    private Gun_Abstract _gun;
    private TimeDelay _tdFire;
    private bool _tdWasRunning;

    protected override void OnInit()
    {
        _tdFire = TimerManager.AddTimerCallBack<TimeDelayPlayer>(DelayComplete, gameObject);
        _gun = Obj.Gun;
    }
    protected override void OnEnableBehaviour(bool en)
    {
        if(en)
        {
            _tdFire.StartDelay(_delayFire);
            _tdWasRunning = true;
        }
        else
        {
            _tdFire.StopDelay();
            _tdWasRunning = false;
        }
    }
    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);

        if(_tdWasRunning)
        {
            if(frozen)
            {
                _tdWasRunning = _tdFire.g_isRunning;
                _tdFire.StopDelay();
            }
            else
                _tdFire.ResumeDelay(_delayFire);
        }
    }

    private void DelayComplete()
    {
        // Skips firing if a disable cancelled the shot before the callback ran.
        if(_tdWasRunning)
        {
            if (_customBullets.Length > 0)
                _gun.FireBullet(_customBullets[Random.Range(0, _customBullets.Length)]);
            else
                _gun.FireBullet();
        }
    }
}
