/*
 * Stacks the status-effect bars over a hit object. Init subscribes to the object's status events,
 * and each event activates, restarts or removes the inspector bar whose Effect matches the status.
 * Every change runs Reposition, which gives each active bar a target height centred on zero and
 * gives the background a new target height. If the panel was hidden, they jump there at once;
 * otherwise LateUpdate eases them there while the reposition timer runs. LateUpdate also pins the
 * panel to the object's horizontal screen position at a fixed world height.
 */
using UnityEngine;

public class StatusEffectBarManager : MonoBehaviour 
{
	#region VARIABLES
	#region Private
	const float BAR_HEIGHT = 0.5f;
	const float POS_TIME = 0.4f;
	#endregion

	#region Protected
	//Inspector
	public Camera _cam;
	public StatusEffectBar[] _bar;
	public UISprite _background;
	public float _heightOffset;

	//private
	int _initBkgHeight;
	Hitable_Obj _obj;
	BetterList<StatusEffectBar> _activeBars;
	TimeDelay _tdReposition;
	int _startBkgHeight;	//For lerping bkg
	int _newBkgHeight;

	//Cached
	Transform transform;
	#endregion
	#region Public
	#endregion
	#endregion
	
	#region CONSTRUCTOR
	#endregion
	
	#region FUNCTIONS
	#region Private

	//=======================================================
	void Awake ()
	//=======================================================
	{
		// The component stays disabled until Init has cached the transform, the list and the
		// object that LateUpdate reads.
		this.enabled = false;
	}

	//=======================================================
	public void Init (Hitable_Obj obj)
	//=======================================================
	{
		this.transform = base.transform;
		_activeBars = new BetterList<StatusEffectBar>();
		_initBkgHeight = _background.height;
		_obj = obj;
		_obj.Status.OnStatusActivated += OnStatusEffect;
		_obj.Status.OnStatusComplete += OnStatusComplete;
		_obj.Status.OnStatusRefresh += OnStatusRefreshed;
		_tdReposition = TimerManager.AddTimerCallBack<TimeDelay>(TDComplete, this.gameObject);
		this.enabled = true;
		NGUITools.SetActive(base.gameObject, false);
	}

	void OnDestroy()
	{
		if (_obj != null)
		{
			_obj.Status.OnStatusActivated -= OnStatusEffect;
			_obj.Status.OnStatusComplete -= OnStatusComplete;
			_obj.Status.OnStatusRefresh -= OnStatusRefreshed;
		}
	}

	void LateUpdate()
	{
		// The object's x at height BAR_HEIGHT goes through the main camera's viewport into this UI
		// camera's world space, and the Vector2 cast drops z.
		transform.position = (Vector2)_cam.ViewportToWorldPoint(GameCamera.Instance.MainCam.WorldToViewportPoint(new Vector2(_obj.TransformContainer.position.x, BAR_HEIGHT))); //For getting different res of UIBar and game instances

		if (_tdReposition.g_isRunning)
			UpdatePositionPercent(EaseFunctions.EaseQuad(_tdReposition.g_timer, _tdReposition.g_initTime, EaseType.EaseOut));
	}


	#endregion
	#region Protected
	void OnStatusRefreshed (StatusAffector sA)
	{
		for (int i = 0; i < _activeBars.size; i++)
		{
			if (_activeBars[i].Effect == sA.StatusEffect)
			{
				// Only bars already in the active list restart, so a refresh for an effect with no
				// visible bar changes nothing.
				_activeBars[i].StartCountdown(sA.CurrentDuration);
				break;
			}
		}
	}

	void OnStatusEffect (StatusAffector sA)
	{
		for (int i = 0; i < _bar.Length; i++)
		{
			if (_bar[i].Effect == sA.StatusEffect)
			{
				// A bar that is already visible only restarts its countdown, so it never joins the
				// active list twice.
				if (!_bar[i].IsActive)
				{
					// A new bar starts at the height of the last active bar, so it slides out from
					// the stack instead of from zero.
					if (_activeBars.size > 0)
						_bar[i].SetHeight(_activeBars[_activeBars.size - 1].Height);	//Set the new height to the last active one
						
					_activeBars.Add(_bar[i]);
					Reposition();
				}

				_bar[i].StartCountdown(sA.CurrentDuration);
				break;
			}
		}
	}

	void OnStatusComplete (StatusAffector sA, bool complete)
	{
		if (complete)
		{
			for (int i = 0; i < _bar.Length; i++)
			{
				if (_bar[i].Effect == sA.StatusEffect)
				{
					_bar[i].StopCountdown();
					_activeBars.Remove(_bar[i]);
					Reposition();

					break;
				}
			}
		}
	}

	void Reposition ()
	{
		int total = _activeBars.size;

		if (total > 0)
		{
			UpdateBarsDepth();

			// With _heightOffset 10 and three bars, halfPoint is 10, so the targets are 10, 0 and
			// -10, and the first active bar sits on top.
			float halfPoint = (total - 1) * _heightOffset /2;
			for (int i = 0; i < total; i++)
				_activeBars[i].SetTargetHeight((_heightOffset * (total - i - 1)) - halfPoint);

			//Set background target height
			_startBkgHeight = _background.height;
			// This uses integer arithmetic. An initial height of 40 with three bars gives 40 +
			// 80/2 = 80, and one bar keeps 40.
			_newBkgHeight = _initBkgHeight + _initBkgHeight * (total - 1)/2;

			if (!this.gameObject.activeSelf)
			{
				NGUITools.SetActive(base.gameObject, true);
				UpdatePositionPercent(1f);	//Update immediately
			}
			else
			{
				_tdReposition.StartDelay(POS_TIME);
				this.enabled = true;
			}
		}
		else
		{
			if (base.gameObject.activeSelf)
				NGUITools.SetActive(base.gameObject, false);
		}
	}

	void TDComplete ()
	{
		UpdatePositionPercent(1f);
	}

	void UpdatePositionPercent (float percent)
	{
		//Set background correctly
		_background.height = (int)Mathf.Lerp(_startBkgHeight, _newBkgHeight, percent);

		for (int i = 0; i < _activeBars.size; i++)
			_activeBars[i].UpdateToTargetPos(percent);
	}

	void UpdateBarsDepth()
	{
		for (int i = 0; i < _activeBars.size; i ++)	//Base new depth on how many bars are active
			_activeBars[i].UpdateDepth(i);
	}
	#endregion
	#endregion
}
