/*
 * Toggles the game's pause state on press. It stops responding once a PLAYER_DEATH message
 * arrives, because nothing sets _playerAlive back to true.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

	private bool _playerAlive = true;

	// Initialization
	private void Awake () {
		GetComponent<Button>().OnButtonPress += OnBtnClick;
		Messenger.AddListener(Messages.PLAYER_DEATH, OnPlayerDeath);
	}

	// Dispose
	private void OnDestroy() {
		GetComponent<Button>().OnButtonPress -= OnBtnClick;
		Messenger.RemoveListener(Messages.PLAYER_DEATH, OnPlayerDeath);
	}

	private void OnPlayerDeath() {
		_playerAlive = false;
	}

	private void OnBtnClick(bool press) {
		if (press && _playerAlive) {
			GameDelta.TogglePause();
		}
	}
}
