/*
 * Starts the object's gun firing on enable and stops it on disable. If custom bullets are set, one
 * picked at random is used. Freezing stops firing and unfreezing restarts it, passing false as the
 * second argument.
 */
using UnityEngine;

public class BE_Shoot : HitableBehaviour
{
    [SerializeField]
    private Bullet[] _customBullets;

    private Gun_Abstract _gun;

    protected override void OnInit()
    {
        _gun = Obj.Gun;
    }
    protected override void OnEnableBehaviour(bool en)
    {
        if(en)
        {
            if(_customBullets.Length > 0)
            {
                _gun.Shoot(true, _customBullets[Random.Range(0, _customBullets.Length)]);
            }
            else
                _gun.Shoot(true);
        }
        else
            _gun.Shoot(false);
    }
    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);

        _gun.Shoot(!frozen, false);
    }

}
