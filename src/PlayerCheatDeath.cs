/*
 * Animates a cheat-death revive in three timed phases. OnCheatDeath makes the root kinematic and
 * lifts it toward _liftHeight while turning it to the player's facing. The lift timer starts a
 * hover. The hover timer freezes every bone, records its pose and starts the return, in which
 * Update blends each bone back to the pose saved at disposal. The return timer resets the player,
 * passes _healthPercentRecover to SetHealth and disables the component so Update stops.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerBehaviour))]
public class PlayerCheatDeath : MonoBehaviour 
{
	public Rigidbody _root;

	public float _healthPercentRecover = 0.1f;

	void Awake()
	{
		_player = GetComponent<PlayerBehaviour>();
		_player.OnCheatDeath += OnCheatDeath;
		_player.OnObjectDisposed += OnPlayerDisposed;

		_rigidBodies = GetComponentsInChildren<Rigidbody>();

		// Slot 0 holds each bone's local pose saved at disposal, and slot 1 the pose captured when
		// hovering ends. The return phase blends from slot 1 to slot 0.
		_posRBodies = new Vector3[2][];
		_rotRBodies = new Quaternion[2][];
		
		for(int i = 0; i < 2; i++)
		{
			_posRBodies[i] = new Vector3[_rigidBodies.Length];
			_rotRBodies[i] = new Quaternion[_rigidBodies.Length];
		}
		// Update does nothing useful until OnCheatDeath enables the component.
		enabled = false;

		_tDelayLift = TimerManager.AddTimerCallBack<TimeDelayPlayer>(()=>{
			_tDelayHover.StartDelay(_hoverTime);
			_state = ResurrectState.Hovering;
		}, gameObject);

		_tDelayHover = TimerManager.AddTimerCallBack<TimeDelayPlayer>(()=>{
			VFX ret = ParticleFactory.CreateParticle(_vfxAuraReturn, _root.position);
			ret.transform.parent = _root.transform;

			_tDelayReturn.StartDelay(_returnTime);

			for(int i = 0; i < _rigidBodies.Length; i++)
			{
				_rigidBodies[i].isKinematic = true;
				_posRBodies[1][i] = _rigidBodies[i].transform.localPosition;
				_rotRBodies[1][i] = _rigidBodies[i].transform.localRotation;
			}

			_state = ResurrectState.Returning;
		}, gameObject);

		_tDelayReturn = TimerManager.AddTimerCallBack<TimeDelayPlayer>(()=>{
			_player.Reset();
			// With the default 0.1, the revived player gets 0.1 passed as its health.
			_player.SetHealth(_healthPercentRecover);
			enabled = false;
		}, gameObject);
	}

	PlayerBehaviour _player;

	public float _liftHeight = 1f;
	public VFX _vfxAura;
	public VFX _vfxAuraReturn;
	public float _liftTime = 1f;
	public float _hoverTime = 2f;
	public float _returnTime = 2f;
	TimeDelayPlayer _tDelayLift;
	TimeDelayPlayer _tDelayHover;
	TimeDelayPlayer _tDelayReturn;

	ResurrectState _state; 

	Vector3 _initPos;
	Quaternion _initRot;

	Rigidbody[] _rigidBodies;
	Vector3[][] _posRBodies;
	Quaternion[][] _rotRBodies;

	enum ResurrectState
	{
		Lifting,
		Hovering,
		Returning
	}

	void OnDestroy()
	{
		if(_player != null)
		{
			_player.OnObjectDisposed -= OnPlayerDisposed;
			_player.OnCheatDeath -= OnCheatDeath;
		}
	}

	void Update()
	{
		if(_state == ResurrectState.Lifting)
		{
			// Only y moves toward the lift height, with x and z following the current root, driven
			// by the lift timer's completion fraction.
			_root.position = Vector3.Lerp(_initPos, new Vector3(_root.position.x, _liftHeight, _root.position.z), _tDelayLift.g_percentComplete);
			_root.rotation = Quaternion.Slerp(_initRot, _player.TransformContainer.rotation, _tDelayLift.g_percentComplete);
		}
		else if(_state == ResurrectState.Returning)
		{
			for(int i = 0; i < _rigidBodies.Length; i++)
			{
				_rigidBodies[i].transform.localPosition = Vector3.Lerp(_posRBodies[1][i], _posRBodies[0][i], _tDelayReturn.g_percentComplete);
				_rigidBodies[i].transform.localRotation = Quaternion.Lerp(_rotRBodies[1][i], _rotRBodies[0][i], _tDelayReturn.g_percentComplete);
			}
		}

	}

	void OnPlayerDisposed()
	{
		for(int i = 0; i < _rigidBodies.Length; i++)
		{
			// Records the pose at the moment of disposal, which the return phase blends back to.
			_posRBodies[0][i] = _rigidBodies[i].transform.localPosition;
			_rotRBodies[0][i] = _rigidBodies[i].transform.localRotation;
		}
	}

	void OnCheatDeath()
	{
		_state = ResurrectState.Lifting;
		_tDelayLift.StartDelay(_liftTime);
		
		_initPos = _root.position;
		_initRot = _root.rotation;
		// Kinematic, so the lerp in Update sets the root's position without physics moving it.
		_root.isKinematic = true;

		ParticleFactory.CreateParticle(_vfxAura, new Vector3(_root.position.x, 0, _root.position.z - 2), 1f, Quaternion.Euler(Vector3.right * 90));

		enabled = true;
	}
}
