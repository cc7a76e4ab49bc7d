/*
 * Tweens localScale linearly from a start scale to a target over _scaleTime, then writes the exact
 * target and raises OnTweenComplete when the timer completes.
 */
using UnityEngine;

public class TweenScaleToTarget : MonoBehaviour 
{
    [SerializeField]
    private float _scaleTime = 0.5f;

    public event System.Action OnTweenComplete;

    private TimeDelayPlayer _tdScale;
	private Vector3 _targetScale;
    private Vector3 _startScale;
	private Transform transform;

	private void Awake()
	{
		Init();
	}

	private void OnDisable()
	{
		// Turning the component off when its object is disabled keeps Update from running on a
		// stale tween once the object is turned back on; only ScaleToTarget enables it again.
		enabled = false;
	}

	private void Update()
	{
		transform.localScale = Vector3.Lerp(_startScale, _targetScale,
										_tdScale.g_percentComplete);
	}
    
	private void Init()
	{
		transform = base.transform;
        _tdScale = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => 
		{
            enabled = false;
            transform.localScale = _targetScale;
            if (OnTweenComplete != null)
            {
                OnTweenComplete();
            }
        }, gameObject);
        enabled = false;
	}

	public void ScaleToTarget(Vector3 target, Vector3 startScale)
    {
		if (transform == null)
		{
			Init();
		}
        // Equal start and target scales are ignored unless a tween is running.
        if (target != startScale || _tdScale.g_isRunning)
        {
            _tdScale.StartDelay(_scaleTime);
            _startScale = startScale;
            _targetScale = target;
            enabled = true;
        }
    }

	public void ScaleToTarget(Vector3 target)
    {
        ScaleToTarget(target, transform.localScale);
    }
}
