/*
 * Pause menu that is active exactly while the game is paused, until the player dies. Buttons are
 * wired only if assigned, and each plays the sound first. Continue unpauses. Restart and settings
 * open the dragon and options mini menus. Quit asks for confirmation through ConfirmBox.
 */
using UnityEngine;

public class MenuPause : MonoBehaviour
{
	public Button _continue;
	public Button _quit;
	public Button _restart;
	public Button _settings;

	public SoundCommon _sound;
	bool _playerDead = false;

	void Awake()
	{
		if (_continue != null)
			_continue.OnButtonPress = delegate(bool press) { if (press) { SoundFactory.Instance.PlayCommonSound(_sound); GameDelta.Pause(false); } };
		if (_quit != null)
			_quit.OnButtonPress = delegate(bool press) { if (press) { SoundFactory.Instance.PlayCommonSound(_sound); NGUITools.SetActive(gameObject, false); ConfirmBox.Open(delegate { Messenger<Levels>.Broadcast(Messages.LOAD_LEVEL, Levels.Menu); }, "Quit?", transform.localPosition + Vector3.up * 355, delegate { NGUITools.SetActive(gameObject, true); }); } };
		if (_restart != null)
			_restart.OnButtonPress = delegate(bool press) { if (press) { SoundFactory.Instance.PlayCommonSound(_sound); MenuSkill.OpenMiniMenu(MiniMenu.DragonMenu, true); } };
		if (_settings != null)
			_settings.OnButtonPress = delegate(bool press) { if (press) { SoundFactory.Instance.PlayCommonSound(_sound); MenuSkill.OpenMiniMenu(MiniMenu.OptionsMenu, true); } };
		// Applies the current pause state before subscribing, so a menu created mid-pause starts
		// visible.
		OnGamePaused(GameDelta.g_isPaused);
		Messenger.AddListener(Messages.PLAYER_DEATH, OnPlayerDeath);
		GameDelta.OnPaused += OnGamePaused;
	}
	void OnDestroy()
	{
		Messenger.RemoveListener(Messages.PLAYER_DEATH, OnPlayerDeath);
		GameDelta.OnPaused -= OnGamePaused;
	}
	void OnPlayerDeath()
	{
		// Unpausing on death lets the game and death menu proceed with the pause menu hidden; the
		// flag is set after, so that unpause still hides it.
		if (GameDelta.g_isPaused)
			GameDelta.Pause(false);
		_playerDead = true;
	}
	/// <summary>
	/// After death, pause changes no longer toggle this menu.
	/// </summary>
	void OnGamePaused(bool pause)
	{
		if (!_playerDead)
			NGUITools.SetActive(gameObject, pause);
	}
}
