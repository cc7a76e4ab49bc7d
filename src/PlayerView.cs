/*
 * Eases the view's x toward a target kept ahead of the player by an offset. It is controlled by
 * static lock state that UnlockPlayerView and LockPlayerView toggle, and a static event fans
 * changes out to the view. While unlocked, the Right and Left modes move the target only one way.
 * After a lock, the view keeps easing for two seconds and then disables. Nothing runs until the
 * player instance is set.
 */
using UnityEngine;
using System;

public class PlayerView : MonoBehaviour 
{
	private const int TIME_LOCK_COMPLETE = 2;
	private const float LOCK_PERCENT_DEFAULT = 0.2f;
	
	public float _lerpSpeed = 0.075f;		//extra soft lerp speed

	private static LockDirection _lockDir = LockDirection.Right;

	private static bool _viewLocked = true;

	private Transform transform;
	private PlayerBehaviour _target;
	private Vector3 _initPos;
	private Vector3 _savedLockPos;
	private static float _lockOffset;

	private TimeDelayPlayer _tdLockComplete;

	public static event Action<bool> PlayerViewLocked = delegate{};
	public static bool ViewLocked
	{
		get{return _viewLocked;}
	}

	public static void UnlockPlayerView(LockDirection lockSide = LockDirection.Right,float percent = LOCK_PERCENT_DEFAULT)
	{
		_lockDir = lockSide;

		// A percent outside (-1, 1) falls back to 0.2, then it is scaled by Width; 0.2 times 8
		// gives 1.6.
		if(percent <= -1 || percent >= 1)
			_lockOffset = LOCK_PERCENT_DEFAULT;
		else
			_lockOffset = percent;

		_lockOffset *= GameCamera.Instance.Width;

		// The event fires only on an actual change of state.
		if(_viewLocked)
		{
			_viewLocked = false;
			PlayerViewLocked(false);
		}
	}

	public static void LockPlayerView()
	{
		if(!_viewLocked)
		{
			_viewLocked = true;
			PlayerViewLocked(true);
		}
	}
	
	private void Awake()
	{
		_tdLockComplete = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TimeDelayLockComplete,gameObject);

		transform = base.transform;
		_initPos = transform.position;
		// Until an unlock sets a target, the view eases towards where it starts.
		_savedLockPos = _initPos;
		PlayerBehaviour.OnPlayerInstanceSet += OnPlayerInstanceSet;
		PlayerViewLocked += OnViewLocked;
		enabled=false;
		// Resetting the static state here does not raise PlayerViewLocked.
		_viewLocked=true;
	}

	private void OnDestroy()
	{
		PlayerBehaviour.OnPlayerInstanceSet -= OnPlayerInstanceSet;
		PlayerViewLocked -= OnViewLocked;
	}

	void LateUpdate()
	{
		if(!_viewLocked)
		{
			switch(_lockDir)
			{
			case LockDirection.Right:
				// The target moves right only while the player is not pushing left. With the
				// player at 10 and offset 1.6, it becomes 11.6 only if the view is still left of
				// 11.6.
				if(_target.playerController.g_hAxis>=0)
				{
					var pos=_target.TransformContainer.position.x+_lockOffset;

					if(transform.position.x < pos)
						_savedLockPos=new Vector3(pos,_initPos.y,_initPos.z);
				}
				break;
			case LockDirection.Left:
				if(_target.playerController.g_hAxis<=0)
				{
					var pos=_target.TransformContainer.position.x+_lockOffset;
					
					if(transform.position.x > pos)
						_savedLockPos=new Vector3(pos,_initPos.y,_initPos.z);
				}
				break;
			case LockDirection.None:
				// None follows the player both ways with no ratchet.
				_savedLockPos=new Vector3(_target.TransformContainer.position.x+_lockOffset,_initPos.y,_initPos.z);
				break;
			}
		}

		// Each frame covers a fixed 7.5% of the remaining gap at the default speed, so easing
		// speed depends on frame rate.
		transform.position = Vector3.Lerp(transform.position,_savedLockPos,_lerpSpeed);
	}

	private void OnViewLocked(bool locked)
	{
		// Lock changes are ignored until a player exists.
		if(_target!=null)
		{
			if(locked)
			{
				_tdLockComplete.StartDelay(TIME_LOCK_COMPLETE);
			}
			else
			{
				_tdLockComplete.StopDelay();
				enabled=true;
			}
		}
	}

	private void OnPlayerInstanceSet()
	{
		_target=PlayerBehaviour.Instance;
		// Once a player exists, the view eases toward _savedLockPos even while locked.
		enabled=true;
	}

	private void TimeDelayLockComplete()
	{
		enabled=false;
	}
}
