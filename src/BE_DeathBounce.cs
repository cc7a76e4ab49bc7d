/*
 * Bounces the object off the floor each time it lands, turning its horizontal speed into spin.
 */
using UnityEngine;

public class BE_DeathBounce : HitableBehaviour
{
    [SerializeField]
    private float _bounceSpinDamp = 0.33f;
    [SerializeField]
    private float _bounceStrength = 1.5f;

    protected override void OnInit()
    {

    }

    protected override void OnEnableBehaviour(bool en)
    {
        if(en)
        {
            Obj.OnObjectLand += OnHitFloor;
        }
        else
        {
            Obj.OnObjectLand -= OnHitFloor;
        }
    }

    private void OnHitFloor(HitFloorStatus status)
    {
        switch (status)
        {
            case HitFloorStatus.Landed:
                Obj.DirY = 1;
                // Spin is horizontal speed times the damp; e.g. 3 × 0.33 gives about 1.
                Obj.RigidBody.angularVelocity = Obj.RigidBody.velocity.x * _bounceSpinDamp;
                // Adds minus the vertical velocity times strength; e.g. landing at -4 with
                // strength 1.5 adds 6 upward.
                Obj.AddForce(new Vector2(0f, -Obj.RigidBody.velocity.y * _bounceStrength), ForceMode.VelocityChange);
                break;
            default:
                break;
        }
    }
}
