/*
 * Makes the object bob vertically around its spawn height. It accelerates along DirY until it
 * reaches a random top speed and reverses once it is more than _heightOffset above or below spawn.
 * Speed and acceleration are drawn anew on each enable.
 */
using UnityEngine;
using CustomMidevik;

public class BE_HoverUpDown : HitableBehaviour
{
    [SerializeField]
    private CustomMidevik.MinMaxFloatValue _acc;
    [SerializeField]
    private CustomMidevik.MinMaxFloatValue _speed;
    [SerializeField]
    private float _heightOffset = 1.5f;

    private enum Dir
    {
        Up,
        Down
    }
    private Dir _dir;
    
    private float _currentSpeed;
    private float _currentAcceleration;

    private void FixedUpdate()
    {
        float objPos = Obj.RigidBody.position.y;

        if(Obj.DirY == 1)
        {
            // Force is added only while below the speed cap, so the speed levels off near
            // _currentSpeed.
            if(Obj.RigidBody.velocity.y < _currentSpeed)
            {
                Accelerate();
            }
            // E.g. with spawn height 2 and offset 1.5, the object turns down above 3.5.
            if(objPos > Obj.SpawnHeight + _heightOffset)
            {
                Obj.DirY = -1;
            }
        }
        else
        {
            if(Obj.RigidBody.velocity.y > -_currentSpeed)
            {
                Accelerate();
            }
            if(objPos < Obj.SpawnHeight - _heightOffset)
            {
                Obj.DirY = 1;
            }
        }
    }

    protected override void OnInit()
    {
        // Yields -1 or 1: a truncated 0 gives -1|1 = -1, while 1 or 2 give 0|1 or 1|1 = 1.
        int startDir = (int)(Random.value * 2) - 1 | 1;
        Obj.DirY = startDir;
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if(en)
        {
            _currentSpeed = _speed.RandomValue;
            _currentAcceleration = _acc.RandomValue;
        }
    }

    private void Accelerate()
    {
        Physics2DExtensions.AddForce(Obj.RigidBody, new Vector2(0, Obj.DirY * _currentAcceleration), ForceMode.Acceleration);
    }
}
