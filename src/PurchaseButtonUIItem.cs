using UnityEngine;

public class PurchaseButtonUIItem : MonoBehaviour {
  //Sync with display sprite (doesn't need to be 0.3f*p.. just need visible altogher without overlaping display thirds.
  public const float SCALE = 0.095f;

  //Display for player skill attribute (DON'T ADD OTHER CHANGES TO THIS OBJ)
  public UISpell _objDisplay;
  public Transform _spawnPos;

  private UISpell _display;
  private int _layer;
  private Vector3 _initScale;
  private float _lastPos;
  private ShowState _state = ShowState.Hidden;

  void Awake() {
    enabled = false;

    GameObjectFactory.InitPooledObjects(_objDisplay.gameObject, 1);
  }
  public void ScaleDisplay(float scale) {
    // Scale 0 shrinks the display to nothing and 1 restores the size captured in GetDisplay, so
    // GetDisplay must run first.
    _display.transform.localScale = Vector3.Lerp(Vector3.zero, _initScale, scale);
  }
  public void GetDisplay() {
    _display = UISpellFactory.GetUISpell(_objDisplay, _spawnPos, gameObject.layer);
    _display.Scale(SCALE);
    // Captured after Scale(SCALE), so ScaleDisplay(1) returns to this size rather than the
    // prefab's.
    _initScale = _display.transform.localScale;
  }
  private enum ShowState {
    Shown = 0,
    Hidden = 1,
    Scaling = 2
  }
  public GameObject Display {
    get {
      return _display.gameObject;
    }
  }
}
