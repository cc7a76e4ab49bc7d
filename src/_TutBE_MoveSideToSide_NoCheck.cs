/*
 * Pushes the object sideways in DirX at a speed picked from _speedX each time the behaviour is
 * enabled. Force is added only while the x velocity is below that speed in the push direction, so
 * the object tops out near it and is never braked.
 */
using UnityEngine;

public class _TutBE_MoveSideToSide_NoCheck : HitableBehaviour
{
    public CustomMidevik.MinMaxFloatValue _speedX;
    private float _speed;

    private void FixedUpdate()
    {
        Vector2 vel = Obj.RigidBody.velocity;
        float xForce = Obj.DirX * _speed;

        // Example with speed 5: facing right, force applies while vel.x < 5; facing left, while
        // vel.x > -5.
        if ((xForce > 0 && xForce > vel.x) || (xForce < 0 && xForce < vel.x))
        {
            Obj.AddForce(new Vector2(xForce, 0), ForceMode.Acceleration);
        }
    }

    protected override void OnInit()
    {
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            _speed = _speedX.RandomValue;
        }
    }
}
