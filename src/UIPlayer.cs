/*
 * Drives the player HUD. Init binds a PlayerBehaviour and wires its health, damage, experience and
 * familiar events plus the controller's buttons to child widgets, and OnDestroy undoes that wiring
 * only if Init ran. Each hit tints the listed widgets with a colour chosen by damage type and
 * eases them back to their stored colours over _tdHitTime. Update is enabled only during that
 * fade.
 */
using UnityEngine;

public class UIPlayer : MonoBehaviour {
	const float FLASH_PERCENT_DMG = 0.5f;

	[SerializeField]
	Camera _cam;
	[SerializeField]
	UIHealthBar _healthUI;
	[SerializeField]
	UIHealthBarBorder _healthBarBorder;
	[SerializeField]
	UIHealthBarShakeAnim _healthUIShake;
	[SerializeField]
	StatusEffectBarManager _statusEffectUI;
	[SerializeField]
	PlayerShieldsUI _shieldUI;
	[SerializeField]
	UILabel _healthLabel;
	[SerializeField]
	UISpellBar[] _spellBars;
	[SerializeField]
	UIXPDisplay _xpBar;
	[SerializeField]
	UIPlayerCharm _playerCharm;

	[SerializeField]
	Button _spellBtn;
	[SerializeField]
	Button _btnLeft;
	[SerializeField]
	Button _btnRight;
	[SerializeField]
	TouchClick _btnSky;
	[SerializeField]
	ShootSlider _shootSlider;

	[SerializeField]
	UISprite[] _widgets;
	[SerializeField]
	UISprite _bkg;

	[SerializeField]
	float _tdHitTime = 0.5f;
	[SerializeField]
	Color _colAmp = Color.magenta;
	[SerializeField]
	Color _colDmg = Color.red;
	[SerializeField]
	Color _colPsn = Color.green;

	PlayerBehaviour _player;
	PlayerController _pc;

	TimeDelayPlayer _tdHitCol;
	/// <summary>
	/// The colours captured in Awake, which each fade returns the widgets to.
	/// </summary>
	Color[] _widgetInitColors;
	Color _lastDmgColor = Color.red;
	Color _initBkgCol;

	void Awake() {
		_tdHitCol = TimerManager.AddTimerCallBack<TimeDelayPlayer>(LerpComplete, gameObject);
		_widgetInitColors = new Color[_widgets.Length];
		_initBkgCol = _bkg.color;
		for(int i = 0; i < _widgetInitColors.Length; i++) {
			_widgetInitColors[i] = _widgets[i].color;
		}

		enabled = false;
	}

	void OnDestroy() {
		if(_player != null) {
			GameDelta.OnPaused -= OnGamePaused;
			_player.OnHealthChanged -= OnHealthUpdated;
			_player.OnObjectDamaged -= OnObjDamaged;
			_player.gameObject.GetComponent<PlayerExp>().OnExpUpdated -= _xpBar.UpdateXP;
			_player.gameObject.GetComponent<PlayerExp>().OnExpInit -= _xpBar.InitXP;
			_player.OnFamiliarSet -= OnFamiliarSet;

			for(int i = 0; i < _spellBars.Length; i++) {
				_spellBars[i].Destroy();
			}
		}

		if(_pc != null) {
			_spellBtn.OnButtonPress -= _pc.SpellPress;
			_btnLeft.OnButtonPress -= _pc.LeftPress;
			_btnRight.OnButtonPress -= _pc.RightPress;
		}
	}

	void Update() {
		// Eases the hit timer's progress in and out and feeds it to SetWidgetCols as the blend
		// amount.
		SetWidgetCols(EaseFunctions.EaseQuad(_tdHitCol.g_timer, _tdHitCol.g_initTime, EaseType.EaseInOut));
	}

	/// <summary>
	/// At percent 0 the widgets show the full damage colour. The background is moved only
	/// FLASH_PERCENT_DMG, which is halfway, toward it. At percent 1 all colours are back to their
	/// initial values.
	/// </summary>
	void SetWidgetCols(float percent) {
		for(int i = 0; i < _widgets.Length; i++) {
			_widgets[i].color = Color.Lerp(_lastDmgColor, _widgetInitColors[i], percent);
		}

		_bkg.color = Color.Lerp(Color.Lerp(_lastDmgColor, _initBkgCol, FLASH_PERCENT_DMG), _initBkgCol, percent);
	}

	void OnGamePaused(bool pause) {
		// The HUD camera is switched off during pause only while the player is alive. After death,
		// pause changes leave it as it is.
		if(_player != null && _player.g_isAlive)
			_cam.enabled = !pause;
	}

	void OnObjDamaged(int damage, Vector3 pos, PopTextType type) {
		switch(type) {
			case PopTextType.Amplified :
				_lastDmgColor = _colAmp;
				break;
			case PopTextType.Poison :
				_lastDmgColor = _colPsn;
				break;
			default :
				_lastDmgColor = _colDmg;
				break;
		}

		// A new hit restarts the timer, so overlapping hits restart the fade from the latest
		// colour.
		enabled = true;
		_tdHitCol.StartDelay(_tdHitTime);
	}

	void LerpComplete() {
		// Snaps the colours back fully, so the fade never stops short, and then stops Update.
		SetWidgetCols(1f);
		enabled = false;
	}

	public void Init(PlayerBehaviour player) {
		// Applies the current pause state (which reads the player) before subscribing, so a HUD
		// created during pause starts right.
		_player = player;
		OnGamePaused(GameDelta.g_isPaused);

		_playerCharm.Init(player);

		GameDelta.OnPaused += OnGamePaused;
		InitController(_player.playerController);

		_player.OnHealthChanged += OnHealthUpdated;
		_player.OnObjectDamaged += OnObjDamaged;
		_player.gameObject.GetComponent<PlayerExp>().OnExpUpdated += _xpBar.UpdateXP;
		_player.gameObject.GetComponent<PlayerExp>().OnExpInit += _xpBar.InitXP;
		_healthUI.EnableSliders(true);
		_healthUIShake.Init(player);
		_healthBarBorder.Init(player);
		_shieldUI.SetPlayer(player);
		_statusEffectUI.Init(player);
		// Pushes the current health once, so the slider and label are right before any change
		// event arrives.
		OnHealthUpdated((int)_player.g_currentHealth, _player.g_maxHealth);
		_player.OnFamiliarSet += OnFamiliarSet;
		// A familiar set before subscription is applied directly, because its event has already
		// fired.
		if(_player.Familiar != null)
			OnFamiliarSet(_player.Familiar);
	}

	void InitController(PlayerController pc) {
		_pc = pc;
		_btnSky.gameObject.SetActive(false);

		_shootSlider.Init(pc);
		_spellBtn.OnButtonPress += _pc.SpellPress;
		_btnLeft.OnButtonPress += _pc.LeftPress;
		_btnRight.OnButtonPress += _pc.RightPress;
	}

	void OnHealthUpdated(int health, int maxHealth) {
		// Negative health shows as zero. For example, -5 of 100 gives slider 0 and label "0/100".
		if(health < 0)
			health = 0;

		_healthUI.UpdateSlider((float)health / (float)maxHealth);
		_healthLabel.text = string.Format("{0}/{1}", health, maxHealth);
		MidevikValues.ApplyTextColor(_healthLabel, _healthUI.SliderColor);
	}

	void OnFamiliarSet(PlayerFamiliar familiar) {
		for(int i = 0; i < _spellBars.Length; i++) {
			_spellBars[i].Init(familiar.Spell);
		}
	}
}
