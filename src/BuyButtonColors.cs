/*
 * Restyles a purchase button whenever its PurchaseInfoWindow reports an updated PurchaseButton.
 * Unlocked restores the label and sprite colors captured in Awake and enables the collider. Any
 * other status applies the locked colors and disables clicks, and Max also hides the label and
 * sprite by zeroing their alpha.
 */
using UnityEngine;

public class BuyButtonColors : MonoBehaviour
{

    public PurchaseInfoWindow _window;
    public Collider _collider;
    public UILabel _label;
    public Color _labelColorLocked;
    public UISprite _sprite;
    public Color _spriteColorLocked;

    private Color _initColLbl;
    private Color _initColSprite;
    private Color _initColLblBorder;
    private Color _initColLblGradient;

    void Awake()
    {
        // The starting colors are captured before subscribing, since locked updates overwrite them
        // and Unlocked must put them back.
        _initColLbl = _label.color;
        _initColSprite = _sprite.color;
        _initColLblBorder = _label.effectColor;
        _initColLblGradient = _label.gradientBottom;
        _window.OnPurchaseUpdated += OnPurchaseUpdated;
    }

    void OnDestroy()
    {
        _window.OnPurchaseUpdated -= OnPurchaseUpdated;
    }

    private void OnPurchaseUpdated(PurchaseButton pbtn)
    {
        bool unlocked = pbtn.Status == PurchaseButton.ButtonStatus.Unlocked;

        _label.color = unlocked ? _initColLbl : _labelColorLocked;
        _label.effectColor = unlocked ? _initColLblBorder : Color.Lerp(Color.black, Color.gray, 0.5f);
        _label.gradientBottom = unlocked ? _initColLblGradient : Color.white;

        _sprite.color = unlocked ? _initColSprite : _spriteColorLocked;

        _collider.enabled = unlocked;

        bool max = pbtn.Status == PurchaseButton.ButtonStatus.Max;
        // Any status other than Max keeps the current alpha rather than restoring it, so an alpha
        // set to 0 by Max stays 0.
        _label.alpha = max ? 0 : _label.alpha;
        _sprite.alpha = max ? 0 : _sprite.alpha;
    }
}
