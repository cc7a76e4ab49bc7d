/*
 * Plays a shake animation each time the player is damaged and restarts it on repeated hits. When
 * the timer finishes, it samples the first frame, stops the clip and returns culling to
 * renderer-based.
 */
using UnityEngine;

public class UIHealthBarShakeAnim : MonoBehaviour 
{
	#region VARIABLES

	#region Private
	#endregion

	#region Protected
	//Inspector
	public Animation _anim;

	//pivate
	float _animLength;
	TimeDelay _td;
	PlayerBehaviour _pb;
	#endregion
	#region Public
	#endregion
	#endregion
	
	#region CONSTRUCTOR
	#endregion
	
	#region FUNCTIONS
	#region Private

	void Awake()
	{
		_anim.cullingType = AnimationCullingType.BasedOnRenderers;
	}

	#endregion
	#region Protected
	#endregion
	#region Public

	public void Init(PlayerBehaviour pb)
	{
		_animLength = _anim.clip.length;
		_pb = pb;
		_pb.OnObjectDamaged += OnDamaged;
		// Init must run before any damage event, because OnDamaged reads this timer.
		_td = TimerManager.AddTimerCallBack<TimeDelay>(StopCulling, this.gameObject);
	}

	void OnDestroy ()
	{
		if (_pb != null)
			_pb.OnObjectDamaged -= OnDamaged;
	}


	#endregion
	#endregion

	#region Private
	void OnDamaged (int arg1, Vector3 arg2, PopTextType arg3)
	{
		// The timer restarts on every hit, so culling reverts only one clip length after the last
		// hit.
		if (!_td.g_isRunning)
			_anim.cullingType = AnimationCullingType.AlwaysAnimate;

		_anim.Rewind();
		_anim.Play();

		_td.StartDelay(_animLength);
	}

	void StopCulling ()
	{
		_anim.GetComponent<Animation>().gameObject.SampleAnimation(_anim.clip, 0f);
		_anim.cullingType = AnimationCullingType.BasedOnRenderers;
		_anim.Stop();
	}
	#endregion
}
