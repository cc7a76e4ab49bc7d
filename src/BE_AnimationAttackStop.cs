/*
 * Ends the object's attack either when the behaviour is enabled or when it is disabled, as chosen
 * by _onEnable.
 */
using UnityEngine;


public class BE_AnimationAttackStop : HitableBehaviour
{
    [SerializeField]
    private bool _onEnable;

    protected override void OnInit()
    {
        
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if(en && _onEnable)
        {
            Obj.AttackComplete();
        }
        else if(!en && !_onEnable)
        {
            Obj.AttackComplete();
        }
    }
}
