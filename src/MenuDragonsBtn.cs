/*
 * One dragon button, tied to a familiar entry by _dragonNumber. Awake takes its unlocked and
 * locked displays, pools one copy of the display, and tints the high-score label and gradient.
 * OnEnable shows the matching display and the dragon's wave record. A press lights the select
 * sprite and raises BtnPress with the dragon number.
 */
using System;
using UnityEngine;

public class MenuDragonsBtn : MonoBehaviour
{
	[SerializeField]
	Button _btn;
	[SerializeField]
	int _dragonNumber;
	[SerializeField]
	UISprite _selectSprite;
	[SerializeField]
	UILabel _highscoreDragon;
	[SerializeField]
	UISprite _gradient;

	UISpell _uiObj;
	UISpell _uiObjLocked;

	void Awake()
	{
		var data = UserData.Instance.FamiliarHolder.Familiars[_dragonNumber];
		_uiObj = data.Display;
		_uiObjLocked = data.DisplayLocked;
		GameObjectFactory.InitPooledObjects(_uiObj.gameObject, 1, true);
		_btn.OnButtonPress += OnBtnPress;

		MidevikValues.ApplyTextColor(_highscoreDragon, _uiObj.Col);
		// Takes the dragon colour's RGB and keeps the gradient's existing alpha.
		_gradient.color = new Color(_uiObj.Col.r, _uiObj.Col.g, _uiObj.Col.b, _gradient.color.a);
	}

	void OnDestroy()
	{
		_btn.OnButtonPress -= OnBtnPress;
	}

	void OnEnable()
	{
		UISpell spellIn;
		if (UserData.Instance.CheckDragonUnlocked(_dragonNumber))
			spellIn = _uiObj;
		else
			spellIn = _uiObjLocked;

		_display.UpdateSpell(spellIn, gameObject.layer);
		if (_sprite != null)
		{
            _sprite.color = _uiObjLocked.Col;
		}

		_highscoreDragon.text = UserData.Instance.GetDragonStat(GameStatType.Waves, _dragonNumber).ToString();
	}
	void OnDisable()
	{
		// Skipped while the application quits.
		if (!UserData.IsQuitting)
			_display.HideSpell();
	}

	public event Action<int> BtnPress;

	/// <summary>
	/// Select(true) acts like a press and raises BtnPress. MenuDragons.OnEnable sets _selection
	/// first, so that handler sees the same index and ignores it.
	/// </summary>
	public void Select(bool select)
	{
		if (select)
			OnBtnPress(true);
		else
			_selectSprite.enabled = false;
	}

	void OnBtnPress(bool press)
	{
		if (press)
		{
			_selectSprite.enabled = true;
			if (BtnPress != null)
				BtnPress(_dragonNumber);
		}
	}

	public UISpellDisplay _display;
	public UISprite _sprite;
}
