/*
 * Shows experience as a progress fraction and a "current/next" label. InitXP sets it at once.
 * UpdateXP eases from the shown value to the new one over 0.5 s, and the timer callback snaps to
 * the target and stops Update.
 */
using UnityEngine;

public class UIXPDisplay : MonoBehaviour {
	public UIProgressBar _progress;
	public UILabel _label;

	float _lastXP = -1f;
	float _currentXp;
	TimeDelayPlayer _tDelayPlayer;
	const float MIN_VALUE_LERP = 0.001f;

	void Awake() {
		_tDelayPlayer = TimerManager.AddTimerCallBack<TimeDelayPlayer>( () => {
			_progress.value = _currentXp;
			enabled = false;
		}, gameObject);

		enabled = false;
	}

	public void InitXP(int current, int next) {
		_progress.value = (float)current / (float)next;
		_label.text = current + "/" + next;
	}

	public void UpdateXP(int current, int next) {
		_lastXP = _progress.value;
		_currentXp = (float)current / (float)next;
		_label.text = current + "/" + next;

		float diff = _currentXp - _lastXP;
		// Gains of 0.001 or less snap at once. Any drop animates: for example, going from 0.5 to
		// 0.4 gives a diff of -0.1 and eases downward.
		if(diff > MIN_VALUE_LERP || diff < 0f) {
			_tDelayPlayer.StartDelay(0.5f);
			enabled = true;
		}
		else {
			_progress.value = _currentXp;
		}
	}

	void Update() {
		_progress.value = Mathf.Lerp(_lastXP, _currentXp, EaseFunctions.EaseQuad(_tDelayPlayer.g_timer, _tDelayPlayer.g_initTime, EaseType.EaseOut));
	}
}
