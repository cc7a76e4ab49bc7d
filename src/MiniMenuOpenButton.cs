/*
 * Opens the chosen mini menu when pressed. If tutorial offering is on, a player exists and their
 * tutorial step is not Complete, the press goes to the tutorial instead. The first such press on
 * this device loads the tutorial at once. Later presses ask first, and declining marks the
 * tutorial complete before opening the menu.
 */
using UnityEngine;

[RequireComponent(typeof(Button))]
public class MiniMenuOpenButton : MonoBehaviour {
	[SerializeField]
	private bool _offerTutorial;
	private bool _firstPlaythrough;

	public MiniMenu _miniMenu = MiniMenu.DragonMenu;

	private void Awake() {
		GetComponent<Button>().OnButtonPress += OnBtnClick;
		if (_offerTutorial) {
			// A FirstPT value of 0, or no stored value, marks this device's first playthrough.
			_firstPlaythrough = PlayerPrefs.GetInt("FirstPT", 0) == 0;
		}
	}

	private void OnDestroy() {
		GetComponent<Button>().OnButtonPress -= OnBtnClick;
	}

	private void OnBtnClick(bool press) {
		if (press) {
			if (_offerTutorial && UserData.Instance.GetPlayerOption(UserData.Instance.PlayerSelected, DataOptions.Tutorial) != (int)TutorialStep.Complete && UserData.Instance.IsPlayerCreated) {
				if (_firstPlaythrough) {
					PlayerPrefs.SetInt("FirstPT", 1);
					_firstPlaythrough = false;
	
					ConfirmTutorial();
				} else {
					ConfirmBox.Open(ConfirmTutorial, "Play tutorial?", CancelTutorial);
				}
			} else {
				MenuSkill.OpenMiniMenu(_miniMenu, true);
			}
		}
	}

	private static void ConfirmTutorial() {
		TutorialStep tutLevel = (TutorialStep)UserData.Instance.GetPlayerOption(UserData.Instance.PlayerSelected, DataOptions.Tutorial);
		Levels level;
		// A player who stopped at any of these three steps resumes in the second tutorial level;
		// every other step starts the first.
		switch (tutLevel) {
			case TutorialStep.Tut_Spell_5:
			case TutorialStep.Tut_Pause_3:
			case TutorialStep.Tut_Shoot_4:
			level = Levels.Tutorial_2;
			break;

			default:
			level = Levels.Tutorial_1;
			break;
		}
		Messenger<Levels>.Broadcast(Messages.LOAD_LEVEL, level);
	}

	private void CancelTutorial() {
		UserData.Instance.OptionSet(DataOptions.Tutorial, (int)TutorialStep.Complete, false);
		MenuSkill.OpenMiniMenu(_miniMenu, true);
	}
}
