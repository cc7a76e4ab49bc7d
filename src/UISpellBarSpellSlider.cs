/*
 * Sets a sprite's fill amount to the given fraction.
 */
using UnityEngine;

public class UISpellBarSpellSlider : MonoBehaviour {

	[SerializeField]
	UISprite _spellBarSlider;
	
	public void UpdateBar(float percent) {
		_spellBarSlider.fillAmount = percent;
	}
}
