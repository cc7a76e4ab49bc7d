using UnityEngine;

public class RequiredPurchaseConnector : MonoBehaviour {
  public UISprite _sprite;
  public Color _colUnlocked = Color.white;
  public Color _colLocked = Color.red;

  /// <summary>
  /// Change the colour, represents unlocked state (white). Vice versa.
  /// </summary>
  public void Unlock(bool unlocked) {
    // Only the colour changes; the connector stays visible in both states.
    _sprite.color = unlocked? _colUnlocked : _colLocked;
  }

}
