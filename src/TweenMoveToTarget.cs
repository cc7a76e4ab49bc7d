/*
 * Moves its transform from a start point to a target with quadratic ease-in-out over _moveTime, in
 * local or world space, then writes the target exactly when the timer completes. A private
 * transform field shadows the inherited one and doubles as the flag that Init has run.
 */
using UnityEngine;

public class TweenMoveToTarget : MonoBehaviour
{
    [SerializeField]
    private float _moveTime = 0.5f;
	[SerializeField]
	private bool _localSpace;

	private TimeDelayPlayer _tdMove;
	private Vector3 _target;
    private Vector3 _startPos;
	private Transform transform;

	private void Awake()
	{
		// Init also runs from MoveToTarget when that is called before Awake; a move started there
		// goes on.
		if (transform == null)
		{
			enabled = false;
			Init();
		}
	}

	private void Update()
	{
		if (_localSpace)
		{
		    transform.localPosition = Vector3.Lerp(_startPos, _target, 
		                                    EaseFunctions.EaseQuad(_tdMove.g_timer,
		                                                      _tdMove.g_initTime,
		    				                                     EaseType.EaseInOut));
        }
		else
		{
		    transform.position = Vector3.Lerp(_startPos, _target, 
		                                      EaseFunctions.EaseQuad(_tdMove.g_timer,
		                                                        _tdMove.g_initTime,
		                                                       EaseType.EaseInOut));
		}
	}
    
	private void Init()
	{
		transform = base.transform;
        _tdMove = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => 
		{
            enabled = false;
			if (_localSpace)
			{
				transform.localPosition = _target;
			}
            else
			{
			    transform.position = _target;
			}
        }, gameObject);
	}

	/// <summary>
	/// Writes the start in whichever space the tween uses.
	/// </summary>
	public void ResetPosition()
	{
		if (_localSpace)
		{
			transform.localPosition = _startPos;
		}
		else
		{
			transform.position = _startPos;
		}
	}

	public void MoveToTarget(Vector3 target, Vector3 startPos)
    {
		if (transform == null)
		{
			Init();
		}
		// A call whose target equals its start is ignored unless a move is running, in which case
		// the move is set afresh from startPos toward that point.
		if (target != startPos || _tdMove.g_isRunning)
		{
	        _tdMove.StartDelay(_moveTime);
	        _startPos = startPos;
	        _target = target;
	        enabled = true;
		}
    }

	public void MoveToTarget(Vector3 target)
	{
		// Reads the inherited transform, because the private field is still null when this is
		// called before Init.
		MoveToTarget(target, _localSpace ? base.transform.localPosition : base.transform.position);
	}
}
