/*
 * Broadcasts a screen shake with the configured duration, speed and magnitude whenever the object
 * lands, listening only while enabled.
 */
using UnityEngine;

public class BE_CameraShakeHitGround : HitableBehaviour 
{
    [SerializeField]
    private float _duration;
    [SerializeField]
    private float _speed;
    [SerializeField]
    private float _magnitude;

    protected override void OnInit()
    {
        
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            Obj.OnObjectLand += OnObjHitFloor;
        }
        else 
        {
            Obj.OnObjectLand -= OnObjHitFloor;
        }
    }

    private void OnObjHitFloor(HitFloorStatus status)
    {
        // Landings before the object has appeared once cause no shake.
        if (status == HitFloorStatus.Landed && Obj.HasAppearedOnce)
        {
            Messenger<float, float, float>.Broadcast(Messages.SHAKE_SCREEN, _duration, _speed, _magnitude);
        }
    }
}
