/*
 * Shows a "Wave N" popup with a sound each time a wave starts, then steps through opening, holding
 * and closing with one timer. _state names the step the next StateComplete call runs. Show sets
 * Opening and calls it directly, and the timer runs each later step after the previous delay. A
 * full cycle therefore lasts two clip lengths plus _displayTime. Player death hides the object at
 * once.
 */
using UnityEngine;

public class UIWavePopup : MonoBehaviour 
{
	public UILabel _label;
	public Animation _anim;

	private string _animName;
	private float _animLength;
	private TimeDelayPlayer _td;

	public float _displayTime = 1.25f;

	[SerializeField] private SoundCommon _sound = SoundCommon.HeavyBoop;

	private enum PopupState{Opening,Displaying,Closing,Closed}

	private PopupState _state;

	// Use this for initialization
	void Awake () 
	{
		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(StateComplete,base.gameObject);

		_animName = _anim.clip.name;
		_animLength = _anim.clip.length;

		Messenger<int>.AddListener(Messages.ENEMY_WAVE_STARTED,Show);
		Messenger.AddListener(Messages.PLAYER_DEATH,StopMessages);
	}

	private void OnDestroy()
	{
		Messenger<int>.RemoveListener(Messages.ENEMY_WAVE_STARTED,Show);
		Messenger.RemoveListener(Messages.PLAYER_DEATH,StopMessages);
	}

	// Use this for initialization
	void Start () 
	{
		NGUITools.SetActive(base.gameObject,false);
	}

	void Show( int waveNum ) 
	{
		SoundFactory.Instance.PlayCommonSound(_sound);

		NGUITools.SetActive(base.gameObject,true);
		_label.text = "Wave " + waveNum;
		_state = PopupState.Opening;

		StateComplete();
	}


	void StateComplete()
	{
		switch(_state)
		{
		case PopupState.Opening:
		{
				_anim[_animName].speed = 1f;
				_anim[_animName].time = 0f;
				_anim.Play();

			// Each case sets the next step before starting the delay that triggers it: with a 0.5
			// s clip and the default 1.25 s hold, closing starts 1.75 s after Show and the object
			// is hidden at 2.25 s.
			_state = PopupState.Displaying;
			_td.StartDelay(_animLength);
			break;
		}
		case PopupState.Displaying:
		{
			_state = PopupState.Closing;
			_td.StartDelay(_displayTime);
			break;
		}
		case PopupState.Closing:
		{
				// Speed -1 from the clip's end plays the opening backwards as the close.
				_anim[_animName].speed = -1f;
				_anim[_animName].time = _animLength;
				_anim.Play();

			_state = PopupState.Closed;
			_td.StartDelay(_animLength);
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
		NGUITools.SetActive(base.gameObject,false);
	}
}
