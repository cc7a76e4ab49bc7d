/*
 * Shows a card for one item bar's spell. ShowItem shows the spell name for _showTime seconds, and
 * ShowTimed shows a draining progress bar over the spell's Life. One timer drives both phases.
 * When it ends while Showing, Hide plays the open animation backwards and waits its length. When
 * it ends while Hiding, the removal callback is called and the object is deactivated.
 */
using UnityEngine;

public class UINewItemDescription : MonoBehaviour {
	[SerializeField]
	UISpellDisplay _display;
	[SerializeField]
	UILabel _label;
	[SerializeField]
	Animation _anim;
	[SerializeField]
	float _showTime = 3f;
	[SerializeField]
	UISprite _border;
	[SerializeField]
	UISprite _bkg;
	[SerializeField]
	Button _btn;

	[SerializeField]
	UIProgressBar _progress;

	[SerializeField]
	UISprite _newSprite;
	[SerializeField]
	UILabel _newLabel;

	TimeDelayPlayer _td;
	TweenMoveToTarget _moveTween;

	float _animLength;
	string _animName;

	UIItemBar _lastItemBar;

	ShowStatus _status;

	void Awake() {
		_td = TimerManager.AddTimer<TimeDelayPlayer>(gameObject);
		_td.SetCallback(TDComplete);

		_moveTween = GetComponent<TweenMoveToTarget>();

		_animLength = _anim.clip.length;
		_animName = _anim.clip.name;

		if(_btn != null) {
			_btn.OnButtonPress += OnPressBtn;
		}

		// Disabled so LateUpdate does not drive the progress bar until ShowTimed turns it on.
		enabled = false;
		Messenger<Levels>.AddListener(Messages.LEVEL_LOAD_START, OnLvlLoad);
	}

	void OnDestroy() {
		Messenger<Levels>.RemoveListener(Messages.LEVEL_LOAD_START, OnLvlLoad);
		if(_btn != null) {
			_btn.OnButtonPress -= OnPressBtn;
		}
	}

	void LateUpdate() {
		// The bar runs from 1 down to 0 as the timer completes.
		_progress.value = 1f - _td.g_percentComplete;
	}

	void OnLvlLoad(Levels lvl) {
		// Clearing the action lets InitRemoveAction take a new one after a level load.
		Disabled = null;
	}

	void OnPressBtn(bool press) {
		// Presses count only while the card is showing. The press is forwarded to the shown bar
		// and the game is paused.
		if(press && _status == ShowStatus.Showing) {
			_lastItemBar.OnBtnPressed(true);
			GameDelta.Pause(true);
		}
	}

	event System.Action<UINewItemDescription> Disabled;
	/// <summary>
	/// Only the first action is kept. Later calls are ignored until the action is cleared.
	/// </summary>
	public void InitRemoveAction(System.Action<UINewItemDescription> removeAction) {
		if(Disabled == null) {
			Disabled = removeAction;
		}
	}

	public void Reposition(Vector3 target) {
		_moveTween.MoveToTarget(target);
	}

	public void ShowItem(UIItemBar item) {
		enabled = false;

		// ExtraInfo is appended to the name only when it is not empty.
		_label.text = (item.ExtraInfo != string.Empty) ? (item.spell.UIDisplay.Name + item.ExtraInfo) : item.spell.UIDisplay.Name;
		MidevikValues.ApplyTextColor(_label, item.spell.UIDisplay.Col);
		_status = ShowStatus.Showing;
		_td.StartDelay(_showTime);
		ActivateItem(item);
	}

	public void ShowTimed(UIItemBar item) {
		enabled = true;
		_progress.foregroundWidget.color = item.spell.UIDisplay.Col;
		_status = ShowStatus.Showing;
		_td.StartDelay(item.spell.Life);
		ActivateItem(item);
	}

	void ActivateItem(UIItemBar item) {
		_lastItemBar = item;
		_display.UpdateSpell(item.spell.UIDisplay);
		_border.color = item.spell.UIDisplay.Col;
		MidevikValues.ApplyBkgColor(_bkg, item.spell.UIDisplay.Col, _bkg.alpha);

		if(_newSprite != null) {
			// The "new" badge appears only when the unlock check returns First. Its sprite is
			// tinted 85% of the way from black to the spell colour.
			if(UserData.Instance.CheckItemUnlocked(item.spell.SpellID) == UnlockResult.First) {
				NGUITools.SetActive(_newSprite.gameObject, true);
				MidevikValues.ApplyTextColor(_newLabel, item.spell.UIDisplay.Col);
				_newSprite.color = Color.Lerp(Color.black, item.spell.UIDisplay.Col, 0.85f);
			}
			else {
				NGUITools.SetActive(_newSprite.gameObject, false);
			}
		}

		// The animation is rewound and played forward, so reopening restarts it even while it is
		// mid-hide.
		_anim[_animName].time = 0f;
		_anim[_animName].speed = 1f;
		_anim.Play();
	}

	void TDComplete() {
		switch(_status) {
			case ShowStatus.Showing :
				Hide();
				break;
			case ShowStatus.Hiding :
				AnimHideComplete();
				break;
			default :
				break;
		}
	}

	public void Hide() {
		// The guard stops repeated Hide calls from restarting the reverse animation and the timer.
		if(_status != ShowStatus.Hiding) {
			enabled = false;
			_display.HideSpell();

			// Playing from the clip's end at speed -1 runs the opening animation backwards. The
			// timer then waits the same length before AnimHideComplete.
			_anim[_animName].time = _animLength;
			_anim[_animName].speed = -1f;
			_anim.Play();

			_status = ShowStatus.Hiding;
			_td.StartDelay(_animLength);
		}
	}

	void AnimHideComplete() {
		if(Disabled != null) {
			Disabled(this);
		}

		gameObject.SetActive(false);
	}

	enum ShowStatus {
		Showing, Hiding
	}
}
