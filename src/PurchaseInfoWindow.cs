/*
 * Fills the skill purchase detail panel for one chosen PurchaseButton. ShowWindow wires the
 * confirm and sell buttons, sets the title and description, swaps any previous spell display for a
 * new one from UISpellFactory, then calls UpdateStats. UpdateStats keeps the window subscribed to
 * one button's OnUpdateDisplay at a time. Each change on that button re-runs OnUpdateLabel, which
 * refreshes the price, level, progress and stat labels and raises OnPurchaseUpdated.
 */
using UnityEngine;
using System;

public class PurchaseInfoWindow : MonoBehaviour {
  //Display
  [SerializeField]
  private Transform _uiSpellPos;

  //Default View
  [SerializeField]
  private UILabel _title, _description;

  //Progress View
  [SerializeField]
  private UILabel _lblPrice, _lblSell;
  [SerializeField]
  private UILabel _lblCurrent, _lblNext;
  [SerializeField]
  private UILabel _lblLvl;
  [SerializeField]
  private UIProgressBar _progress;

  [SerializeField]
  private Button _confirm, _sell;

  //Container for required skill point label and text
  [SerializeField]
  private UIWidget _levelReqContainer;
  [SerializeField]
  private UILabel _levelReqLabel;

  //Events
  public event Action<PurchaseButton> OnPurchaseUpdated;

  /// <summary>
  /// The button currently shown. Its OnUpdateDisplay event is the only one this window listens to.
  /// </summary>
  private PurchaseButton _lastBtn;

  private UISpell _display;
  private bool _hasDisplay;

  #region Monobehavior Callbacks
  /// <summary>
  /// Hides the borrowed spell display when the window closes, but not while the application is
  /// quitting.
  /// </summary>
  void OnDisable() {
    if(_hasDisplay && !UserData.IsQuitting) {
      _display.gameObject.SetActive(false);
      _hasDisplay = false;
    }
  }
  #endregion

  /// <summary>
  /// Unsubscribes from the previous button first, so a button picked twice never ends up with two
  /// handlers and the old one stops driving the labels.
  /// </summary>
  public void UpdateStats(PurchaseButton pBtn) {
    if(_lastBtn != null){
      _lastBtn.OnUpdateDisplay -= OnUpdateLabel;
    }

    _lastBtn = pBtn;
    _lastBtn.OnUpdateDisplay += OnUpdateLabel;
    OnUpdateLabel();
  }
  private void OnUpdateLabel() {
    if(_lastBtn != null) {
      //Progress
      _lblPrice.alpha = (_lastBtn.Status == PurchaseButton.ButtonStatus.Unlocked || _lastBtn.Status == PurchaseButton.ButtonStatus.Unaffordable)? 1 : 0;
      _lblPrice.text = _lastBtn.GetCost(_lastBtn.Level).ToString();
      // The sell label shows the cost of the level below the current one, which is the amount
      // Store.OnSell refunds.
      _lblSell.text = _lastBtn.GetCost(_lastBtn.Level - 1).ToString();
      _lblLvl.text = string.Format("{0}/{1}", _lastBtn.Level, _lastBtn.MaxLevel);
      // The float cast avoids integer division. For example, Level 2 of MaxLevel 5 gives 0.4.
      _progress.value = (float)_lastBtn.Level / _lastBtn.MaxLevel;     // How full the progress bar is. (0 to 1)
      _progress.alpha = (_progress.value > 0)? 1 : 0;

      // The values are scaled by 100, divided by Divisor when it is positive, then divided by 100
      // again. With Value 0.5, StatAmount 0.1 and Divisor 0, the labels read 0.5 and 0.6. With
      // Divisor 2 they read 0.25 and 0.3.
      float cur = UserData.Instance.SkillAttributes.GetStat(_lastBtn.Stat).Value * 100;
      float next = (_lastBtn.StatAmount * 100);
      if(_lastBtn.Divisor > 0) {
        cur /= _lastBtn.Divisor;
        next /= _lastBtn.Divisor;
      }
 
      _lblCurrent.text = string.Format("{0}{1}", cur / 100.0f, _lastBtn.Unit);
      _lblNext.text = (_lastBtn.Status != PurchaseButton.ButtonStatus.Max) ? string.Format("{0}{1}", (cur + next) / 100.0f, _lastBtn.Unit) : "Max";

      //Level requirement container
      _levelReqContainer.alpha = (_lastBtn.Status == PurchaseButton.ButtonStatus.NotAvailable)? 1 : 0;
      _levelReqLabel.text = _lastBtn.RequiredLevel.ToString();

      // SellButtonColors listens here to hide the sell button at level 0.
      if(OnPurchaseUpdated != null)
        OnPurchaseUpdated(_lastBtn);
    }
  }
  public void ShowWindow(PurchaseButton pInfo, Action<bool> confirm, Action<bool> sell) {
    //Button
    _confirm.OnButtonPress = confirm;
    _sell.OnButtonPress = sell;

    _title.text = pInfo.Title;
    _description.text = pInfo.Description;

    //Display
    if(_hasDisplay) {
      // Releases the previous display before taking a new one, so only one is active.
      _hasDisplay = false;
      _display.gameObject.SetActive(false);
    }

    // Uses the display prefab of the button's PurchaseButtonUIItem, placed at this window's anchor
    // and layer.
    _display = UISpellFactory.GetUISpell(pInfo.GetComponent<PurchaseButtonUIItem>()._objDisplay, _uiSpellPos, gameObject.layer);
    _display.Scale(0.1f);
    _hasDisplay = true;

    UpdateStats(pInfo);
  }
}
