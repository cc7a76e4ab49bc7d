/*
 * Hooks a Button so that a press, not a release, opens a confirm box. Only confirming that box
 * resets the user's skill attributes through UserData.
 */
using UnityEngine;

public class ResetSkillPointsButton : MonoBehaviour {
  public Button _btn;
  
  #region Monobehavior Callbacks
  void Awake() {
    _btn.OnButtonPress += OnBtnPress;
  }
  void OnDestroy() {
    _btn.OnButtonPress -= OnBtnPress;
  }
  #endregion

  private void OnBtnPress(bool press) {
    if(press) {
      ConfirmBox.Open(ResetConfirmed, "Reset skill points?");
    }
    
  }
  private void ResetConfirmed() {
    UserData.Instance.ResetSkillAttributes();
  }
}
