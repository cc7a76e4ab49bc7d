/*
 * Makes a Drop carry a spell. On release it shows a scaled UISpell icon following the drop and
 * hides it on removal. On pickup it casts the spell on the player at the drop's position. It also
 * tracks the spell's unlock status, so picking up a locked spell saves it as New.
 */
using UnityEngine;

[RequireComponent(typeof(Drop))]
public class Drop_Spell : MonoBehaviour
{
	public const float UISPELL_SIZE = .66f;
	
	[SerializeField]
	private Spell _spell;
	
	private UISpell _lastItem;
	private Drop _drop;
	/// <summary>
	/// This field hides Component.transform and caches it in Awake.
	/// </summary>
	private Transform transform;
	private ItemUnlockedStatus _unlocked;

	private void Awake()
	{
		_drop = GetComponent<Drop>();
		_drop.OnItemPickedUp += OnItemPickedUp;
		_drop.OnDropReleased += OnReleased;
		_drop.OnDropRemoved += OnRemoved;
			
		transform = base.transform;
		
		// The spell object is pooled ahead of time so pickups can use it without creating it
		// first.
		GameObjectFactory.InitPooledObjects(_spell.gameObject);
		
		UserData.OnDataLoaded += OnDataLoaded;
		_unlocked = UserData.Instance.CheckItemUnlocked(_spell.SpellID);
		if(_unlocked == ItemUnlockedStatus.Locked)
		{
			// UnlockItem is subscribed only while the spell is locked, and it removes itself after
			// one pickup.
			_drop.OnItemPickedUp += UnlockItem;
		}
	}
	
	private void OnDestroy()
	{
		UserData.OnDataLoaded -= OnDataLoaded;
		
		if(_unlocked == ItemUnlockedStatus.Locked)
		{
			_drop.OnItemPickedUp -= UnlockItem;
		}
		
		_drop.OnDropReleased -= OnReleased;
		_drop.OnItemPickedUp -= OnItemPickedUp;
		_drop.OnDropRemoved -= OnRemoved;
	}
	
	private void OnDataLoaded()
	{
		// It rechecks only when not already locked, so UnlockItem is never subscribed twice.
		if(_unlocked != ItemUnlockedStatus.Locked)
		{
			_unlocked = UserData.Instance.CheckItemUnlocked(_spell.SpellID);
			if(_unlocked == ItemUnlockedStatus.Locked)
			{
				_drop.OnItemPickedUp += UnlockItem;
			}
		}
	}
	
	private void UnlockItem(PlayerBehaviour pb)
	{
		_drop.OnItemPickedUp -= UnlockItem;
		_unlocked = ItemUnlockedStatus.New;
		UserData.Instance.SaveItemUnlocked(_spell.SpellID, _unlocked);
	}
	
	private void OnReleased()
	{
		_lastItem = UISpellFactory.GetUISpell(_spell.UIDisplay, transform, LayerSelector._lDrop);
		_lastItem.Scale(UISPELL_SIZE);
		_lastItem.SetFlickerListener(_drop);
	}
	
	private void OnRemoved()
	{
		// The icon is hidden only while it still follows this drop's transform.
		if(_lastItem != null && _lastItem.FollowTransform == transform)
		{
			_lastItem.gameObject.SetActive(false);
		}
	}
	
	private void OnItemPickedUp(PlayerBehaviour obj)
	{
		obj.UseSpell(_spell, transform.position);
	}
	
	public Spell Spell
	{
		get
		{
			return _spell;
		}
	}
}
