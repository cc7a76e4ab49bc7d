/*
 * Shows a player spell's state on a UISpellBar: a coloured ready sprite while idle, or a cooldown
 * fill while active or cooling down. The spell arrives through the bar's OnInit event, and the
 * bar's Destroy call unsubscribes from it. Update runs only while the fill is shown and sets it to
 * 1 minus CooldownPercent.
 */
using UnityEngine;

[RequireComponent(typeof(UISpellBar))]
public class UISpellBarSpell : MonoBehaviour {
	[SerializeField]
	UITexture _spellBarSlider;
	[SerializeField]
	UISprite _readySprite;

	PlayerSpell _playerSpell;
	
	void Awake() {
		GetComponent<UISpellBar>().OnInit += OnInit;
		GetComponent<UISpellBar>().OnDestroyed += Destroy;
		_spellBarSlider.enabled = false;
		_readySprite.enabled = true;
		// Starts with the sprite shown and Update off until a state change shows the slider.
		enabled = false;
	}

	void OnDestroy() {
		GetComponent<UISpellBar>().OnInit -= OnInit;
		GetComponent<UISpellBar>().OnDestroyed -= Destroy;
	}

	void Update() {
		_spellBarSlider.fillAmount = 1f - _playerSpell.CooldownPercent;
	}

	void OnInit(PlayerSpell pSpell) {
		_playerSpell = pSpell;

		_playerSpell.OnSpellStateChanged += OnSpellStateChanged;
		_playerSpell.OnSpellChanged += OnSpellChanged;

		ActivateReadySprite(true);
		_readySprite.color = pSpell.Spell.UIDisplay.Col;
	}

	void Destroy() {
		if(_playerSpell != null) {
			_playerSpell.OnSpellStateChanged -= OnSpellStateChanged;
			_playerSpell.OnSpellChanged -= OnSpellChanged;
		}
	}

	/// <summary>
	/// Both the active and cooldown states show the slider. Only Deactivated returns to the ready
	/// sprite.
	/// </summary>
	void OnSpellStateChanged(PlayerSpellState state) {
		switch(state) {
			case PlayerSpellState.IsActive :
				ActivateSlider(true);
				break;
			case PlayerSpellState.CoolingDown :
				ActivateSlider(true);
				break;
			case PlayerSpellState.Deactivated :
				ActivateSlider(false);
				break;
		}
	}

	void ActivateSlider(bool activate) {
		enabled = activate;
		ActivateReadySprite(!activate);
		_spellBarSlider.enabled = activate;
		// The fill starts full when shown and empty when hidden, before Update takes over.
		_spellBarSlider.fillAmount = (activate) ? 1 : 0;
	}

	void ActivateReadySprite(bool activate) { _readySprite.enabled = activate; }

	void OnSpellChanged(Spell spell) {
		// A spell swap re-shows the ready sprite only if no cooldown fill is showing, but it
		// always updates the colour.
		if(!_spellBarSlider.enabled)
			ActivateReadySprite(true);

		_readySprite.color = spell.UIDisplay.Col;
	}
}
