/*
 * Counts an exit step each time the object reports Landed on the floor, listening only while the
 * behaviour is enabled; other floor statuses are ignored.
 */
using UnityEngine;

public class BE_S_Bounce : HitableBehaviour_Exit
{
    protected override void OnInit()
    {
        base.OnInit();
    }

    protected override void OnEnableBehaviour(bool en)
    {
        base.OnEnableBehaviour(en);

        if (en)
        {
            Obj.OnObjectLand += OnObjHitFloor;
        }
        else
            Obj.OnObjectLand -= OnObjHitFloor;
    }

    private void OnObjHitFloor(HitFloorStatus status)
    {
        if (status == HitFloorStatus.Landed)
            IncreaseCount();
    }
}
