/*
 * A health bar with a trailing damage slider. UpdateSlider sets the health value and tints it from
 * _colorEnd at zero to the initial color at full. A drop starts the show timer while the damage
 * slider holds still. TDComplete then starts the hide phase, in which Update slides the damage
 * slider down to health before disabling itself. Healing moves the damage slider at once.
 */
using UnityEngine;

public class UIHealthBar : MonoBehaviour
{
	#region VARIABLES

	enum ShowStatus
	{
		Showing,
		Hiding
	}

	#region Private
	const float SHOW_DAMAGE_TIME = 0.45f;
	const float HIDE_DAMAGE_TIME = 0.25f;
	#endregion

	#region Protected
	//Inspector
	[SerializeField]
	UISlider _sliderHealth;

	[SerializeField]
	UISlider _sliderDamage;

	[SerializeField]
	Color _colorEnd = Color.red;

	//private
	float _hitHealthPercent = 1f;	//For damage bar, location of sliderHealth when damaged
	Color _initColor;
	TimeDelayPlayer _td;
	ShowStatus _status;

	//Cached
	Transform transform;
	#endregion
	#region Public
	//gets/sets
	public Transform Transform
	{
		get { return transform; }
	}
	public Color SliderColor
	{
		get { return _sliderHealth.foregroundWidget.color; }
	}
	#endregion
	#endregion

	#region CONSTRUCTOR
	#endregion

	#region FUNCTIONS
	#region Private
	//=======================================================
	void Awake()
	//=======================================================
	{
		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDComplete, this.gameObject);
		_initColor = _sliderHealth.foregroundWidget.color;
		transform = base.transform;

		this.enabled = false;
	}

	//=======================================================
	void Update ()
	//=======================================================
	{
		// Lerps from the value captured when the hide phase began toward the current health as the
		// timer progresses.
		_sliderDamage.value = Mathf.Lerp(_hitHealthPercent, _sliderHealth.value, _td.g_percentComplete);
	}

	void TDComplete()
	{
		if (_status == ShowStatus.Showing)
		{
			_status = ShowStatus.Hiding;
			_td.StartDelay(HIDE_DAMAGE_TIME);
			_hitHealthPercent = _sliderDamage.value;
			this.enabled = true;
		}
		else
		{
			_sliderDamage.value = _sliderHealth.value;
			this.enabled = false;
		}
	}
	#endregion
	#region Protected
	#endregion
	#region Public

	public void EnableSliders(bool enable)
	{
		this.enabled = false;
		// Resets both sliders to full and stops the timer so that no damage phase carries over.
		_hitHealthPercent = 1f;
		_sliderHealth.value = 1f;
		_sliderDamage.value = 1f;
		_td.StopDelay();
	}

	public void UpdateSlider(float percent)
	{
		// For example, when health drops from 0.8 to 0.5, the damage slider stays at 0.8 for
		// SHOW_DAMAGE_TIME and then slides to 0.5.
		if (percent < _sliderHealth.value)
		{
			this.enabled = false;
			_status = ShowStatus.Showing;
			_td.StartDelay(SHOW_DAMAGE_TIME);
		}
		else
			_sliderDamage.value = percent;	//Update source bar immediately if being healed
			
		_sliderHealth.value = percent;

		_sliderHealth.foregroundWidget.color = Colorx.Slerp(_colorEnd, _initColor, percent);
	}
	#endregion
	#endregion
}
