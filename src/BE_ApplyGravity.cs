/*
 * Applies a constant downward acceleration each physics step until the object lands. On landing it
 * zeroes vertical velocity and disables itself; any other floor status turns it back on.
 */
using UnityEngine;

public class BE_ApplyGravity : HitableBehaviour
{
    [SerializeField]
    private float _dropSpeed = 17.5f;

    protected override void OnInit()
    {
        
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if(en)
        {
            Obj.OnObjectLand += HitFloor;
            enabled = true;
        }
        else
        {
            Obj.OnObjectLand -= HitFloor;
        }
    }

    private void FixedUpdate()
    {
        float moveY = Obj.RigidBody.velocity.y;
        // Once the object is actually falling, DirY is set to down even if it is still marked up.
        if(Obj.DirY > 0 && moveY < 0f)
        {
            Obj.DirY = -1;
        }

        Obj.AddForce(new Vector2(0, -_dropSpeed), ForceMode.Acceleration);
    }

    private void HitFloor(HitFloorStatus status)
    {
        if(status == HitFloorStatus.Landed)
        {
            // Horizontal velocity is kept; only the vertical part is cleared.
            Obj.SetForce(new Vector2(Obj.RigidBody.velocity.x, 0));
            enabled = false;
        }
        else
        {
            enabled = true;
        }
    }
}
