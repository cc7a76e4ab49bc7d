/*
 * Counts an exit step for every shot the object's gun reports, fetching the gun once at init and
 * listening only while enabled.
 */
using UnityEngine;

public class BE_S_ExitAfterShotsFired : HitableBehaviour_Exit
{
    private Gun_Abstract _gun;
    protected override void OnInit()
    {
        base.OnInit();

        _gun = Obj.Gun;
    }
    protected override void OnEnableBehaviour(bool en)
    {
        base.OnEnableBehaviour(en);

        if (en)
            _gun.OnShotFired += OnShotFired;
        else
            _gun.OnShotFired -= OnShotFired;

    }
    private void OnShotFired()
    {
        IncreaseCount();
    }

}
