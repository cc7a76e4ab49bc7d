/*
 * Redraws the shield icon: tints the bar, shows either the fire or the normal sprites, and picks a
 * widget by health.
 */
using UnityEngine;

public class PlayerShieldsUIShields : MonoBehaviour {

    [SerializeField]
    Color _colShield;
    [SerializeField]
    Color _colShieldFire;

    [SerializeField]
    UISprite _progBar;
    [SerializeField]
    UISprite[] _fireShieldSprites;
    [SerializeField]
    UISprite[] _shieldSprites;

    [SerializeField]
    UIWidget _shieldOne;
    [SerializeField]
    UIWidget _shieldTwo;

    public void UpdateShields(int health, bool fireShields)
    {
        _progBar.color = fireShields ? _colShieldFire : _colShield;

        for (int i = 0; i < _fireShieldSprites.Length; i++)
            _fireShieldSprites[i].enabled = fireShields;

        for (int i = 0; i < _shieldSprites.Length; i++)
            _shieldSprites[i].enabled = !fireShields;

        // Health 2 or more shows the second widget, health 1 shows the first, and 0 shows neither.
        _shieldTwo.alpha = health > 1 ? 1 : 0;
        _shieldOne.alpha = health == 1 ? 1 : 0;
    }
}
