/*
 * Shows player health on a slider and label, blending colours from the low-health colours toward
 * the initial ones by the health fraction. For example, 25 of 100 gives a colour a quarter of the
 * way from _lowHealth. Each update with health above zero flashes the slider for 0.5 s from
 * _lowHealth (on a drop) or the initial colour (on a gain) toward the current colour. The timer
 * callback then fixes the colour and stops Update.
 */
using UnityEngine;

public class UIPlayerHealth : MonoBehaviour {
	[SerializeField]
	UISlider _healthSlider;
	[SerializeField]
	UILabel _healthLabel;

	Color _initColSlider;
	Color _initColLabel;
	Color _initColLabelBorder;

	Color _currentColorHealth;

	[SerializeField]
	Color _lowHealthBorder = Color.red;
	[SerializeField]
	Color _lowHealth = Color.red;

	TimeDelayPlayer _tdelayHealthFlash;
	void Awake() {
		_initColSlider = _healthSlider.foregroundWidget.color;
		_initColLabel = _healthLabel.gradientBottom;
		_initColLabelBorder = _healthLabel.effectColor;
		_tdelayHealthFlash = TimerManager.AddTimerCallBack<TimeDelayPlayer>( delegate() {
			enabled = false;
			_healthSlider.foregroundWidget.color = _currentColorHealth;
		}, gameObject);
	}

	bool _hurt;
	void Update() {
		_healthSlider.foregroundWidget.color = Colorx.Slerp(_hurt ? _lowHealth : _initColSlider, _currentColorHealth, _tdelayHealthFlash.g_percentComplete);
	}

	public void UpdateHealth(int health, int maxHealth) {
		if(health < 0)
			health = 0;

		float percent = (float)health / (float)maxHealth;

		if(health > 0) {
			if(!_healthSlider.foregroundWidget.enabled) {
				_healthSlider.foregroundWidget.enabled = true;
			}
			
			// Compares against the old slider value before overwriting it. A lower fraction means
			// the player was hurt.
			_hurt = (_healthSlider.value > percent);
			_tdelayHealthFlash.StartDelay(0.5f);
			enabled = true;
			_healthSlider.value = percent;
		}
		else {
			// At zero health the fill is hidden instead of animated, and the slider value is left
			// unchanged.
			_healthSlider.foregroundWidget.enabled = false;
		}

		_currentColorHealth = Colorx.Slerp(_lowHealth, _initColSlider, percent);

		_healthLabel.gradientBottom = Colorx.Slerp(_lowHealth, _initColLabel, percent);
		_healthLabel.effectColor = Colorx.Slerp(_lowHealthBorder, _initColLabelBorder, percent);
		_healthLabel.text = health + "/" + maxHealth;
	}
}
