/*
 * Keeps a grid of item bars for spells announced through the SPELL_DESCRIPTION message, making one
 * bar per spell display object and reusing that bar when the same display comes back. Bars of
 * spells with MaxStacks above zero are also kept in one list per UIItemSort value. Only those
 * lists are shown, hidden and laid out. Pausing shows and lays them out, unpausing hides them, and
 * player death shows them for good because later pause events are ignored. Selection is exclusive:
 * the previous bar is deselected before the new one is selected.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(UISpellBar))]
public class UIItemBarManager : MonoBehaviour {
	public UIItemBar _itemPrefab;
	[SerializeField]
	float _seperation;
	[SerializeField]
	float _verticalSeperation;
	[SerializeField]
	Transform _itemHolder;
	[SerializeField]
	int _maxRows = 5;
	[SerializeField]
	int _maxColumns = 5;

	[SerializeField]
	SelectedItemDisplay _itemDisplay;

	/// <summary>
	/// Every bar ever created, whether stackable or not, is kept here for reuse by display ID and
	/// for unsubscribing on destroy.
	/// </summary>
	BetterList<UIItemBar> _items = new BetterList<UIItemBar>();
	/// <summary>
	/// Bars currently laid out, one list per sort layer. Reposition visits the layers in index
	/// order, so lower sort values come first in the grid.
	/// </summary>
	BetterList<UIItemBar>[] _activeItems;
	UIItemBar _lastSelect;
	PlayerSpell _playerItem;

	bool _playerDead;

	void Awake() {
		// The array is sized by the number of UIItemSort names and indexed by the cast enum value,
		// so the enum values must run from zero without gaps.
		_activeItems = new BetterList<UIItemBar>[Enum.GetNames(typeof(UIItemSort)).Length];
		for(int i = 0; i < _activeItems.Length; i++) {
			_activeItems[i] = new BetterList<UIItemBar>();
		}

		GameDelta.OnPaused += OnGamePaused;
		Messenger<Spell, string>.AddListener(Messages.SPELL_DESCRIPTION, OnItemActivated);
		Messenger.AddListener(Messages.PLAYER_DEATH, OnPlayerDeath);
	}

	void Start() {
		NGUITools.SetActive(_itemDisplay.gameObject, false);
	}

	void OnDestroy() {
		GameDelta.OnPaused -= OnGamePaused;
		Messenger<Spell, string>.RemoveListener(Messages.SPELL_DESCRIPTION, OnItemActivated);
		Messenger.RemoveListener(Messages.PLAYER_DEATH, OnPlayerDeath);

		// Handlers are removed from all bars in _items, not only the active ones, because every
		// created bar was subscribed when it was made.
		for(int i = 0; i < _items.size; i++) {
			_items[i].OnItemPressed -= SelectItem;
			_items[i].OnItemDisabled -= OnItemDisabled;
		}
	}

	void OnPlayerDeath() {
		_playerDead = true;

		NGUITools.SetActive(_itemDisplay.gameObject, true);
		for(int i= 0; i < _activeItems.Length; i++) {
			for(int j = 0; j < _activeItems[i].size; j++) {
				_activeItems[i][j].Show();
			}
		}

		Reposition();
	}

	void OnGamePaused(bool pause) {
		if(!_playerDead) {
			if(!pause) {
				NGUITools.SetActive(_itemDisplay.gameObject, false);
				for(int i = 0; i < _activeItems.Length; i++) {
					for(int j = 0; j < _activeItems[i].size; j++) {
						_activeItems[i][j].Hide();
					}
				}
			}
			else {
				NGUITools.SetActive(_itemDisplay.gameObject, true);
				for(int i = 0; i < _activeItems.Length; i++) {
					for(int j = 0; j < _activeItems[i].size; j++) {
						_activeItems[i][j].Show();
					}
				}

				Reposition();
			}
		}
	}

	/// <summary>
	/// A new or reused bar is selected at once and, outside pause, hidden straight away, so it only
	/// becomes visible when the game pauses or the player dies. A Life above zero also announces
	/// the bar as timed.
	/// </summary>
	void OnItemActivated(Spell spell, string extraInfo) {
		int id = spell.UIDisplay.GetInstanceID();
		UIItemBar uiItem = GetItemBar(spell, id);
		uiItem.Init(spell, spell.UIDisplay.GetInstanceID(), extraInfo);
		Messenger<UIItemBar>.Broadcast(Messages.ITEMBAR_CREATED, uiItem);

		if(spell.Life > 0f)
			Messenger<UIItemBar>.Broadcast(Messages.ITEMBAR_TIMED, uiItem);

		ForceSelect(uiItem);

		if(!GameDelta.g_isPaused)
			uiItem.Hide();
	}

	void SelectItem(UIItemBar bar) {
		if(bar != _lastSelect)
			ForceSelect(bar);
	}

	void ForceSelect(UIItemBar bar) {
		if(_lastSelect != null)
			_lastSelect.Select(false);

		_lastSelect = bar;
		_lastSelect.Select(true);
	}

	/// <summary>
	/// Finds the bar by the display's instance ID. A known stackable bar that was dropped from its
	/// layer is added back. With no match, a bar is created under _itemHolder and wired up, and it
	/// joins its layer only if stackable.
	/// </summary>
	UIItemBar GetItemBar(Spell spell, int spellID) {
		UIItemBar item = null;

		for(int i = 0; i < _items.size; i++) {
			if(_items[i].UIID == spellID) {
				item = _items[i];

				int sortLayer = (int)spell._uiItemSort;
				if(spell.MaxStacks > 0 && !_activeItems[sortLayer].Contains(_items[i])) {
					_activeItems[sortLayer].Add(item);
					break;
				}
			}
		}

		if(item == null) {
			item = (Instantiate(_itemPrefab.gameObject) as GameObject).GetComponent<UIItemBar>();
			item.transform.parent = _itemHolder;
			item.transform.localScale = Vector3.one;
			item.OnItemPressed += SelectItem;
			item.OnItemDisabled += OnItemDisabled;
			_items.Add(item);

			//stackable means the item lasts multiple times and should always be visible on the item bar
			if(spell.MaxStacks > 0) {
				_activeItems[(int)spell._uiItemSort].Add(item);
			}
		}

		return item;
	}

	/// <summary>
	/// The bar leaves only its layer list and stays in _items, so the same display reuses it later.
	/// </summary>
	void OnItemDisabled(UIItemBar uiItem) {
		_activeItems[(int)uiItem.spell._uiItemSort].Remove(uiItem);
	}

	/// <summary>
	/// Lays out bars right to left and then upward, with the grid centred on the holder. Example
	/// with 7 bars and _maxColumns 5: rows 2, columns 5, startPos (2s, -v/2). Bars go to x = 2s, s,
	/// 0, -s, -2s, then the second row sits at y = +v/2. The loop ends at column 2, row 1, so
	/// UpdatePos receives 2.
	/// </summary>
	void Reposition() {
		int itemCount = 0;
		for(int i = 0; i < _activeItems.Length; i++)
			itemCount += _activeItems[i].size;
		
		int columns = itemCount;
		int rows = Mathf.CeilToInt(((float)itemCount) / ((float)_maxColumns));

		if(columns > _maxColumns)
			columns = _maxColumns;

		Vector3 startPos = (Vector3.right * (((float)columns * _seperation) - _seperation) + Vector3.down * (((float)rows * _verticalSeperation) - _verticalSeperation)) * 0.5f;

		int currentColumn = 0;
		int currentRow = 0;

		for(int i = 0; i < _activeItems.Length; i++) {
			for(int j = 0; j < _activeItems[i].size; j++) {
				Vector3 newPos = startPos + (Vector3.left * _seperation * (float)currentColumn) + (Vector3.up * _verticalSeperation * (float)currentRow);
				currentColumn++;
				if(currentColumn >= _maxColumns) {
					currentColumn = 0;
					currentRow++;
				}

				_activeItems[i][j].Reposition(newPos);
			}
		}

		// A partly filled last row counts as a row. Zero bars still report one row. Exactly 5 bars
		// end at column 0, row 1 and report 1.
		_itemDisplay.UpdatePos(currentRow + ((currentColumn != 0 || itemCount == 0) ? 1 : 0), _maxRows);
	}
}
