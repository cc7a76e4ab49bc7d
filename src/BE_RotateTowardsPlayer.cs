/*
 * Keeps the container transform looking at the player, blending in over a timed window and then
 * tracking exactly. While _tdRunning is set, FixedUpdate slerps from the current rotation toward
 * the look rotation by the eased timer progress. When the timer ends, the callback clears the flag
 * and the rotation is then set directly each step.
 */
using UnityEngine;

public class BE_RotateTowardsPlayer : HitableBehaviour
{
    [SerializeField]
    private float _lerpTime = 2f;

    private Transform _transform;
    private Transform _target;
    private TimeDelayPlayer _td;
    private bool _tdRunning;
    protected override void OnInit()
    {
        _transform = Obj.TransformContainer;

        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => _tdRunning = false, gameObject);
    }

    protected override void OnEnableBehaviour(bool en)
    {
       if(en)
        {
            _target = PlayerBehaviour.Instance.transform;
            _tdRunning = true;
            _td.StartDelay(_lerpTime);
        }
    }

    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);

        if (frozen)
            _td.StopDelay();
        else
        {
            _tdRunning = true;
            // After a freeze the blend restarts at half the enable duration, for example 1 second
            // with the default of 2.
            _td.StartDelay(_lerpTime * 0.5f);
        }
    }

    private void FixedUpdate()
    {
        // A z of 10 replaces the object's own z. With the object at (2,3) and the player at
        // (5,3,0), the look direction is (3,0,-10).
        Quaternion newRot = Quaternion.LookRotation(_target.position- new Vector3(_transform.position.x,
            _transform.position.y, 10f), Vector3.up);
        if(_tdRunning)
            _transform.rotation = Quaternion.Slerp(_transform.rotation, newRot,
                EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, EaseType.EaseInOut));
        else
            _transform.rotation = newRot;
    }
}
