/*
 * Makes the object perform an attack each time its gun fires, subscribing to the gun's shot event
 * only while the behaviour is enabled.
 */
using UnityEngine;

public class BE_AnimGunFire : HitableBehaviour
{
    [SerializeField]
    private bool _isTrigger;
    [SerializeField]
    private EnemyAttackState _attackState = EnemyAttackState.OnTouchAttack;

    private Gun_Abstract _gun;

    protected override void OnInit()
    {
        // Cached once at init, so the same gun is both subscribed and unsubscribed.
        _gun = Obj.Gun;
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if(en)
        {
            _gun.OnShotFired += OnFired;
        }
        else
        {
            _gun.OnShotFired -= OnFired;
        }
    }

    private void OnFired()
    {
        Obj.Attack(_attackState, _isTrigger);
    }
}
