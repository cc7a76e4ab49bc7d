/*
 * When the Discount stat is positive, hooks a Drop_Chest's release and button events. On each
 * release it rolls a discount in steps of 5 up to about the stat and passes it to the chest as a
 * fraction. While the chest button is shown, a "-N%" label is placed through UIChestButtonManager
 * and moved each LateUpdate. Level load unhooks everything and sets the chest discount back to 0.
 */
using UnityEngine;

[RequireComponent(typeof(Drop_Chest))]
public class DropChest_Discount : MonoBehaviour
{

    [SerializeField]
    private UILabel _discountTag;
    private bool _discountSet;

	private Drop_Chest _drop;
	private int _discount;
	private int _rolledDiscount;
	private bool _hasTag;
    private UILabel _tag;

	private float DISCOUNT_INCREMENT = 5;
	private static Vector3 OFFSET = new Vector3(0,-2.35f,0);

	private void Awake()
	{
		_drop = GetComponent<Drop_Chest>();
		_discountSet = false;
		StatBonus.AddStatChangeListener(StatType.Discount, OnDiscount);
		Messenger<Levels>.AddListener(Messages.LEVEL_LOAD_START,OnLoadLvl);

		// A discount already held when this wakes is applied here rather than waiting for the
		// listener.
		if (UserData.Instance.TotalAttributes.GetStat(StatType.Discount).Value > 0)
		{
			OnDiscount(UserData.Instance.TotalAttributes.GetStat(StatType.Discount).Value, 0);
		}
		enabled = false;
	}

	private void OnDestroy()
	{
		Messenger<Levels>.RemoveListener(Messages.LEVEL_LOAD_START,OnLoadLvl);
		StatBonus.RemoveStatChangeListener(StatType.Discount, OnDiscount);
		if (_discountSet)
		{
			_drop.OnChestReleased -= RefreshDiscount;
			_drop.OnButtonAppear -= OnButtonAppear;
			_discountSet = false;
		}
	}

	private void OnLoadLvl(Levels level)
	{
		if (_discountSet)
		{
			_drop.OnChestReleased -= RefreshDiscount;
			_drop.OnButtonAppear -= OnButtonAppear;
			_discountSet = false;
			enabled = false;
			_drop.SetDiscount(0);
		}
	}

	private void LateUpdate()
	{
		// Runs only while enabled, which OnButtonAppear(true) sets, keeping the tag 2.35 below the
		// button.
		UIChestButtonManager.Instance.PositionButton(_tag.transform,_drop.ButtonPosition+OFFSET);
	}

	private void OnDisable()
	{
		// Hides the tag whenever the component is disabled, for example on level load.
		OnButtonAppear(false);
	}
	
	private void OnDiscount(int val, int id)
	{
		if(val>0)
		{
			// The flag keeps the chest events from being subscribed twice.
			if (!_discountSet)
			{
				_drop.OnChestReleased += RefreshDiscount;
				_drop.OnButtonAppear += OnButtonAppear;
				_discountSet = true;
			}

			_discount = val;
			RefreshDiscount();
			// If the button is already up when the stat arrives, the tag is shown right away.
			if (_drop.ButtonAppeared && !_hasTag)
			{
				OnButtonAppear(true);
			}
		}
	}
	
	private void RefreshDiscount()
	{
		if (_discount >= 0)
		{
			// A uniform roll up to _discount is rounded up to a multiple of 5. With a stat of 23,
			// a roll of 12.3 gives 15 and a roll of 23 gives 25.
			_rolledDiscount = (int)(DISCOUNT_INCREMENT * Mathf.Ceil(Random.Range(0f, (float)_discount) / DISCOUNT_INCREMENT));
			_drop.SetDiscount(_rolledDiscount/100f);
		}
	}

	private void OnButtonAppear(bool appear)
	{
		if (!appear)
		{
			if (_hasTag && _tag!=null)
			{
				_hasTag=false;
				_tag.gameObject.SetActive(false);
			}
		}
		else
		{
			// Any earlier tag is hidden first so a repeat appearance leaves no stale label active.
			OnButtonAppear(false);
			enabled = true;
			_tag = UIChestButtonManager.Instance.PlaceButton(_discountTag.gameObject, _drop.ButtonPosition+OFFSET).GetComponent<UILabel>();
			_tag.text = string.Format("-{0}%",_rolledDiscount.ToString());
			_hasTag = true;
		}
	}
}
