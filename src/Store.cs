/*
 * Runs the skill store. It collects every child PurchaseButton, listens for their clicks, and
 * shows the chosen one in the PurchaseInfoWindow with buy and sell callbacks. Buying spends skill
 * points only when the user has enough and the button is Unlocked. Selling refunds the previous
 * level's cost, and both actions then refresh the window. UserData load, erase and reset events,
 * and the closing of the skill mini menu, make it reload button attributes or the user's total
 * attributes.
 */
using UnityEngine;

public class Store : MonoBehaviour {
  [SerializeField]
  private PurchaseInfoWindow _pInfo;
  [SerializeField]
  private PurchaseButton _defaultSelection;
  [SerializeField]
  private Transform _selectSprite;

  //Buy/sell sound
  public SoundCommon _buySellSound;

  private PurchaseButton _pBtnInfo;
  private PurchaseButton[] _pBtns;

  #region Monobehavior Callbacks
  void Awake() {
    UserData.OnDataLoaded += OnDataLoaded;
    UserData.OnDataErased += SkillPointsReset;
    UserData.OnResetSkillAttributes += SkillPointsReset;

    MenuSkill.AddMiniMenuListener(MiniMenu.SkillMenu, OnSkillMenuOpen);

    _pBtns = GetComponentsInChildren<PurchaseButton>();
    for(int i = 0; i < _pBtns.Length; i++) {
      _pBtns[i].OnPurchaseClicked += OnPurchaseBtnClicked;
      _pBtns[i].SetName();
    }

    // Button attributes are loaded before UserData totals them.
    LoadAttribtutes();
    UserData.Instance.LoadTotalAttributes();

    //Default selection
    if(_defaultSelection != null) {
      _defaultSelection.Select(true);
    }
  }
  void OnDestroy() {
    UserData.OnDataLoaded -= OnDataLoaded;
    UserData.OnDataErased -= SkillPointsReset;
    UserData.OnResetSkillAttributes -= SkillPointsReset;

    MenuSkill.RemoveMiniMenuListener(MiniMenu.SkillMenu, OnSkillMenuOpen);

    if(_pBtns != null) {
      for(int i = 0; i < _pBtns.Length; i++) {
        _pBtns[i].OnPurchaseClicked -= OnPurchaseBtnClicked;
      }
    }
  }
  /// <summary>
  /// Re-selects the last clicked button and moves the selection sprite back onto it when the store
  /// is shown again.
  /// </summary>
  void OnEnable() {
    if(_pBtnInfo != null) {
      _pBtnInfo.Select(true);
      _selectSprite.parent = _pBtnInfo.transform;
      _selectSprite.localPosition = Vector3.zero;
      _selectSprite.localScale = Vector3.one;
    }
  }
  #endregion

  private void OnSkillMenuOpen(bool open) {
    if(!open) {
      UserData.Instance.LoadTotalAttributes();
    }
  }
  private void OnDataLoaded() {
    // Item attributes are cleared before reloading, so loaded data is not stacked on old values.
    UserData.Instance.SkillAttributes.ResetItemAttributes();
    LoadAttribtutes();
    UserData.Instance.LoadTotalAttributes();  
  }
  private void SkillPointsReset() {
    // Each button returns to its initial attribute before the shared reload.
    for(int i = 0; i < _pBtns.Length; i++) {
      _pBtns[i].InitAttribute();
    }

    LoadAttribtutes();
  }

  /// <summary>
  /// All buttons load their attributes before any of them refreshes, so each Refresh runs after
  /// every load has finished.
  /// </summary>
  private void LoadAttribtutes() {
    for(int i = 0; i < _pBtns.Length; i++) {
      _pBtns[i].LoadAttribute();
    }

    for(int i = 0; i < _pBtns.Length; i++) {
      _pBtns[i].Refresh();
    }
  }

  private void OnPurchaseBtnClicked(PurchaseButton pBtn) {
    _pBtnInfo = pBtn;
    _pInfo.ShowWindow(pBtn, OnConfirm, OnSell);
    _selectSprite.parent = _pBtnInfo.transform;
    _selectSprite.localPosition = Vector3.zero;
    _selectSprite.localScale = Vector3.one;
  }
  private void OnConfirm(bool press) {
    if(press) {
      // The cost is for the next level. For example, if cost is 3 and the user has 2 skill points,
      // nothing happens. A button that is not Unlocked is also refused, even when the user can
      // afford it.
      int cost = _pBtnInfo.GetCost(_pBtnInfo.Level);
      if(UserData.Instance.GetOptionValue(DataOptions.SkillPoints) >= cost
          && _pBtnInfo.Status == PurchaseButton.ButtonStatus.Unlocked) {
        SoundFactory.Instance.PlayCommonSound(_buySellSound);

        UserData.Instance.OptionAdd(DataOptions.SkillPoints, -cost, false);
        _pBtnInfo.Purchase();
        // Re-subscribing the same button is harmless, because UpdateStats removes the handler
        // first.
        _pInfo.UpdateStats(_pBtnInfo);
      }
    }  
  }
  private void OnSell(bool press) {
    if(press) {
      SoundFactory.Instance.PlayCommonSound(_buySellSound);

      // Refunds the cost of the level below the current one, matching the sell price label.
      UserData.Instance.OptionAdd(DataOptions.SkillPoints, _pBtnInfo.GetCost(_pBtnInfo.Level - 1), false);
      _pBtnInfo.Sell();
      _pInfo.UpdateStats(_pBtnInfo);
    }  
  }
}
