/*
 * Dragon picker that collects the child MenuDragonsBtn components and tracks one selected index. A
 * press clears the old highlight and calls SelectDragon. SelectDragon switches the buttons, name
 * and colours, and saves only unlocked choices to StartingDragon. OnEnable restores the saved
 * choice.
 */
using UnityEngine;

public class MenuDragons : MonoBehaviour
{
	[SerializeField]
	Button _btnDisable;
	[SerializeField]
	UIWidget _btnNotAvailable;
	[SerializeField]
	UILabel _name;
	[SerializeField]
	UISprite _bkgSprite;

	MenuDragonsBtn[] _dragonBtns;
	/// <summary>
	/// Index into _dragonBtns and into FamiliarHolder.Familiars, which are assumed to line up.
	/// </summary>
	int _selection = 0;

	void Awake()
	{
		_dragonBtns = gameObject.GetComponentsInChildren<MenuDragonsBtn>();
		for (int i = 0; i < _dragonBtns.Length; i++)
		{
			_dragonBtns[i].BtnPress += OnBtnPress;
			_dragonBtns[i].Select(false);
		}
	}
	void OnDestroy()
	{
		for (int i = 0; i < _dragonBtns.Length; i++)
		{
			_dragonBtns[i].BtnPress -= OnBtnPress;
		}
	}
	void OnEnable()
	{
		// Clears the old highlight before reading the saved choice; an out-of-range saved index
		// leaves nothing selected, and nothing to clear later.
		if (_selection < _dragonBtns.Length)
		{
			_dragonBtns[_selection].Select(false);
		}
		_selection = UserData.Instance.StartingDragon;
		if (_selection < _dragonBtns.Length)
		{
			_dragonBtns[_selection].Select(true);
			SelectDragon();
		}
	}
	void OnBtnPress(int dragonNum)
	{
		// Pressing the current dragon does nothing here; the button has already turned on its own
		// select sprite.
		if (dragonNum != _selection)
		{
			if (_selection < _dragonBtns.Length)
			{
				_dragonBtns[_selection].Select(false);
			}
			_selection = dragonNum;
			SelectDragon();
		}
	}
	void SelectDragon()
	{
		// A locked choice is shown but not saved, so reopening the menu returns to the last
		// unlocked dragon.
		if (UserData.Instance.CheckDragonUnlocked(_selection))
		{
			NGUITools.SetActive(_btnDisable.gameObject, true);
			NGUITools.SetActive(_btnNotAvailable.gameObject, false);
			_name.text = UserData.Instance.FamiliarHolder.Familiars[_selection].Display.Name;
			UserData.Instance.StartingDragon = _selection;
		}
		else
		{
			NGUITools.SetActive(_btnDisable.gameObject, false);
			NGUITools.SetActive(_btnNotAvailable.gameObject, true);
			_name.text = "Locked";
		}
		// Both branches take the colour from the locked display entry, and _selection must be a
		// valid index into Familiars.
		Color col = UserData.Instance.FamiliarHolder.Familiars[_selection].DisplayLocked.Col;
		MidevikValues.ApplyTextColor(_name, col);
		MidevikValues.ApplyBkgColor(_bkgSprite, col, _bkgSprite.alpha);
	}
}
