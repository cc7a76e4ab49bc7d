/*
 * Grows an object from a fraction of its size to full size over _growTime each time it resets.
 * OnSpawn starts a timer and sets the start scale. Update eases between the start and full sizes
 * with a quadratic ease-out, and the timer's callback snaps to full size and stops updates.
 */
using UnityEngine;

public class ScaleToSizeOnSpawn : MonoBehaviour
{
    public float _growTime = 0.33f;
    public float _startSizePercent = 0.2f;
    public Hitable_Obj _obj;

    private TimeDelayPlayer _td;

    private Transform _transform;
    private Vector3 _startSize;

    private void Awake()
    {
        Hitable_Obj obj = GetObj();
        _transform = obj.transform;

        obj.OnObjectReset += OnSpawn;
        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(ScaleComplete, gameObject);

        enabled = false;
    }

    private void OnDestroy()
    {
        Hitable_Obj obj = GetObj();
        obj.OnObjectReset -= OnSpawn;
    }

    private void OnSpawn()
    {
        enabled = true;
        _td.StartDelay(_growTime);

        // A size of (2,2,2) at 0.2 starts at (0.4,0.4,0.4).
        _startSize = _obj.Size * _startSizePercent;
        _transform.localScale = _startSize;
    }

    private void Update()
    {
        _transform.localScale = Vector3.Lerp(_startSize, _obj.Size, EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, EaseType.EaseOut));
    }

    private void ScaleComplete()
    {
        enabled = false;
        _transform.localScale = _obj.Size;
    }

    /// <summary>
    /// Falls back to the component on this object when none is assigned. Awake calls this, so _obj
    /// is set before OnSpawn reads it.
    /// </summary>
    private Hitable_Obj GetObj()
    {
        if (_obj == null) _obj = GetComponent<Hitable_Obj>();
        return _obj;
    }
}
