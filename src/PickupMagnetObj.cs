/*
 * Flies a collected drop toward a target, easing out over the drop's RemoveDelayPickup time. On
 * pickup it broadcasts itself with its pickup type, and a PickupMagnet of the same type answers by
 * calling GotoTransform. Update moves the object only while the timer runs, and the timer's
 * completion disables it again.
 */
using UnityEngine;

[RequireComponent(typeof(Drop))]
public class PickupMagnetObj : MonoBehaviour
{    
    Vector3 _targetPos;
    Vector3 _startPos;

    TimeDelayPlayer _tDelay;
    Camera _cam;
    Drop _drop;
    Transform transform;

    void Awake()
    {
        _drop = GetComponent<Drop>();
        _drop.OnItemPickedUp += OnPickedUp;        
        transform = base.transform;
        _tDelay = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => { enabled = false; }, gameObject);        
        enabled = false;
    }

    void OnDestroy()
    {
        _drop.OnItemPickedUp -= OnPickedUp;
    }

    void OnDisable()
    {
        enabled = false;
    }

    void OnPickedUp(PlayerBehaviour pb)
    {
        Messenger<PickupMagnetObj, PickUpType>.Broadcast(Messages.MAGNET_ITEM_PICKED_UP, this, _drop._pickUpType);
    }

    public void GotoTransform(Camera cam, Transform t)
    {
        _cam = cam;
        // The target is mapped through screen space from the given camera into the main camera's
        // world, and then it takes the target's own z.
        _targetPos = Camera.main.ScreenToWorldPoint(_cam.WorldToScreenPoint(t.position));
        _targetPos.z = t.position.z;
        GotoPosition(_targetPos, _drop.RemoveDelayPickup);
    }

    public void GotoPosition(Vector3 position, float time)
    {
        // Completion only disables Update, so the object stays where the last frame left it.
        _tDelay.StartDelay(time);
        _targetPos = position;
        // The start position is read here, so the ease runs from wherever the object is when
        // called.
        _startPos = transform.position;
        enabled = true;
    }

    void Update()
    {
        // An ease-out curve makes the motion fast at first and slow near the target.
        transform.position = Vector3.Lerp(_startPos, _targetPos, EaseFunctions.EaseQuad(_tDelay.g_timer, _tDelay.g_initTime, EaseType.EaseOut));
    }
}
