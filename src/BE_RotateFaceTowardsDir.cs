/*
 * Turns the object's container transform to face its current horizontal direction each time that
 * direction changes. OnDirChanged records the current rotation as the start, builds a look
 * rotation along ±X plus a pitch offset as the target, and arms the timer. FixedUpdate then slerps
 * between the two using the eased timer progress. When the timer ends, RotateComplete snaps to the
 * target and disables the component. With velocity waiting on, the timer only starts once the
 * rigidbody's X velocity has the same sign as DirX. A rotate time of zero or less makes every turn
 * instant.
 */
using UnityEngine;

public class BE_RotateFaceTowardsDir : HitableBehaviour
{
    [SerializeField]
    private float _offset;
    [SerializeField]
    private float _rotateTime = 1f;
    [SerializeField]
    private bool _waitForVelocity = true;
    [SerializeField]
    private EaseType _easeType = EaseType.EaseOut;

    private Quaternion _targetRot;
    private Quaternion _startRot;
    private Transform _transform;
    private TimeDelayPlayer _tdRotate;

    private bool _readyToTurn;

    private void FixedUpdate()
    {
        if (_readyToTurn)
        {
            //first
            float t = EaseFunctions.EaseQuad(_tdRotate.g_timer, _tdRotate.g_initTime, _easeType);
            //just rotate
            _transform.rotation = Quaternion.Slerp(_startRot, _targetRot, t);
        }
        else //look for momentum
        {
            // Waiting ends only when velocity and facing agree in sign, so a zero X velocity keeps
            // it waiting. The timer is started here rather than at the direction change.
            if ((Obj.DirX > 0 && Obj.RigidBody.velocity.x > 0f) ||
                (Obj.DirX < 0 && Obj.RigidBody.velocity.x < 0f))
            {
                _tdRotate.StartDelay(_rotateTime);
                _readyToTurn = true;
            }
        }
    }
    protected override void OnInit()
    {
        _transform = Obj.TransformContainer;

        _tdRotate = TimerManager.AddTimerCallBack<TimeDelayPlayer>(RotateComplete, gameObject);
    }
    protected override void OnEnableBehaviour(bool en)
    {
        if(en)
        {
            Obj.OnObjectDirXChange += OnDirChanged;
            OnDirChanged(Obj.DirX);
        }
        else
        {
            _tdRotate.StopDelay();
            Obj.OnObjectDirXChange -= OnDirChanged;
        }

        // With no positive rotate time there is nothing to animate, so the per-step update stays
        // off and turns happen only through the instant branch in OnDirChanged.
        if (_rotateTime <= 0f)
            enabled = false;
    }

    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);

        if(frozen)
        {
            _tdRotate.StopDelay();
        }
        else
        {
            // On unfreeze the turn is rebuilt from the current rotation and the timer restarts for
            // the full rotate time rather than resuming.
            if (!Obj.IsFrozen)
                OnDirChanged(Obj.DirX);
        }
    }
    private void OnDirChanged(int xDir)
    {
        _startRot = _transform.rotation;

        // For xDir 1 the look rotation faces +X (yaw 90) and for -1 it faces -X (yaw 270). The
        // offset is then added to the Euler X angle, tilting the target by that many degrees.
        _targetRot = Quaternion.LookRotation(new Vector3(xDir, 0f, 0f), Vector3.up);
        _targetRot = Quaternion.Euler(_targetRot.eulerAngles + new Vector3(_offset, 0f, 0f));

        if (_rotateTime > 0f)
        {
            _tdRotate.StopDelay();
            // When waiting is on, the turn is held back until FixedUpdate sees matching velocity;
            // otherwise the timer starts at once.
            _readyToTurn = !_waitForVelocity;
            if(_readyToTurn)
                _tdRotate.StartDelay(_rotateTime);

            enabled = true;
        }
        else //instant motion
            RotateComplete();
    }
    private void RotateComplete()
    {
        _transform.rotation = _targetRot;

        enabled = false;
    }
}
