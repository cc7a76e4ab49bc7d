/*
 * Ties a sprite's alpha to the menu's fade. The menu's show-start event enables Update, which sets
 * alpha to (1 − FadePercent) × 0.75 each frame. Its completion event disables Update and snaps
 * alpha to 0.75 when opening or 0 when closing.
 */
using UnityEngine;

public class MenuSkillFadeSprite : MonoBehaviour {
	private const float ALPHA_FADE_AMNT = .75f;

	public MenuSkill _menu;
	public UISprite _sprite;

	private void Awake() {
		_menu.OnShowStart += OnFadeStart;
		_menu.OnComplete += OnComplete;
	}

	private void OnDestroy() {
		_menu.OnShowStart -= OnFadeStart;
		_menu.OnComplete -= OnComplete;
	}

	private void Update() {
		_sprite.alpha = (1f - _menu.FadePercent) * ALPHA_FADE_AMNT;
	}

	private void OnFadeStart() {
		enabled = true;
		if (_menu.Opening) {
			_sprite.alpha = (1f - _menu.FadePercent) * ALPHA_FADE_AMNT;
		} else {
			_sprite.alpha = ALPHA_FADE_AMNT;
		}
	}

	private void OnComplete() {
		enabled = false;
		if (_menu.Opening) {
			_sprite.alpha = ALPHA_FADE_AMNT;
		} else {
			_sprite.alpha = 0f;
		}
	}
}
