/*
 * Switches the stats screen between an items view and a stats view by tweening one target to the
 * matching anchor on a button press. The last chosen view is stored in PlayerPrefs under
 * StatsLastMenu. Awake reads it to place the target directly, and OnDestroy writes it back.
 */
using UnityEngine;

public class StatsScreen : MonoBehaviour {
  public TweenMoveToTarget _moveToTarget;
  public Transform _posItems;
  public Transform _posStats;

  public Button _btnItems;
  public Button _btnStats;

  private LastStatsMenu _lastMenu;

  void Awake() {
    _btnItems.OnButtonPress += OnItemsPressed;
    _btnStats.OnButtonPress += OnStatsPressed;

    // A missing key yields 0, which is Items.
    _lastMenu = (LastStatsMenu)PlayerPrefs.GetInt("StatsLastMenu", 0);
    _moveToTarget.transform.position = (_lastMenu == LastStatsMenu.Stats)? _posStats.position : _posItems.position;
  }
  void OnDestroy() {
    _btnItems.OnButtonPress -= OnItemsPressed;
    _btnStats.OnButtonPress -= OnStatsPressed;

    PlayerPrefs.SetInt("StatsLastMenu", (int)_lastMenu);
  }

  private void OnStatsPressed(bool press) {
    if(press) {
      _moveToTarget.MoveToTarget(_posStats.position);
      _lastMenu = LastStatsMenu.Stats;
    }
  }
  private void OnItemsPressed(bool press) {
    if(press) {
      _moveToTarget.MoveToTarget(_posItems.position);
      _lastMenu = LastStatsMenu.Items;
    }
  }

  enum LastStatsMenu {
    Items = 0,
    Stats = 1
  }
}
