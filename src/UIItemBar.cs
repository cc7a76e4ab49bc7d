using System;
using UnityEngine;

/// <summary>
/// One tile of the item bar shown while paused and after death, for a spell the player has
/// picked up. UIItemBarManager creates, places and selects the tiles; a selected tile sends its
/// spell to the description panel.
/// </summary>
public class UIItemBar : MonoBehaviour {
	public event Action<UIItemBar> OnItemPressed;
	public event Action<UIItemBar> OnItemDisabled;

	[SerializeField]
	private Button _btn;
	[SerializeField]
	private UISpellDisplay _display;
	//Spell colour, white while selected
	[SerializeField]
	private UISprite _bkg;

	public Spell spell;

	private int _uiID;
	private string _extraInfo = string.Empty;
	private bool _selected;

	#region Monobehavior Callbacks
	private void Awake() {
		_btn.OnButtonPress += OnBtnPressed;
		Messenger<StatType>.AddListener(Messages.UPDATE_ITEMBARS, OnUpdateItemBars);
	}

	private void OnDestroy() {
		_btn.OnButtonPress -= OnBtnPressed;
		Messenger<StatType>.RemoveListener(Messages.UPDATE_ITEMBARS, OnUpdateItemBars);
		if(spell != null) {
			spell.OnSpellComplete -= OnSpellComplete;
		}
	}
	#endregion

	/// <summary>
	/// A tile is reused for every spell with the same display, so the previous spell is let go.
	/// </summary>
	public void Init(Spell s, int uiID, string extraInfo) {
		if(spell != null) {
			spell.OnSpellComplete -= OnSpellComplete;
		}

		spell = s;
		_uiID = uiID;
		_extraInfo = extraInfo;
		spell.OnSpellComplete += OnSpellComplete;

		_bkg.color = _selected ? Color.white : spell.UIDisplay.Col;
		if(gameObject.activeInHierarchy) {
			_display.UpdateSpell(spell.UIDisplay, gameObject.layer);
		}
	}

	/// <summary>
	/// The display hides itself when the tile is switched off, so it is fetched again here.
	/// </summary>
	public void Show() {
		NGUITools.SetActive(gameObject, true);
		_display.UpdateSpell(spell.UIDisplay, gameObject.layer);
	}

	public void Hide() {
		NGUITools.SetActive(gameObject, false);
	}

	public void Select(bool select) {
		_selected = select;
		_bkg.color = select ? Color.white : spell.UIDisplay.Col;

		if(select) {
			Messenger<Spell, string>.Broadcast(Messages.SPELL_DESCRIPTION_PANEL, spell, _extraInfo);
		}
	}

	public void Reposition(Vector3 localPos) {
		transform.localPosition = localPos;
	}

	/// <summary>
	/// Only the press is passed on; the manager then selects this tile.
	/// </summary>
	public void OnBtnPressed(bool press) {
		if(press && OnItemPressed != null) {
			OnItemPressed(this);
		}
	}

	private void OnSpellComplete() {
		Hide();
		if(OnItemDisabled != null) {
			OnItemDisabled(this);
		}
	}

	/// <summary>
	/// A spell that changes a stat asks for the stat totals on the tiles to be written again. The
	/// stat added does not say which tiles it touches, so every tile that shows stats refreshes.
	/// </summary>
	private void OnUpdateItemBars(StatType stat) {
		if(spell != null) {
			AttachableStatAdd addStat = spell.GetComponent<AttachableStatAdd>();
			if(addStat != null && addStat.ShowStats) {
				_extraInfo = addStat.GetExtraInfoStats(UserData.Instance.TotalAttributes);
				if(_selected) {
					Messenger<Spell, string>.Broadcast(Messages.SPELL_DESCRIPTION_PANEL, spell, _extraInfo);
				}
			}
		}
	}

	public int UIID {
		get { return _uiID; }
	}

	public string ExtraInfo {
		get { return _extraInfo; }
	}
}
