/*
 * Drives the object sideways along DirX at a speed drawn anew on each enable, but only while
 * airborne. The required BE_ChangeDirOffScreen flips DirX at the screen edges.
 */
using UnityEngine;

[RequireComponent(typeof(BE_ChangeDirOffScreen))]
public class BE_MoveSideToSide : HitableBehaviour 
{
    public CustomMidevik.MinMaxFloatValue _speedX;

    private float _speed;

    private void FixedUpdate()
    {
        Vector2 mov = Obj.RigidBody.velocity;
        float targetX = Obj.DirX * _speed;
        // Accelerates only while slower than the target; e.g. a target of -4 with a velocity of -5
        // adds nothing.
        if (targetX > 0f && targetX > mov.x || targetX < 0f && targetX < mov.x)
        {
            Obj.AddForce(new Vector2(targetX, 0f), ForceMode.Acceleration);
        }
    }

    protected override void OnInit()
    {
        
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if(en)
        {
            _speed = _speedX.RandomValue;
            Obj.OnObjectLand += HitFloor;
        }
        else
        {
            Obj.OnObjectLand -= HitFloor;
        }
    }

    private void HitFloor(HitFloorStatus status)
    {
        // Movement stops on landing and resumes for any other floor status.
        if(status == HitFloorStatus.Landed)
        {
            enabled = false;
        }
        else
        {
            enabled = true;
        }
    }
}
