/*
 * Drives one countdown bar for a single status effect. StartCountdown shows the object, starts a
 * timer and fills the bar, Update drains the bar each frame as one minus the timer's progress, and
 * StopCountdown hides the bar and returns it to the origin. Movement takes two calls:
 * SetTargetHeight records the current and target positions, and UpdateToTargetPos lerps between
 * them, so the target must be set before the lerp is stepped.
 */
using UnityEngine;

public class StatusEffectBar : MonoBehaviour 
{
	#region VARIABLES
	#region Protected/Private
	[SerializeField]
	StatusEffect _effect;

	[SerializeField]
	UIProgressBar _bar;

	
	TimeDelayPlayer _td;
	Vector3 _targetPos;	//for moving all of the bars together

	//Cached
	Vector3 _startPos;
	Transform transform;
	int _startDepth;

	#endregion

	#region Public
	//gets/sets
	public StatusEffect Effect
	{
		get{return _effect;}
	}
	public bool IsActive
	{
		get {return gameObject.activeSelf;}
	}
	public float Height
	{
		get { return transform.localPosition.y; }
	}
	#endregion
	#endregion
	
	#region CONSTRUCTOR
	#endregion
	
	#region FUNCTIONS
	#region Private
	#endregion
	#region Protected
	//=======================================================
	void Awake ()
	//=======================================================
	{
		_startDepth = _bar.foregroundWidget.depth;
		transform = base.transform;
		_td = TimerManager.AddTimer<TimeDelayPlayer>(gameObject);
		transform.localPosition = Vector3.zero;

		gameObject.SetActive(false);
	}

	public void StartCountdown(float time)
	{
		gameObject.SetActive(true);
		_td.StartDelay(time);
		_bar.value = 1f;
	}

	public void StopCountdown()
	{
		gameObject.SetActive(false);
		transform.localPosition = Vector3.zero;
		_td.StopDelay();
	}

	public void UpdateDepth(int depth)
	{
		// A higher index gives a lower draw depth. For example, a start depth of 10 with index 2
		// yields 8.
		_bar.foregroundWidget.depth = _startDepth - depth;
	}

	//=======================================================
	void Update ()
	//=======================================================
	{
		// The bar is full when the timer starts and empties as the timer's progress approaches
		// one.
		_bar.value = 1f - _td.g_percentComplete;
	}

	public void SetHeight(float height)
	{
		transform.localPosition = new Vector3(transform.localPosition.x, height, transform.localPosition.z);
	}

	public void SetTargetHeight(float height)
	{
		_targetPos = new Vector3(transform.localPosition.x, height, transform.localPosition.z);
		_startPos = transform.localPosition;
	}

	public void UpdateToTargetPos(float percent)
	{
		transform.localPosition = Vector3.Lerp(_startPos, _targetPos, percent);
	}
	#endregion
	#region Public
	#endregion
	#endregion
}
