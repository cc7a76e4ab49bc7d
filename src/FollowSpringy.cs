/*
 * Pulls this object toward the target plus _offset with a damped spring, after detaching it from
 * its parent so that it moves in world space. Each Update invokes TotalVelocity, which holds
 * NormalVelocity from Awake onward and also holds ExtraVelocity while an AddForce push eases out.
 * It then moves by the velocity times the player delta time and clamps y at zero. A game pause
 * zeroes the velocity, and with _enabledelay set, the snap to the target waits on a timer instead
 * of happening at once.
 */
using UnityEngine;

public class FollowSpringy : MonoBehaviour {

	[SerializeField]
	private Transform _target;
	[SerializeField]
	private Vector3 _offset;	//Distance from target, offset from target
	[SerializeField]
	private bool _enabledelay;
	[SerializeField]
	private float _damp = 0.95f;
	
	private static readonly Vector3 V_ZERO = new Vector3(0f, 0f, 0f);
	
	private delegate void CalculateVelocityDelegate();
	private event CalculateVelocityDelegate TotalVelocity;
	
	private Transform transform;
	private Vector3 _velocity;
	private Vector3 _extraForce;
	private Vector3 _extraForceStart;
	
	private bool _savePause;
	
	private Vector3 _initScale;
	
	private TimeDelayPlayer _tdExtraForce;
	private TimeDelay _tdInitPos;
	private bool _tdRunning;
	
	void Awake() {
		_tdInitPos = TimerManager.AddTimerCallBack<TimeDelay>(InitPos, gameObject);
		_tdExtraForce = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDComplete, gameObject);
		
		transform = base.transform;
		// Captured while still parented, so that Start can apply the former world scale as the
		// local scale of the detached object.
		_initScale = transform.lossyScale;
		transform.parent = null;
		
		TotalVelocity += NormalVelocity;
	}
	
	void OnDestroy() {
		TotalVelocity -= NormalVelocity;
	}
	
	void OnEnable() {
		GameDelta.OnPaused += OnGamePaused;
		
		//Prevents populating all the objects at once, stalling the system at load
		if(_enabledelay == true) {
			_tdInitPos.StartDelay();
		}
		else {
			InitPos();
		}
		
		_velocity = Vector3.zero;
	}
	
	void OnDisable() {
		GameDelta.OnPaused -= OnGamePaused;
	}
	
	void Start() {
		//Prevents populating all the objects at once, stalling the system at load
		if(_enabledelay == true) {
			_tdInitPos.StartDelay();
		}
		else {
			InitPos();
		}
		
		transform.localScale = _initScale;
	}
	
	public void AddForce(Vector3 force, float duration) {
		_extraForce += transform.rotation * force;
		_extraForceStart = _extraForce;		//Store this value and then move through to V_ZERO through ease
		
		// The flag keeps ExtraVelocity subscribed only once, however many AddForce calls overlap.
		if(_tdRunning == false) {
			TotalVelocity += ExtraVelocity;
			_tdRunning = true;
		}
		
		_tdExtraForce.StartDelay(duration);
	}
	
	void InitPos() {
		transform.position = _target.position + _offset;
	}

	void Update() {
		TotalVelocity.Invoke();
		
		Vector3 pos = transform.position + _velocity * GameDelta.g_playerDTime;
		if(pos.y < 0f) {
			pos.y = 0f;
		}
		
		transform.position = pos;
	}

	void NormalVelocity() {
		// Spring step: starting from rest, a gap of 2 adds 2 to the velocity, which a _damp of
		// 0.95 then cuts to 1.9.
		_velocity += (_target.position + _offset) - transform.position;
		_velocity *= _damp;
	}
	
	void ExtraVelocity() {
		// Eases the push from its start value down to zero over the timer's duration, dropping
		// fastest at first.
		_extraForce = Vector3.Lerp(_extraForceStart, V_ZERO, EaseFunctions.EaseQuad(_tdExtraForce.g_timer, _tdExtraForce.g_initTime, EaseType.EaseOut));
		
		_velocity += _extraForce;
	}
	
	void TDComplete() {
		_extraForce = V_ZERO;
		TotalVelocity -= ExtraVelocity;
		_tdRunning = false;
	}
	
	void OnGamePaused(bool pause) {
		if(pause == true) {
			_velocity = V_ZERO;
		}
	}
}
