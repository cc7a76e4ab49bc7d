using System;
using UnityEngine;

/// <summary>
/// One skill in the store: a stat raised by _statAmount per level, with a cost for each level.
/// The Store spends and refunds the skill points; this button keeps its level, saves it under its
/// stat's name and adds its stat to UserData.SkillAttributes, from which the player's totals are
/// built.
/// </summary>
[RequireComponent(typeof(Button))]
public class PurchaseButton : MonoBehaviour {
	public enum ButtonStatus {
		Unlocked,
		Unaffordable,
		NotAvailable,
		Max
	}

	public event Action<PurchaseButton> OnPurchaseClicked;
	public event Action OnUpdateDisplay;

	//Info window text
	[SerializeField]
	private string _title;
	[SerializeField]
	private string _description;
	[SerializeField]
	private Color _btnColor = Color.white;

	//Stat added per level, on top of _baseAmount held from level 0 (the gold cap's starting purse);
	//the window shows values divided by _divisor (if above 0) with _unit
	[SerializeField]
	private StatType _stat;
	[SerializeField]
	private int _statAmount = 1;
	[SerializeField]
	private int _baseAmount;
	[SerializeField]
	private float _divisor;
	[SerializeField]
	private string _unit = string.Empty;

	//Cost of buying each level: _costs[0] buys level 1. Its length is the max level
	[SerializeField]
	private int[] _costs = new int[] { 1 };

	//Another skill that must be bought first, and the line that shows it
	[SerializeField]
	private PurchaseButton _requiredPurchase;
	[SerializeField]
	private RequiredPurchaseConnector _connector;

	private string _attributeName;
	private int _level;
	private int _requiredLevel;

	#region Monobehavior Callbacks
	private void Awake() {
		GetComponent<Button>().OnButtonPress += Select;
		if(_requiredPurchase != null) {
			_requiredPurchase.OnUpdateDisplay += Refresh;
		}
	}

	private void OnDestroy() {
		GetComponent<Button>().OnButtonPress -= Select;
		if(_requiredPurchase != null) {
			_requiredPurchase.OnUpdateDisplay -= Refresh;
		}
	}
	#endregion

	/// <summary>
	/// A press (or the Store's reselection) hands this button to the Store's info window.
	/// </summary>
	public void Select(bool select) {
		if(select && OnPurchaseClicked != null) {
			OnPurchaseClicked(this);
		}
	}

	/// <summary>
	/// The level is saved under the stat's name, so each stat has one button.
	/// </summary>
	public void SetName() {
		_attributeName = _stat.ToString();
	}

	/// <summary>
	/// Back to level 0 after the skill points were reset; UserData has already cleared the skill
	/// attributes.
	/// </summary>
	public void InitAttribute() {
		_level = 0;
		UserData.Instance.SaveAttributeLevel(_attributeName, _level);
	}

	/// <summary>
	/// Reads the saved level and sets its stat in the skill attributes to what that level grants,
	/// so a skill menu made again in a later scene doesn't add it twice.
	/// </summary>
	public void LoadAttribute() {
		_level = UserData.Instance.LoadAttributeLevel(_attributeName);
		StatBonus skills = UserData.Instance.SkillAttributes;
		skills.AddItemAttribute(_stat, _baseAmount + _statAmount * _level - skills.GetStat(_stat).Value);
	}

	public void Refresh() {
		if(_connector != null) {
			_connector.Unlock(_requiredPurchase == null || _requiredPurchase.Level > 0);
		}

		if(OnUpdateDisplay != null) {
			OnUpdateDisplay();
		}
	}

	/// <summary>
	/// The Store has already taken GetCost(Level) skill points.
	/// </summary>
	public void Purchase() {
		_level++;
		UserData.Instance.SaveAttributeLevel(_attributeName, _level);
		UserData.Instance.SkillAttributes.AddItemAttribute(_stat, _statAmount);
		Refresh();
	}

	/// <summary>
	/// The Store has already refunded GetCost(Level - 1), which is 0 at level 0, where nothing is
	/// sold.
	/// </summary>
	public void Sell() {
		if(_level > 0) {
			_level--;
			UserData.Instance.SaveAttributeLevel(_attributeName, _level);
			UserData.Instance.SkillAttributes.AddItemAttribute(_stat, -_statAmount);
			Refresh();
		}
	}

	/// <summary>
	/// Cost of buying the level after `level`. Levels below 0 or at the max cost 0, since the
	/// window labels both the sell refund at level 0 and the price at max.
	/// </summary>
	public int GetCost(int level) {
		if(level < 0 || level >= _costs.Length) {
			return 0;
		}
		return _costs[level];
	}

	/// <summary>
	/// Worked out on each read, so it follows skill points and player level as they change.
	/// </summary>
	public ButtonStatus Status {
		get {
			if(_level >= MaxLevel) {
				return ButtonStatus.Max;
			}
			if(UserData.Instance.GetOptionValue(DataOptions.Level) < _requiredLevel
				|| (_requiredPurchase != null && _requiredPurchase.Level == 0)) {
				return ButtonStatus.NotAvailable;
			}
			if(UserData.Instance.GetOptionValue(DataOptions.SkillPoints) < GetCost(_level)) {
				return ButtonStatus.Unaffordable;
			}
			return ButtonStatus.Unlocked;
		}
	}

	public int Level { get { return _level; } }
	public int MaxLevel { get { return _costs.Length; } }
	//Player level needed, set for its group by PurchaseMinLevelSetter
	public int RequiredLevel { get { return _requiredLevel; } set { _requiredLevel = value; } }
	public StatType Stat { get { return _stat; } }
	public int StatAmount { get { return _statAmount; } }
	public float Divisor { get { return _divisor; } }
	public string Unit { get { return _unit; } }
	public string Title { get { return _title; } }
	public string Description { get { return _description; } }
	public Color BtnColor { get { return _btnColor; } }
}
