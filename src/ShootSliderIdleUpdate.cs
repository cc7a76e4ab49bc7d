/*
 * During the tutorial only, slides the shoot slider toward the side the player is moving to when
 * the aim points the other way. Each movement update or view unlock compares horizontal input with
 * the aim side. A mismatch starts a wait timer, and if the mismatch still holds when it fires, the
 * slider eases to 1 or 0 over the slide time. Any slider press or release cancels a slide in
 * progress. Outside the tutorial no listeners are added, so the component stays disabled.
 */
using UnityEngine;

public class ShootSliderIdleUpdate : MonoBehaviour 
{
    public ShootSlider _shootSlider;
    public float _slideWaitDelay = 0.5f;
    public float _slideTime = 1f;

    private TimeDelayPlayer _tdLerp;
    private TimeDelayPlayer _tdDirection;
    private float _startSliderPercent;
    private float _targetSliderPercent;
    private PlayerController _pc;
    private bool _isTutorial;

    void Awake()
    {
        _tdDirection = TimerManager.AddTimerCallBack<TimeDelayPlayer>(DirectionCheckComplete, gameObject);
        _tdLerp = TimerManager.AddTimerCallBack<TimeDelayPlayer>(LerpComplete, gameObject);
		_isTutorial = (UserData.Instance.GetPlayerOption(UserData.Instance.PlayerSelected, DataOptions.Tutorial) != (int)TutorialStep.Complete);
		if (_isTutorial)
		{
			_shootSlider.PlayerInit += OnPlayerInit;
			_shootSlider.SliderEnabled += OnSliderEnabled;
			PlayerView.PlayerViewLocked += OnViewLocked;
		}
        enabled = false;
    }

    void OnDestroy()
    {
		if (_isTutorial)
		{
			PlayerView.PlayerViewLocked -= OnViewLocked;
			_shootSlider.PlayerInit -= OnPlayerInit;
			_shootSlider.SliderEnabled -= OnSliderEnabled;
		}

		if (_pc != null)
		{
        	_pc.OnUpdateMovement -= OnPlayerUpdateMovement;
		}
    }

    void Update()
    {
        // Eases in and out from the saved start value to the target while the lerp timer runs.
        _shootSlider.UpdateSlider(Mathf.Lerp(_startSliderPercent, _targetSliderPercent, EaseFunctions.EaseQuad(_tdLerp.g_timer, _tdLerp.g_initTime, EaseType.EaseInOut)));
    }

	void OnViewLocked(bool locked)
	{
		if (!locked)
		{
			OnPlayerUpdateMovement();
		}
	}

    void OnPlayerInit(PlayerController pc)
    {
        _pc = pc;
        _pc.OnUpdateMovement += OnPlayerUpdateMovement;
    }

    void OnSliderEnabled(bool en)
    {
        // The pressed flag is ignored: any press or release stops the slide and runs the direction
        // check again.
        enabled = false;
		_tdLerp.StopDelay();
        OnPlayerUpdateMovement();
    }

    void OnPlayerUpdateMovement()
    {
		if (_isTutorial)
		{
        	// Each call restarts the wait, so a slide needs the mismatch to stand through a full
        	// delay after the last check.
        	_tdDirection.StopDelay();
	        if (!_pc.IsShooting)
	        {
	            if ((_pc.g_hAxis > 0 && _pc.MousePos == PlayerMousePos.Left) || (_pc.g_hAxis < 0 && _pc.MousePos == PlayerMousePos.Right))
	            {
	                _tdLerp.StopDelay();
                    enabled = false;
	                _tdDirection.StartDelay(_slideWaitDelay);
	            }
	        }
    	}
    }

    void DirectionCheckComplete()
    {
        // The conditions are checked again because input may have changed during the wait; with no
        // match the slider stays put.
        if (_pc.g_hAxis > 0 && _pc.MousePos == PlayerMousePos.Left)
        {
            SetLerpTarget(1f);
        }   
        else if (_pc.g_hAxis < 0 && _pc.MousePos == PlayerMousePos.Right)
        {
            SetLerpTarget(0f);
        }
    }

    void LerpComplete()
    {
        enabled = false;
        _shootSlider.UpdateSlider(_targetSliderPercent);
    }

    void SetLerpTarget(float target)
    {
        // The start is read from the slider, so easing begins from its current value.
        _startSliderPercent = _shootSlider.SliderValue;
        _tdLerp.StartDelay(_slideTime);
        _targetSliderPercent = target;
        enabled = true;
    }
}
