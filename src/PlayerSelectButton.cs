/*
 * One save-slot button for the player index in _player. It shows the slot's name, level and best
 * wave count, tinted by the best dragon's colour. A private static event links all slot buttons:
 * pressing one broadcasts its index, and each button highlights only if that index is its own.
 * Start broadcasts the currently selected player in the same way. Pressing also sets that player
 * as selected in UserData and opens the name menu when the slot has no name.
 */
using UnityEngine;
using System;

public class PlayerSelectButton : MonoBehaviour {
	/// <summary>
	/// Static, so every button subscribes to the same event; each Start re-broadcasts the selection
	/// to the buttons already subscribed.
	/// </summary>
	private static event Action<int> OnPlayerSelected;

	[SerializeField]
	private UISprite[] _selectSprites;
	[SerializeField]
	private UILabel _lbl;
	[SerializeField]
	private UILabel _level;
	[SerializeField]
	private UILabel _best;
	[SerializeField]
	private UISprite _spriteCol;
	[SerializeField]
	private Button _btn;
	[SerializeField]
	private int _player;

	[SerializeField]
	private UISprite[] _allSprites;
	
	private Color _initColor;
	private bool _selected;
	/// <summary>
	/// A value of -1 means no best dragon is known, as for an unnamed slot, and makes a deselected
	/// slot fall back to its initial colour.
	/// </summary>
	private int _bestDragon = -1;

	private void Awake() {
		_btn.OnButtonPress += OnBtnPress;
		UserData.AddOptionStringListener(DataString.PlayerName, OnNameUpdate);
		_initColor = _spriteCol.color;
		Selected(false);

		OnPlayerSelected += PlayerSelected;
	}

	private void OnDestroy() {
		OnPlayerSelected -= PlayerSelected;
		_btn.OnButtonPress -= OnBtnPress;
		UserData.RemoveOptionStringListener(DataString.PlayerName, OnNameUpdate);
	}

	private void Start() {
		OnDataUpdate();

		if (OnPlayerSelected != null) {
			OnPlayerSelected(UserData.Instance.PlayerSelected);
		}
	}

	private void PlayerSelected(int player) {
		if (player != _player) {
			Selected(false);
		} else {
			Selected(true);
		}
	}

	private void OnNameUpdate() {
		if (UserData.Instance.PlayerSelected == _player) {
			OnDataUpdate();
		}
	}

	private void OnDataUpdate() {
		UpdateName(UserData.Instance.GetPlayerOptionString(_player, DataString.PlayerName), UserData.Instance.GetPlayerOption(_player, DataOptions.Level), UserData.Instance.GetPlayerOption(_player, DataOptions.BestDragon));
	}

	private void OnBtnPress(bool press) {
		if (press) {
			if (OnPlayerSelected != null) {
				OnPlayerSelected(_player);
			}

			UserData.Instance.PlayerSelected = _player;

			if (string.IsNullOrEmpty(UserData.Instance.GetPlayerOptionString(_player, DataString.PlayerName))) {
				MenuSkill.OpenMiniMenu(MiniMenu.PlayerNameMenu, true);
			}
		}
	}

	private void UpdateName(string name, int level, int bestDragon) {
		Color useCol = _initColor;
		if (string.IsNullOrEmpty(name)) {
			name = "New Game";
			_bestDragon = -1;
			_best.text = "0";
		} else {
			_bestDragon = bestDragon;
			_best.text = UserData.Instance.LoadDragonStat(GameStatType.Waves, _bestDragon, _player).ToString();
			// Uses the dragon's UI colour moved 15% toward black; deselected slots use 60% in
			// Selected, so they appear darker.
			useCol = Color.Lerp(UserData.Instance.FamiliarHolder.Familiars[_bestDragon].Spell.Spell.UIDisplay.Col, Color.black, .15f);
		}
		MidevikValues.ApplyTextColor(_lbl, useCol);
		MidevikValues.ApplyTextColor(_best, useCol);
		for (int i = 0; i < _allSprites.Length; i++) {
			_allSprites[i].color = useCol;
		}
		_level.text = level.ToString();

		_lbl.text = name;
	}

	private void Selected(bool sel) {
		for (int i = 0; i < _selectSprites.Length; i++) {
			_selectSprites[i].enabled = sel;
		}
		// Selecting only turns on the highlight sprites and keeps the current colours; deselecting
		// recolours the slot to the darker shade.
		if (!sel) {
			Color useCol = _initColor;
			if (_bestDragon > -1) {
				useCol = Color.Lerp(UserData.Instance.FamiliarHolder.Familiars[_bestDragon].Spell.Spell.UIDisplay.Col, Color.black, .6f);
			}
			MidevikValues.ApplyTextColor(_lbl, useCol);
			MidevikValues.ApplyTextColor(_best, useCol);
			for (int i = 0; i < _allSprites.Length; i++) {
				_allSprites[i].color = useCol;
			}
		}
	}
}
