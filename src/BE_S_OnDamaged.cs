/*
 * Counts an exit step every time the object takes damage while the behaviour is enabled,
 * regardless of amount, position or text type.
 */
using UnityEngine;

public class BE_S_OnDamaged : HitableBehaviour_Exit
{
    protected override void OnInit()
    {
        base.OnInit();
    }
    protected override void OnEnableBehaviour(bool en)
    {
        base.OnEnableBehaviour(en);

        if (en)
            Obj.OnObjectDamaged += OnDamaged;
        else
            Obj.OnObjectDamaged -= OnDamaged;
    }

    private void OnDamaged(int dmg, Vector3 pos, PopTextType pType)
    {
        IncreaseCount();
    }
}
