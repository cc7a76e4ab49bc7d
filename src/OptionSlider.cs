/*
 * Wraps a scroll bar with a progress bar that mirrors its value and a sprite that shows only while
 * the value is zero or below. Listeners attach to the scroll bar's change event.
 */
using UnityEngine;

public class OptionSlider : MonoBehaviour {
	public UIScrollBar _scrollBar;
	public UIProgressBar _progressBar;
	public UISprite valueAtZeroSprite;
	
	private bool _isInit = false;
	/// <summary>
	/// Starts as true, so the first positive value hides the sprite; after that the sprite toggles
	/// only when the value crosses zero.
	/// </summary>
	private bool _spriteAtZero = true;

	private void Awake() {
		_scrollBar.OnValueChanged += OnBarValueChanged;
		_isInit = true;
	}

	private void OnDestroy() {
		_scrollBar.OnValueChanged -= OnBarValueChanged;
	}

	private void OnBarValueChanged() {
		_progressBar.value = _scrollBar.value;
		if (_scrollBar.value <= 0f) {
			_spriteAtZero = true;
			valueAtZeroSprite.enabled = true;
		} else if (_spriteAtZero) {
			_spriteAtZero = false;
			valueAtZeroSprite.enabled = false;
		}
	}

	public void SetSliderValue(float value) {
		_scrollBar.value = value;
		// Until Awake subscribes OnBarValueChanged, that handler cannot mirror the value, so the
		// progress bar is set directly here.
		if (!_isInit) {
			_progressBar.value = value;
		}
		if (value <= 0f) {
			_spriteAtZero = true;
			valueAtZeroSprite.enabled = true;
		} else if (_spriteAtZero) {
			_spriteAtZero = false;
			valueAtZeroSprite.enabled = false;
		}
	}

	public void AddSliderListener(System.Action listener) {
		_scrollBar.OnValueChanged += listener;
	}

	public void RemoveSliderListener(System.Action listener) {
		_scrollBar.OnValueChanged -= listener;
	}

	public float SliderValue {
		get { return _scrollBar.value; }
	}
}
