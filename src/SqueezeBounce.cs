/*
 * Plays a squash-and-stretch on landing: a floor ray hit squashes the scale, then stretches it,
 * then eases it back to the starting scale. One delay times each phase, and FixedUpdate turns its
 * progress into an eased lerp. The enemy is told of each phase, freezing pauses and resumes the
 * current phase, and the enemy's destroyed event resets everything.
 */
using UnityEngine;

public class SqueezeBounce : MonoBehaviour {
	[SerializeField]
	private RaycastFloor _rayCastCheck;
	[SerializeField]
	private float _squishTime = .1f;
	[SerializeField]
	private Vector3 _maxSquishScale;
	[SerializeField]
	private Vector3 _maxStrechScale;
	[SerializeField]
	private float _stretchTime;

	/// <summary>
	/// Hides Component.transform with a cached reference set in Awake.
	/// </summary>
	private Transform transform;
	private HitFloorStatus _status;

	private TimeDelayPlayer _td;

	private Vector3 _startScale;
	private Vector3 _targetScale;
	private Vector3 _initScale;

	bool _wasActive = false;

	private const float MIN_DEATH_VEL_BOUNCE = -4.5f;

	private void Awake() {
		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDComplete, gameObject);
		transform = base.transform;
		_initScale = transform.localScale;
		_rayCastCheck.OnRayEnter += OnRayEnter;

		_rayCastCheck.Enemy.OnObjectFrozen += PauseBounce;
		_rayCastCheck.Enemy.OnObjectDestroyed += OnRaycastInit;

		enabled = false;
	}

	private void OnDestroy() {
		_rayCastCheck.OnRayEnter -= OnRayEnter;
		_rayCastCheck.Enemy.OnObjectFrozen -= PauseBounce;
		_rayCastCheck.Enemy.OnObjectDestroyed -= OnRaycastInit;
	}

	private void PauseBounce(bool pause) {
		if (_wasActive) {
			if (pause) {
				_td.StopDelay();
				enabled = false;
			} else {
				// The resume length follows the phase: squash time during Enter, stretch time for
				// Landed and Exit.
				_td.ResumeDelay(_status == HitFloorStatus.Enter ? _squishTime : _stretchTime);
				enabled = true;
			}
		}
	}

	private void FixedUpdate() {
		transform.localScale = Vector3.Lerp(_startScale,
											_targetScale,
											EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, EaseType.EaseOut));
	}

	void OnRayEnter() {
		_startScale = transform.localScale;
		// Harder landings squash deeper: scale 1,1,1 with a max of 1.4,0.6,1 and a VelocityScale
		// of 0.5 gives 1.2,0.8,1.
		_targetScale = Vector3.Lerp(_startScale, _maxSquishScale, _rayCastCheck.VelocityScale);
		_status = HitFloorStatus.Enter;
		_rayCastCheck.Enemy.Land(_status);

		_td.StartDelay(_squishTime);
		enabled = true;
		_wasActive = true;
	}

	private void OnRaycastInit() {
		_td.StopDelay();
		_wasActive = false;
		enabled = false;
		transform.localScale = _initScale;
	}

	private void TDComplete() {
		switch(_status) {
			case HitFloorStatus.Enter:
				_startScale = transform.localScale;
				_targetScale = Vector3.Lerp(_startScale, _maxStrechScale, _rayCastCheck.VelocityScale);
				_status = HitFloorStatus.Landed;
				_rayCastCheck.Enemy.Land(_status);
				_td.StartDelay(_stretchTime);
				break;
			case HitFloorStatus.Landed:
				// Sets the ray check's CanEnable once the stretch phase ends; the return to the
				// start scale also uses _stretchTime.
				_rayCastCheck.CanEnable = true;
				_startScale = transform.localScale;
				_targetScale = _initScale;
				_status = HitFloorStatus.Exit;
				_rayCastCheck.Enemy.Land(_status);
				_td.StartDelay(_stretchTime);
				break;
			case HitFloorStatus.Exit:
				transform.localScale = _initScale;
				enabled = false;
				_wasActive = false;
				break;
		}
	}
}
