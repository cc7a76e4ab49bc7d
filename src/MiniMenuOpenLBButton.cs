/*
 * On press, opens the leaderboard menu when connected to leaderboards. Otherwise it opens the
 * leaderboard selection menu, unless that menu is already open.
 */
using UnityEngine;

[RequireComponent(typeof(Button))]
public class MiniMenuOpenLBButton : MonoBehaviour {
	private void Awake() {
		GetComponent<Button>().OnButtonPress += OnBtnClick;
	}

	private void OnDestroy() {
		GetComponent<Button>().OnButtonPress -= OnBtnClick;
	}

	private void OnBtnClick(bool press) {
		if (press) {
			if (LBManager.ConnectedToLB) {
				// OPEN LEADERBOARDS
				MenuSkill.OpenMiniMenu(MiniMenu.LeaderboardMenu, true);
			} else if (!LeaderboardSelectMenu.IsOpen) {
				MenuSkill.OpenMiniMenu(MiniMenu.LeaderboardSelectMenu, true);
			}
		}
	}
}
