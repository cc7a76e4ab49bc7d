/*
 * Takes a player name from a text input, submitted either by the input's own submit or by the
 * button. A trimmed, non-blank name closes the name menu and asks for confirmation if no name is
 * stored yet. Confirming stores the name and raises OnPlayerCreated; cancelling reopens the name
 * menu.
 */
using System;
using UnityEngine;

public class PlayerNameMenu : MonoBehaviour {
	public static event Action OnPlayerCreated;

	public UIInput _input;
	public Button _submitBtn;

	private EventDelegate _delegate;

	private void Awake() {
		// NGUI's EventDelegate finds the method by its name string, so renaming OnSubmit would
		// break this hookup.
		_delegate = new EventDelegate(this, "OnSubmit");
		_input.onSubmit.Add(_delegate);
		_submitBtn.OnButtonPress += OnBtnPress;
	}

	private void OnDestroy() {
		_input.onSubmit.Remove(_delegate);
		_submitBtn.OnButtonPress -= OnBtnPress;
	}

	private void OnBtnPress(bool press) {
		if (press) {
			OnSubmit();
		}
	}

	private void OnSubmit() {
		_input.value = _input.value.Trim();
		if (!string.IsNullOrEmpty(_input.value)) {
			MenuSkill.OpenMiniMenu(MiniMenu.PlayerNameMenu, false);
			if (string.IsNullOrEmpty(UserData.Instance.GetOptionStringValue(DataString.PlayerName))) {
				ConfirmBox.Open(SubmitConfirm, string.Format("\"{0}\" ok?", _input.value), (Action)(() => { MenuSkill.OpenMiniMenu(MiniMenu.PlayerNameMenu, true); }));
			}
		}
	}

	private void SubmitConfirm() {
		if (string.IsNullOrEmpty(UserData.Instance.GetOptionStringValue(DataString.PlayerName))) {
			UserData.Instance.OptionStringSet(DataString.PlayerName, _input.value);
			if (OnPlayerCreated != null) {
				OnPlayerCreated();
			}
		}
	}
}
