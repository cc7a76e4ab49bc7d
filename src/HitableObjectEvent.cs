/*
 * Base for components that run OnEvent when a chosen event of a hitable object happens. On enable
 * it subscribes to damage, dispose or floor-contact events according to the serialized choice, and
 * on disable it removes the same handler. Bounce, land and bounce-exit share one handler that
 * matches the floor status stored at subscribe time. Events pass through only once the object has
 * appeared, unless appearing is not required. Dispose and floor events pass the object's centre,
 * while damage passes the hit position.
 */
using UnityEngine;

public abstract class HitableObjectEvent : MonoBehaviour
{
    [SerializeField]
    private HitableEvent _event = HitableEvent.OnDisposed;
    [SerializeField]
    private Hitable_Obj _obj;
    [SerializeField]
    private bool _mustAppearOnce = true;
    private HitFloorStatus _hitFloor;
    protected abstract void OnEvent(Vector3 pos);

    protected virtual void Awake()
    {
        // Falls back to a Hitable_Obj on this GameObject when none is assigned, so subclasses that
        // override Awake call this base.
        if (_obj == null)
            _obj = GetComponent<Hitable_Obj>();
    }
    private void OnEnable()
    {
        switch (_event)
        {
            case HitableEvent.OnDamaged:
                _obj.OnObjectDamaged += OnDamaged;
                break;
            case HitableEvent.OnDisposed:
                _obj.OnObjectDisposed += OnDisposed;
                break;
            case HitableEvent.OnBounce:
                _obj.OnObjectLand += OnBounce;
                // _event is read again in OnDisable, so it has to stay the same while enabled for
                // the matching handler to be removed.
                _hitFloor = HitFloorStatus.Landed;
                break;
            case HitableEvent.OnLand:
                _obj.OnObjectLand += OnBounce;
                _hitFloor = HitFloorStatus.Enter;
                break;
            case HitableEvent.OnBounceExit:
                _obj.OnObjectLand += OnBounce;
                _hitFloor = HitFloorStatus.Exit;
                break;
            default:
                break;
        }
    }

    private void OnDisable()
    {
        switch (_event)
        {
            case HitableEvent.OnDamaged:
                _obj.OnObjectDamaged -= OnDamaged;
                break;
            case HitableEvent.OnDisposed:
                _obj.OnObjectDisposed -= OnDisposed;
                break;
            case HitableEvent.OnBounce:
                _obj.OnObjectLand -= OnBounce;
                break;
            case HitableEvent.OnLand:
                _obj.OnObjectLand -= OnBounce;
                break;
            case HitableEvent.OnBounceExit:
                _obj.OnObjectLand -= OnBounce;
                break;
            default:
                break;
        }
    }

    private void OnDisposed()
    {
        if (Obj.HasAppearedOnce || !_mustAppearOnce)
            OnEvent(_obj.ObjectCenter);
    }

    private void OnBounce(HitFloorStatus status)
    {
        if (Obj.HasAppearedOnce || !_mustAppearOnce)
        {
            // The object must also be alive, so floor contact after death does not trigger the
            // event.
            if (status == _hitFloor && _obj.g_isAlive)
                OnEvent(_obj.ObjectCenter);
        }
    }
    /// <summary>
    /// Virtual so a subclass can react to the damage details directly, replacing the appearance
    /// check and the call to OnEvent.
    /// </summary>
    protected virtual void OnDamaged(int dmg, Vector3 pos, PopTextType ptype)
    {
        if (Obj.HasAppearedOnce || !_mustAppearOnce)
            OnEvent(pos);
    }

    protected Hitable_Obj Obj
    {
        get
        {
            return _obj;
        }
    }

    public enum HitableEvent
    {
        OnDamaged,
        OnDisposed,
        OnBounce,
        OnBounceExit,
        OnLand,
    }
}
