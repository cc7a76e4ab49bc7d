/*
 * Animates a tutorial object in from an offset position and a reduced scale. When this object's
 * Hitable_Obj is disposed, it activates and resets the follow-on targets and kills the listed
 * objects. Each enable restarts a 0.33 s timer whose eased progress drives position and scale
 * every frame, and the timer's completion snaps both to their final values. Start works out the
 * start and end points, optionally anchored to the camera's left or right edge.
 */
using UnityEngine;

public class TutorialActivateOnDispose : MonoBehaviour
{
    public Vector2 _posOffsetRelativeToCam;
    public Hitable_Obj[] _targets;
    public Hitable_Obj[] _disableOnDispose;
    public bool _needsCamOffset = true;
    public float _startScaleSize = 0.25f;

    private TimeDelayPlayer _tdGotoPos;

    private Vector3 _targetPos;
    private Vector3 _startPos;
    private Vector3 _initScale;
    /// <summary>
    /// Hides the inherited transform property; Awake caches base.transform in it.
    /// </summary>
    private Transform transform;

    private void Awake()
    {
        transform = base.transform;
        _initScale = transform.localScale;
        _tdGotoPos = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDComplete, gameObject);       
        GetComponent<Hitable_Obj>().OnObjectDisposed += OnObjDisposed;
    }

    private void OnDestroy()
    {
        GetComponent<Hitable_Obj>().OnObjectDisposed -= OnObjDisposed;
    }

    private void OnEnable()
    {
        _tdGotoPos.StartDelay(0.33f);
    }

    private void Start()
    {
        // The target shifts only in x, while the start is pushed back in x and down in y. Example:
        // position (2, 1) and offset (1, 3) give target (3, 1) and start (1, -2).
        _targetPos = new Vector3(transform.position.x + _posOffsetRelativeToCam.x, transform.position.y, transform.position.z);
        _startPos = new Vector3(transform.position.x - _posOffsetRelativeToCam.x, transform.position.y - _posOffsetRelativeToCam.y, transform.position.z);

        if (_needsCamOffset)
        {
            // Anchors to the right camera edge when the object sits at positive x, otherwise to
            // the left. Example: MaxX 8 and offset x 1 give target x 9 and start x 7.
            float initX = transform.position.x > 0 ? GameCamera.Instance.MaxX : GameCamera.Instance.MinX;
            _targetPos.x = initX + _posOffsetRelativeToCam.x;
            _startPos.x = initX - _posOffsetRelativeToCam.x;
        }

        transform.position = _startPos;
        transform.localScale = _initScale * _startScaleSize;
    }

    private void Update()
    {
        float time = EaseFunctions.EaseQuad(_tdGotoPos.g_timer, _tdGotoPos.g_initTime, EaseType.EaseOut);
        // Vector3.Lerp clamps its factor to 0..1, so the position stays between start and target.
        transform.position = Vector3.Lerp(_startPos, _targetPos, time);
        transform.localScale = Vector3.Lerp(_initScale * _startScaleSize, _initScale, time);
    }

    private void TDComplete()
    {
        // Snaps to the exact end values.
        transform.position = _targetPos;
        transform.localScale = _initScale;
    }

    private void OnObjDisposed()
    {
        for (int i = 0; i < _targets.Length; i++)
        {
            _targets[i].gameObject.SetActive(true);
            _targets[i].Reset();
        }

        for (int i = 0; i < _disableOnDispose.Length; i++)
        {
            // Kill is called with false on each listed object.
            _disableOnDispose[i].Kill(false);
        }
    }
}
