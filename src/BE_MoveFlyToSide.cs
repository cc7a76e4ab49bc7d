/*
 * Flies the object along an eased path from its current position to a point beyond the left or
 * right screen edge over _flightDuration, then starts _exitState. Each physics step sets the
 * position from the flight timer's state, and freezing pauses that timer.
 */
using UnityEngine;
using CustomMidevik;

public class BE_MoveFlyToSide : HitableBehaviour 
{
    [SerializeField]
    private bool _flyToNearestSide = true;
    [SerializeField]
    private Vector2 _sideOffset;
    [SerializeField]
    private float _flightDuration = 4f;
    [SerializeField]
    private EaseType _easeType = EaseType.EaseInOut;
    [SerializeField]
    private HitableBehaviourState _exitState;

    private Vector3 _startPos;
    private Vector3 _target;

    private TimeDelayPlayer _tdFlight;

    private void FixedUpdate()
    {
        Obj.RigidBody.position = 
            (Vector2)Vector3.Lerp(_startPos, _target, EaseFunctions.EaseQuad(_tdFlight.g_timer, _tdFlight.g_initTime, _easeType));
    }

    protected override void OnInit()
    {
        _tdFlight = TimerManager.AddTimerCallBack<TimeDelayPlayer>(MovementComplete, gameObject);
    }

    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);
        if (frozen)
        {
            _tdFlight.StopDelay();
        }
        else
        {
            _tdFlight.ResumeDelay(_flightDuration);
        }
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if(en)
        {
            _startPos = Obj.RigidBody.position;
            // The side is chosen by which half of the world the object is in, with x above 0
            // meaning right; it is inverted when not flying to the nearest side.
            int dir = Obj.RigidBody.position.x > 0 ? 1 : -1;
            if(!_flyToNearestSide)
            {
                dir *= -1;
            }
            // E.g. MaxX 10, offset x 2 and dir -1 give a target x of -12.
            float posX = (GameCamera.Instance.MaxX + _sideOffset.x) * dir;
            _target = new Vector3(posX, 
                                  _sideOffset.y,
                                  transform.position.z);

            Obj.DirY = 1;
            Obj.DirX = Obj.RigidBody.position.x > posX ? -1 : 1;

            _tdFlight.StartDelay(_flightDuration);
        }
        else
        {
            _tdFlight.StopDelay();
        }
    }

    private void MovementComplete()
    {
        // On arrival the object faces back toward the centre.
        Obj.DirX = Obj.RigidBody.position.x > 0 ? -1 : 1;
        // Snaps exactly onto the target before handing off to the exit state.
        Obj.RigidBody.position = _target;
        Manager.StartBehaviour(_exitState);
    }
}
