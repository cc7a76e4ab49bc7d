/*
 * Eases the object's container transform from the rotation it has at enable to a fixed look
 * rotation built from the serialized direction. Update slerps each frame by the eased timer
 * progress. RotateComplete snaps to the target, marks completion and disables the component.
 * _tdComplete gates freeze handling so a finished or disabled turn is not resumed.
 */
using UnityEngine;

public class BE_RotateFaceTowardsVector : HitableBehaviour
{
    [SerializeField]
    private Vector3 _lookDir;
    [SerializeField]
    private float _rotateTime = 1f;
    [SerializeField]
    private EaseType _easeType = EaseType.EaseOut;

    private Quaternion _targetRot;
    private Quaternion _startRot;
    private Transform _transform;
    private TimeDelayPlayer _tdRotate;
    private bool _tdComplete;

    private void Update()
    {
        //first
        float t = EaseFunctions.EaseQuad(_tdRotate.g_timer, _tdRotate.g_initTime, _easeType);
        //just rotate
        _transform.rotation = Quaternion.Slerp(_startRot, _targetRot, t);
    }
    protected override void OnInit()
    {
        _transform = Obj.TransformContainer;

        _tdRotate = TimerManager.AddTimerCallBack<TimeDelayPlayer>(RotateComplete, gameObject);

        // The target depends only on the serialized vector, so it is computed once here rather
        // than on each enable.
        _targetRot = Quaternion.LookRotation(_lookDir, Vector3.up);
    }
    protected override void OnEnableBehaviour(bool en)
    {
        if(en)
        {
            _tdComplete = false;
            _startRot = _transform.rotation;
           
            //tranistion
            _tdRotate.StartDelay(_rotateTime);
        }
        else
        {
            _tdComplete = true;
            _tdRotate.StopDelay();
        }

        if (_rotateTime <= 0f)
            enabled = false;
    }

    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);

        if(!_tdComplete)
        {
            if(frozen)
            {
                _tdRotate.StopDelay();
            }
            else
            {
                // Resumes the stopped timer instead of restarting it, so progress made before the
                // freeze is kept.
                _tdRotate.ResumeDelay(_rotateTime);
            }
        }
    }

    private void RotateComplete()
    {
        _tdComplete = true;
        _transform.rotation = _targetRot;

        enabled = false;
    }
}
