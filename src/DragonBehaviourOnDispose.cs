using UnityEngine;
using CustomMidevik;

public class DragonBehaviourOnDispose : MonoBehaviour {
	
	private const float MIN_FLY_SPEED = 2f;
	private const float MAX_FLY_SPEED = 4f;
	private const float MAX_ROTATION_TIME = 4f;
	private const float MIN_ROTATION_TIME = 2.75f;
	private const float MAX_DISTANCE = 150f;
	
	public PlayerFamiliar _familiar;
	public Transform _target;
	public MinMaxFloatValue _targetRotX;							//Rotation of the dragon to face after dead. This is for the std of the random generator
	public MinMaxFloatValue _targetRotY;
	
	private Vector3 _startRotation = Vector3.one;
	private Vector3 _targetRot;
	
	private TimeDelayPlayer _tdRotation;
	
	private float _flySpeed;		//std that is calculated at dispose
	
	private bool _playerSet = false;
	
	void Awake() {
		_familiar.OnPlayerSet += OnPlayerSet;
		
		_tdRotation = TimerManager.AddTimer<TimeDelayPlayer>(gameObject);
		
		// Stays off until the player dies; OnDispose turns Update on.
		enabled = false;
	}
	
	void OnDestroy() {
		_familiar.OnPlayerSet -= OnPlayerSet;
		
		// The death listener is removed only if OnPlayerSet added it.
		if(_playerSet == true) {
			Messenger.RemoveListener(Messages.PLAYER_DEATH, OnDispose);
		}
	}
	
	void OnPlayerSet(PlayerBehaviour p) {
		_playerSet = true;
		Messenger.AddListener(Messages.PLAYER_DEATH, OnDispose);
	}
	
	void Update() {
		// Read before this frame's move, so the range check lags one frame.
		float pos = _target.position.x;			//The pos to check for if it goes past screen
		
		_target.rotation = Quaternion.Slerp( Quaternion.Euler(_startRotation), Quaternion.Euler(_targetRot),  
											EaseFunctions.EaseQuad(_tdRotation.g_timer, _tdRotation.g_initTime, EaseType.EaseInOut) );
		
		// Speed ramps up with the rotation timer's progress. The Vector2 cast drops z, so movement
		// stays in the x-y plane.
		_target.position += (Vector3)((Vector2)(_flySpeed * _target.forward * _tdRotation.g_percentComplete * GameDelta.g_playerDTime));

		// Stops once x passes ±150, leaving the object where it is.
		if(pos > MAX_DISTANCE || pos < -MAX_DISTANCE) {
			enabled = false;
		}
	}
	
	void OnDispose() {
		_flySpeed = Random.Range(MIN_FLY_SPEED, MAX_FLY_SPEED);
		
		// The z angle is dropped; only x and y are eased toward the target.
		_startRotation = (Vector3)(Vector2)_target.rotation.eulerAngles;
		
		//Randomly to determine which way the rotation is going, rather than always going clockwise
		int r = ((int)(Random.value * 2)) - 1;	//If this is 0, use 1, if it is -1, use -1, Leaves the value of 0! (is randomInt * 2 - 1)
		
		// Forces the lowest bit on: 0 becomes 1 and -1 stays -1, so the y turn is never zero.
		r |= 1;
		
		_targetRot = new Vector3( _targetRotX.RandomValue, _targetRotY.RandomValue * r, 0);
		
		// The turn lasts 2.75 to 4 seconds, and the same timer scales the fly speed.
		_tdRotation.StartDelay(Random.Range(MIN_ROTATION_TIME, MAX_ROTATION_TIME));
		
		enabled = true;
	}
}
