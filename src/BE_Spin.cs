/*
 * Spins the object's own transform about its local Y axis by a fixed random amount each physics
 * step. The amount is redrawn in the range -force to force on every enable or disable. With cancel
 * on land, a Landed event disables the component and stops the spin.
 */
using UnityEngine;

public class BE_Spin : HitableBehaviour
{
    [SerializeField]
    private float _spinForce;
    [SerializeField]
    private bool _cancelOnHitFloor = true;

    private Transform _transform;
    private float _spin;


    private void FixedUpdate()
    {
        _transform.Rotate(0f, _spin, 0f, Space.Self);
    }

    protected override void OnInit()
    {
        _transform = Obj.transform;
    }
    protected override void OnEnableBehaviour(bool en)
    {
        _spin = Random.Range(-_spinForce, _spinForce);

        if (_cancelOnHitFloor)
        {
            if (en)
                Obj.OnObjectLand += OnBounce;
            else
                Obj.OnObjectLand -= OnBounce;
        }
    }

    private void OnBounce(HitFloorStatus status)
    {
        if (status == HitFloorStatus.Landed)
            enabled = false;
    }
}
