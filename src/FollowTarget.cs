/*
 * Eases this object's local position from where it stands to a given local target over
 * _timeToTarget seconds of player time. The component stays enabled only while that movement runs.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {
	
	private Transform transform;
	private TimeDelayPlayer _td;
	
	public float _timeToTarget = 1f;
	
	private Vector3 _startPos;
	private Vector3 _targetPos;
	
	void Awake() {
		transform = base.transform;
		_startPos = Vector3.zero;
		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(Complete, gameObject);
		enabled = false;
	}
	
	void Update() {
		transform.localPosition = Vector3.Lerp(_startPos, _targetPos, EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, EaseType.EaseOut));
	}
	
	public void FollowLocalTarget(Vector3 target) {
		_startPos = transform.localPosition;
		_targetPos = target;
		_td.StartDelay(_timeToTarget);
		enabled = true;
	}
	
	void Complete() {
		enabled = false;
		
		// Snaps exactly onto the target, since the last eased frame can stop just short of it.
		transform.localPosition = _targetPos;
	}
}
