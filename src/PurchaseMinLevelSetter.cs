using UnityEngine;

/// <summary>
/// Gives every button in this group the group's required level. It also shrinks, hides and respawns
/// their displays as the group slides across the MenuSkillUIItemManager bounds.
/// </summary>
public class PurchaseMinLevelSetter : MonoBehaviour {
  //The minimum required level to increase attributes (in this group)
  public UILabel _lbl;
  public int _reqLevel = 1;
  public int _seperation = 200;

  //Stat items
  private PurchaseButtonUIItem[] _pbtns;
  /// <summary>
  /// Hides Component.transform with a cached reference for use in Update.
  /// </summary>
  private new Transform transform;
  private float _lastPos = float.NaN;
  private ShowState _state = ShowState.Hidden;

  void Awake() {
    transform = base.transform;

    //Find buttons in grouo
    PurchaseButton[] pBtns = GetComponentsInChildren<PurchaseButton>();
    _pbtns = new PurchaseButtonUIItem[pBtns.Length];
    for(int i = 0; i < pBtns.Length; i++) {
      pBtns[i].RequiredLevel = _reqLevel;
      _pbtns[i] = pBtns[i].GetComponent<PurchaseButtonUIItem>();
    }

    if(_lbl != null) {
      _lbl.text = _reqLevel.ToString();
    }

    // Starts disabled so Update never runs against bounds that are not ready yet. The handler
    // unsubscribes itself, so it fires only once.
    MenuSkillUIItemManager.OnMinMaxReady += OnMinMaxReady;

    //Enable at parent when both min max are ready
    enabled = false;
  }
  private void OnMinMaxReady() {
    MenuSkillUIItemManager.OnMinMaxReady -= OnMinMaxReady;

    enabled = true;
  }

  #region Monobehavior Callbacks
  void OnEnable() {
    if(_state != ShowState.Hidden) {
      GetDisplay();
    }
  }
  void OnDisable() {
    if(_state != ShowState.Hidden && !UserData.IsQuitting) {           //Prevents spawning things while exitting
      EnableDisplayObjs(false);
    }
  }
  /// <summary>
  /// Work happens only when x changes. _lastPos starts as no number, so the first frame always
  /// counts as a change, wherever the object sits.
  /// </summary>
  void Update() {
    float posX = transform.position.x;
    if(_lastPos != posX) {
      _lastPos = posX;

      //Parent game object has moved..
      switch(_state) {
        case ShowState.Shown:
          // Shown turns to Scaling on leaving the inner band [MinStartShrink, MaxStartShrink].
          // Scaling turns to Hidden on leaving [Min, Max].
          if(posX < MenuSkillUIItemManager.MinStartShrink || posX > MenuSkillUIItemManager.MaxStartShrink) {
            _state = ShowState.Scaling;
            ScaleDisplay();

            //Is item not in both range?
            CheckHidden(posX);
          }
        break;
        case ShowState.Scaling:
          if(posX < MenuSkillUIItemManager.MinStartShrink || posX > MenuSkillUIItemManager.MaxStartShrink) {
            ScaleDisplay();

            //Is item not in both range?
            CheckHidden(posX);
          } else {
            // Back inside the inner band: force full size, since the last scaled frame may have
            // left a partial scale.
            for(int i = 0; i < _pbtns.Length; i++) {
              _pbtns[i].ScaleDisplay(1);
            }
            _state = ShowState.Shown;
          }
        break;
        case ShowState.Hidden:
          // Strict bounds: a group exactly on Min or Max stays hidden.
          if(posX > MenuSkillUIItemManager.Min && posX < MenuSkillUIItemManager.Max) {
            GetDisplay();
            _state = ShowState.Scaling;
          }
        break;
      }
    }
  }
  #endregion
  //Set display object on screen
  private void GetDisplay() {
    for(int i = 0; i < _pbtns.Length; i++) {
      _pbtns[i].GetDisplay();
    }

    // Scale right after spawning so new displays don't pop in at full size.
    if(_state != ShowState.Shown) {
      ScaleDisplay();
    }
  }
  //Call before enabling the game object
  public void ScaleDisplay() {
    float scale = 1.0f;

    if(_lastPos < MenuSkillUIItemManager.MinStartShrink) {
      Vector2 r = Vector2.right * (MenuSkillUIItemManager.MinStartShrink - MenuSkillUIItemManager.Min);
      Vector2 n = (Vector2)transform.position - Vector2.right * MenuSkillUIItemManager.Min;
      scale = Vector2.Dot(n, r.normalized) / r.magnitude;
    } else if(_lastPos > MenuSkillUIItemManager.MaxStartShrink) {
      Vector2 r = Vector2.right * (MenuSkillUIItemManager.MaxStartShrink - MenuSkillUIItemManager.Max);
      Vector2 n = (Vector2)transform.position - Vector2.right * MenuSkillUIItemManager.Max;
      scale = Vector2.Dot(n, r.normalized) / r.magnitude;
    }

    for(int i = 0; i < _pbtns.Length; i++) {
      _pbtns[i].ScaleDisplay(scale);
    }
  }
  //Checks to see if the game object is outside the min+max range
  private void CheckHidden(float pos) {
    if(pos < MenuSkillUIItemManager.Min || pos > MenuSkillUIItemManager.Max) {
      //Item is not in either
      EnableDisplayObjs(false);
      _state = ShowState.Hidden;
    }
  }
  private void EnableDisplayObjs(bool en) {
    for(int i = 0; i < _pbtns.Length; i++) {
      _pbtns[i].Display.SetActive(en);
    }
  }

  private enum ShowState {
    Shown = 0,
    Hidden = 1,
    Scaling = 2
  }
}
