/*
 * Shows a countdown popup when START_UI_COUNTDOWN arrives: it plays an open animation, counts down
 * the given seconds, and closes by playing the same clip backwards. Two timers drive it. _tdState
 * times each animation and advances the state machine. _tdCountdown runs the countdown and, when
 * it ends, starts closing and broadcasts END_BOSS_CONTINUE. Player death or END_BOSS_CONTINUE also
 * close the popup unless it is already closing or closed, and reaching Closed deactivates the
 * object.
 */
using UnityEngine;

public class UIWaveCountdown : MonoBehaviour 
{
	public UILabel _label;
	public Animation _anim;

	private string _animName;
	private float _animLength;

	private TimeDelayPlayer _tdState;
	private TimeDelayPlayer _tdCountdown;

	private enum PopupState{Opening,Displaying,Closing,Closed}

	private PopupState _currentState = PopupState.Closed;
	
	// Use this for initialization
	void Awake () 
	{
		_tdState = TimerManager.AddTimer<TimeDelayPlayer>(base.gameObject);
		
		_tdCountdown = TimerManager.AddTimerCallBack<TimeDelayPlayer>( ()
		                                                              =>
		{	if(_currentState != PopupState.Closing && _currentState != PopupState.Closed )
			{
				// The state becomes Closing before the broadcast, so this component's own
				// END_BOSS_CONTINUE listener finds Closing and does nothing.
				StateChange(PopupState.Closing);
				Messenger.Broadcast(Messages.END_BOSS_CONTINUE);
			}
			return;
		}, base.gameObject);
		
		_animName = _anim.clip.name;
		_animLength = _anim.clip.length;
		
		Messenger<float>.AddListener(Messages.START_UI_COUNTDOWN,OnStartCountdown);
		Messenger.AddListener(Messages.PLAYER_DEATH,StopMessages);
		Messenger.AddListener(Messages.END_BOSS_CONTINUE,StopMessages);
	}
	
	private void OnDestroy()
	{
		Messenger<float>.RemoveListener(Messages.START_UI_COUNTDOWN,OnStartCountdown);
		Messenger.RemoveListener(Messages.PLAYER_DEATH,StopMessages);
		Messenger.RemoveListener(Messages.END_BOSS_CONTINUE,StopMessages);
	}
	
	// Use this for initialization
	void Start () 
	{
		// The popup starts hidden, while the listeners added in Awake stay registered.
		NGUITools.SetActive(base.gameObject,false);
	}

	void Update ()
	{
		// Shows g_initTime minus g_timer plus the clip length, capped at g_initTime and rounded by
		// the "0" format: with g_initTime 10, g_timer 3.2 and a 0.5 s clip it shows 7.3 as "7".
		float time = _tdCountdown.g_initTime - _tdCountdown.g_timer + _animLength;
		
		if( time > _tdCountdown.g_initTime ){ time = _tdCountdown.g_initTime; }

		
		_label.text = time.ToString("0");
	}
	
	
	void StateChange( PopupState state )
	{
		_currentState = state;
		
		switch(state)
		{
			case PopupState.Opening:
			{
				_anim[_animName].speed = 1f;
				_anim[_animName].time = 0f;
				_anim.Play();

				_tdState.SetCallback( ()
				                     =>
				                     {
					StateChange(PopupState.Displaying);
					return;
				});
				
				_tdState.StartDelay(_animLength);
				break;
			}
			case PopupState.Closing:
			{

				// Speed -1 starting from the clip's end plays it back to the start over the same
				// length.
				_anim[_animName].speed = -1f;
				_anim[_animName].time = _animLength;
				_anim.Play();

				_tdState.SetCallback( ()
				                     =>
				                     {
					StateChange(PopupState.Closed);
					return;
				});
				
				_tdState.StartDelay(_animLength);
				break;
			}
			case PopupState.Closed: 
			{
				NGUITools.SetActive(base.gameObject,false);
				break;
			}
		}
		
	}

	private void StopMessages()
	{
		if( _currentState != PopupState.Closed && _currentState != PopupState.Closing )
		{
			if( _tdState != null )
			{
				// Cancels a pending Opening-to-Displaying step so it cannot overwrite Closing
				// later.
				_tdState.StopDelay();
			}
			StateChange(PopupState.Closing);
		}
	}

	private void OnStartCountdown( float time )
	{
		NGUITools.SetActive(base.gameObject,true);
		StateChange(PopupState.Opening);
		// This unformatted value is replaced by Update's formatted one on the next frame.
		_label.text = time.ToString();

		_tdCountdown.StartDelay(time);
	}
}
