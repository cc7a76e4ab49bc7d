/*
 * Sets the sell button's label and sprite alpha to 0 whenever the info window reports a button at
 * level 0, and to 1 at any other level.
 */
using UnityEngine;

public class SellButtonColors : MonoBehaviour {
  public PurchaseInfoWindow _window;
  public UILabel _label;
  public UISprite _sprite;

  void Awake() {
    _window.OnPurchaseUpdated += OnPurchaseUpdated;
  }
  void OnDestroy() {
    _window.OnPurchaseUpdated -= OnPurchaseUpdated;
  }

  private void OnPurchaseUpdated(PurchaseButton pbtn) {
    bool hide = pbtn.Level == 0;
    _label.alpha = hide? 0 : 1;
    _sprite.alpha = hide? 0 : 1;
  }
}
