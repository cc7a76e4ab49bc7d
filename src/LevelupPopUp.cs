/*
 * Shows a level-up popup when the player gains a level: it activates itself, plays a sound, writes
 * the star amount into the label, and starts a four-step sequence. Each _td completion calls
 * StateComplete to move to the next step. The steps play the open animation and wait its length,
 * wait _displayTime, play the animation in reverse for its length, and finally hide the object.
 * The VFX starts on its own short delay once opening begins.
 */
using UnityEngine;

public class LevelupPopUp : MonoBehaviour {
	
	[SerializeField]
	private UILabel _label;
	[SerializeField]
	private Animation _anim;
	[SerializeField]
	private VFX _vfx;
	[SerializeField]
	private float _displayTime = 3f;
	[SerializeField]
	private float _delayParticlePopup = 0.1f;
	
	[SerializeField]
	private AudioClipMidevik _audio;
	
	private string _animName;
	private float _animLength;
	
	private TimeDelayPlayer _td;
	private TimeDelay _tdVfx;
	private PopupState _state;
	
	void Awake() {
		PlayerExp.OnLevelUp += OnLevelUp;
		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(StateComplete, gameObject);
		_tdVfx = TimerManager.AddTimerCallBack<TimeDelay>( () => {
			_vfx.gameObject.SetActive(true);
			_vfx.Play();
		}, gameObject);
		
		// The clip's name and length are cached so that StateComplete can set the speed and time
		// on that clip's state.
		_animName = _anim.clip.name;
		_animLength = _anim.clip.length;
	}
	
	void OnDestroy() {
		PlayerExp.OnLevelUp -= OnLevelUp;
		
	}
	
	void OnLevelUp(int starAmnt) {
		NGUITools.SetActive(gameObject, true);
		SoundManager.Instance.PlaySound(_audio);
		_label.text = starAmnt.ToString();
		_state = PopupState.Opening;
		// A direct call runs the Opening step at once, without waiting on the timer.
		StateComplete();
	}
	
	void Start() {
		// Hides the popup at start; the subscription made in Awake stays in place, so later
		// level-ups still show it.
		NGUITools.SetActive(gameObject, false);
	}
	
	void StateComplete() {
		switch(_state) {
		case PopupState.Opening:
			_tdVfx.StartDelay(_delayParticlePopup);
			_anim[_animName].speed = 1f;
			_anim[_animName].time = 0f;
			_anim.Play();
			_state = PopupState.Displaying;
			_td.StartDelay(_animLength);
			break;
		case PopupState.Displaying:
			_state = PopupState.Closing;
			_td.StartDelay(_displayTime);
			break;
		case PopupState.Closing:
			// A negative speed starting at the clip's end plays the opening animation backwards to
			// close the popup.
			_anim[_animName].speed = -1f;
			_anim[_animName].time = _animLength;
			_anim.Play();
			_state = PopupState.Closed;
			_td.StartDelay(_animLength);
			break;
		case PopupState.Closed:
			NGUITools.SetActive(gameObject, false);
			break;
		}
	}
	
	private enum PopupState {
		Opening,			//Animation opening
		Displaying,			//Waiting for closing
		Closing,			//Animation closing
		Closed,				//Popup gets hidden
	}
}
