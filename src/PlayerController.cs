/*
 * Turns input from an IControlListener source into player motion and aiming. The press methods sum
 * left and right into g_hAxis. Update integrates that axis into a speed using RunSpeed-scaled
 * acceleration, moves the player and keeps it inside the camera bounds. LateUpdate faces the
 * cursor and tilts spine, head and arms toward it. OnUpdateMovement fires on axis changes, on
 * cursor side changes and on shots. Death disables the component, and reset re-enables it and
 * replays the held shoot state.
 */
using UnityEngine;
using System;

public class PlayerController : MonoBehaviour, IControlListener
{
	public float _cursorDropSpeed = 1f;

	#region Members
	public event System.Action OnUpdateMovement;
	public event System.Action<bool> OnShoot;
	public event System.Action OnSpellActivate;

	PlayerBehaviour _playerBehaviour;

	bool _isShooting = false;
	public bool IsShooting { get { return _isShooting; } }

	float _moveSpeed = 0;

	public float MoveSpeed
	{
		get
		{
			return _moveSpeed;
		}
	}

	public Vector3 Position {get{ return _playerBehaviour.ObjectCenter;} }

	public float _borderOffset = 2f;

	/// <summary>
	/// Last non-zero axis, kept so deceleration knows which way to slow.
	/// </summary>
	int _direction = 0;
	PlayerMousePos _mousePos;

	//Fancy stuff to allow multiple control types to input their own axis by replacing a single variable
	int _leftKeyb = 0;
	int _rightKeyb = 0;
	int _dir = 0;

	#region Move Parameters
	public float _acceleration = 0.25f;
	public float _decceleration = 0.4f;
	public float _maxSpeed = 5f;

	public int g_hAxis{ get { return _dir; } }

	float g_acceleration{ get { return _acceleration * (1 + _playerBehaviour.g_totalAttributes.GetStat(StatType.RunSpeed).Value / 100f); } }
	float g_decceleration{ get { return _decceleration * (1 + _playerBehaviour.g_totalAttributes.GetStat(StatType.RunSpeed).Value / 100f); } }

	public float _doubleTap = 0.5f;
	#endregion

	#region Head Tilt
	public float _spineTiltMax = 30f;
	public float _spineTiltMin = 0f;
	public Transform _spine;

	public float _headTiltMax = 90f, _headTiltMin = 34f;
	public Transform _head;

	public float _armTiltMax = 1000f;
	public float _armTiltMin = -10f;
	public float _armOffset = -20f;
	public Transform _arm;
	
	public Transform _foreArm;
	public Transform _hand;
	
	/// <summary>
	/// Hides Component.transform with a copy cached in Awake, which every later use in this class
	/// reads.
	/// </summary>
	Transform transform;
	#endregion

	Vector2 _cursorPos;

	public Vector2 CursorPos
	{
		get
		{
			// The getter adds the camera's PosX to the stored value, so a written position reads
			// back shifted by it.
			return _cursorPos + new Vector2(GameCamera.Instance.PosX, 0);
		}
		set
		{
			_cursorPos = value;
		}
	}
	Transform _transformContainer;

	#endregion

	// Use this for initialization
	void Awake ()
	{
		transform = base.transform;

		_playerBehaviour = GetComponent<PlayerBehaviour>();
		_transformContainer = _playerBehaviour.TransformContainer;

		_playerBehaviour.OnObjectDisposed += OnPlayerDeath;
		_playerBehaviour.OnObjectReset += OnObjectReset;

		GameDelta.OnPaused += OnGamePaused;
		OnGamePaused(GameDelta.g_isPaused);
	}

	void OnDestroy()
	{
		GameDelta.OnPaused -= OnGamePaused;
		_playerBehaviour.OnObjectDisposed -= OnPlayerDeath;
		_playerBehaviour.OnObjectReset -= OnObjectReset;
	}

	void OnGamePaused(bool paused)
	{
		// Pausing or unpausing zeroes the axis and speed, so a held key has to be pressed again.
		StopMovement();
	}

	void LateUpdate()
	{
		// Runs in LateUpdate so the aiming rotations override the animated bone poses.
		PlayerRotations();
	}

	// Update is called once per frame
	void Update()
	{
		UpdateControls(g_hAxis);

		//Check if mouse is going L->R or R->L
		if(_mousePos == PlayerMousePos.Left)
		{
			// A change of side fires OnUpdateMovement, so the walk animation can switch between
			// forward and backward.
			if(CursorPos.x > transform.position.x)
			{
				_mousePos = PlayerMousePos.Right;
				if(OnUpdateMovement != null)OnUpdateMovement();
			}
		}
		else if(_mousePos == PlayerMousePos.Right)
		{
			if(CursorPos.x < transform.position.x)
			{
				_mousePos = PlayerMousePos.Left;
				if(OnUpdateMovement != null)OnUpdateMovement();
			}
		}
	}

	void OnObjectReset()
	{
		StopMovement();
		enabled = true;

		// Replays the remembered shoot state, so a button held through death keeps shooting after
		// the reset.
		ShootPress(_isShooting);
	}

	void OnPlayerDeath()
	{
		enabled = false;
	}

	void StopMovement()
	{
		_leftKeyb = _rightKeyb = _direction = 0;
		_moveSpeed = 0;
		
		UpdateDir();
	}

	#region IControlListener Impelementation
	public void ShootPress(bool press)
	{
		if(!GameDelta.g_isPaused)
		{
			// While disabled after death, the press is only remembered, not fired.
			if(enabled)
			{
				PlayerRotations();
				
				if(OnUpdateMovement != null)OnUpdateMovement();

				if(OnShoot != null)OnShoot(press);
			}

			// Presses while paused are ignored entirely, including the stored state.
			_isShooting = press;
		}
	}

	public void SpellPress(bool press)
	{
		if(!GameDelta.g_isPaused && press && enabled)
		{
			if(OnSpellActivate != null)OnSpellActivate();
		}
	}

	public void LeftPress(bool press)
	{
		_leftKeyb = press ? -1 : 0;
		UpdateDir();
	}
	
	public void RightPress(bool press)
	{
		_rightKeyb = press ? 1 : 0;
		UpdateDir();
	}

	public void DirPress(int dir){
		// Writes into the left slot, so _dir becomes dir plus any held right key.
		_leftKeyb = dir;
		UpdateDir();
	}

	public void PausePress(bool press)
	{
		// Each call toggles, whatever press holds, and only while the player is alive.
		if(_playerBehaviour.g_isAlive)GameDelta.TogglePause();
	}

	public void SetCursorPos(Vector3 pos){ CursorPos = pos; }
	#endregion

	void PlayerRotations()
	{
		// Yaw 90 faces right when the cursor is to the player's right; otherwise the yaw is 270.
		int face = 270;
		if(CursorPos.x - transform.position.x > 0)
		{
			face = 90;
		}

		_transformContainer.eulerAngles = new Vector3(_transformContainer.eulerAngles.x, 
		                                              face,
		                                              _transformContainer.eulerAngles.z);

		#region Level 1
		RotateBodyPart(_spine, _spineTiltMax, _spineTiltMin, Vector3.zero);
		// The head subtracts, and the arm adds, the spine's local angles, so their tilt sits on
		// top of the spine's.
		RotateBodyPart(_head, _headTiltMax, _headTiltMin, _spine.localEulerAngles);
		RotateArm(_arm, _armTiltMax, _armTiltMin, _spine.localEulerAngles);

		//#Level2
		Vector2 dir = CursorPos - (Vector2)_foreArm.position;
		Quaternion rot = Quaternion.LookRotation(dir, -_arm.up);
		rot *= Quaternion.FromToRotation(Vector3.forward + Vector3.right, Vector3.left + Vector3.back);
		
		_foreArm.eulerAngles = new Vector3(rot.eulerAngles.x, rot.eulerAngles.y, rot.eulerAngles.z + 90);
		
		_hand.localEulerAngles = Vector3.zero;
		#endregion
	}
	#region Rotations
	void RotateBodyPart(Transform part, float maxTilt, float minTilt, Vector3 offset )
	{
		// Gives the pitch in degrees from the part to the cursor, using the absolute horizontal
		// gap so either facing gives the same angle. For example, a cursor 2 below and 2 aside
		// gives 45, which is clamped to the spine's 30.
		float bRot = Mathf.Atan2(part.position.y - CursorPos.y, Mathf.Abs(part.position.x - CursorPos.x));
		bRot *= Mathf.Rad2Deg;
		
		if(bRot > maxTilt)
		{
			bRot = maxTilt;
		}
		else if(bRot < minTilt)
		{
			bRot = minTilt;
		}
		
		part.localEulerAngles = new Vector3(bRot, 0, 0) - offset;
	}
	
	void RotateArm(Transform part, float maxTilt, float minTilt, Vector3 offset)
	{
		// The arguments are swapped compared with RotateBodyPart, so 0 means the cursor is
		// straight below. Results lie between 0 and 180, so the default limits of -10 and 1000
		// never clamp.
		float bRot = Mathf.Atan2(Mathf.Abs(part.position.x - CursorPos.x), part.position.y - CursorPos.y);
		bRot *= Mathf.Rad2Deg;
		
		if(bRot > maxTilt)
		{
			bRot = maxTilt;
		}
		else if(bRot < minTilt)
		{
			bRot = minTilt;
		}

		part.localEulerAngles = new Vector3(90, 0, bRot + offset.x + _armOffset);
	}

	#endregion
	#region Movement
	void UpdateControls(int dir)
	{
		if(dir != 0)
		{
			_direction = dir;

			// Speed grows by acceleration scaled by the RunSpeed percent. For example, 0.25 with
			// RunSpeed 20 gives 0.3 per unit of player delta time, capped at ±_maxSpeed.
			_moveSpeed += g_acceleration * dir * GameDelta.g_playerDTime;
			if(_moveSpeed > _maxSpeed)
			{
				_moveSpeed = _maxSpeed;
			}
			else if(_moveSpeed < -_maxSpeed)
			{
				_moveSpeed = -_maxSpeed;
			}

		}
		else
		{
			if(_moveSpeed != 0)
			{
				// Deceleration pushes toward zero against _direction and snaps to 0 once the sign
				// flips, so releasing the keys never reverses the player.
				_moveSpeed -= g_decceleration * _direction * GameDelta.g_playerDTime;
				if((_moveSpeed > 0 && _direction < 0) || (_moveSpeed < 0 && _direction > 0))
				{
					_moveSpeed = 0;
				}
			}
		}

		// RunSpeed scales the speed again here, so a step can exceed _maxSpeed. RunSpeed -50, as
		// freezing subtracts, halves a full 5 to 2.5 per unit time.
		Vector3 move = new Vector3(_moveSpeed * (1 + _playerBehaviour.g_totalAttributes.GetStat(StatType.RunSpeed).Value / 100f), 0, 0) * GameDelta.g_playerDTime;
		transform.position = BorderAdjust(transform.position + move);
	}

	Vector3 BorderAdjust(Vector3 newDist)
	{
		// Clamps x to the camera range shrunk by _borderOffset on each side, and stops the player
		// at that edge.
		if(newDist.x < GameCamera.Instance.MinX + _borderOffset)
		{
			newDist.x = GameCamera.Instance.MinX + _borderOffset;
			_moveSpeed = 0;
		}
		else if(newDist.x > GameCamera.Instance.MaxX - _borderOffset)
		{
			newDist.x = GameCamera.Instance.MaxX - _borderOffset;
			_moveSpeed = 0;
		}

		return newDist;
	}
	#endregion
	
	public PlayerMousePos MousePos{ get { return _mousePos; } }

	void UpdateDir(){
		// Opposing keys cancel: left -1 plus right 1 gives 0.
		_dir = _leftKeyb + _rightKeyb;
		if(OnUpdateMovement != null)OnUpdateMovement();
	}
}
