/*
 * Makes a live object hop forward each time it lands, with the height and length of each hop drawn
 * from random ranges.
 */
using UnityEngine;
using CustomMidevik;

public class BE_BounceOnFloor : HitableBehaviour 
{
    public MinMaxFloatValue _jumpHeight;
    public MinMaxFloatValue _jumpLength;

    protected override void OnInit()
    {
        
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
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
        if (Obj.g_isAlive)
        {
            switch (status)
            {
                case HitFloorStatus.Enter:
                    // On contact, horizontal velocity moving along DirX is zeroed so each hop
                    // starts from rest sideways; velocity against DirX is kept.
                    if (Obj.RigidBody.velocity.x * Obj.DirX > 0f)
                    {
                        Obj.SetForce(0f, Obj.RigidBody.velocity.y);
                    }
                    break;
                case HitFloorStatus.Landed:
                    Obj.DirY = 1;
                    // VelocityChange adds the random jump directly; e.g. a length of 3 with DirX
                    // -1 adds -3 to x.
                    Obj.AddForce(new Vector2(_jumpLength.RandomValue * Obj.DirX, _jumpHeight.RandomValue), ForceMode.VelocityChange);
                    break;
                default:
                    break;
            }
        }
    }
}
