/*
 * Shows a stack of pooled item-description popups when item bars are announced over the messenger,
 * placing each new popup at the spawn point and re-laying out the stack upward. Awake picks one
 * mode from the tutorial option. Outside the tutorial it listens for either timed or created item
 * bars, chosen by _timedItems, and optionally for boss spawns; in the tutorial it uses the
 * tutorial prefab for created bars. OnDestroy removes the listeners that Awake added, so
 * _isTutorial, _timedItems and _reduceStacksWithBoss must not change in between. Each popup gets
 * OnDisplayRemoved as its remove action, which drops it from _items and re-lays out the rest.
 */
using UnityEngine;

public class UINewItemDescriptionManager : MonoBehaviour 
{
	public UINewItemDescription _uiItem;
	public UINewItemDescription _uiTutorialItem;

	public bool _timedItems;

	public Transform _spawnPos;

	private BetterList<UINewItemDescription> _items = new BetterList<UINewItemDescription>();
	private bool _isTutorial;

	public float _heightOffset = 100;
	public int _maxItemStack = 5;
	public bool _reduceStacksWithBoss = true;//so you don't cover the boss UI

	private void Awake()
	{
		// Tutorial mode holds while the stored Tutorial option is below 6.
		_isTutorial = UserData.Instance.GetOptionValue(DataOptions.Tutorial) < 6;

		if( !_isTutorial )
		{
			GameObjectFactory.InitPooledObjects(_uiItem.gameObject,4);

			if( _timedItems )
			{
				Messenger<UIItemBar>.AddListener(Messages.ITEMBAR_TIMED,OnTimedItem);
			}
			else
			{
				Messenger<UIItemBar>.AddListener(Messages.ITEMBAR_CREATED,OnItemBarCreated);
			}

			if( _reduceStacksWithBoss )
			{
				Messenger<string,Color>.AddListener(Messages.BOSS_SPAWNED,OnBossSpawn);
			}

		}
		else if( _uiTutorialItem != null )
		{
			GameObjectFactory.InitPooledObjects(_uiTutorialItem.gameObject,1);
			Messenger<UIItemBar>.AddListener(Messages.ITEMBAR_CREATED,OnTutorialItemBarCreated);
		}


		
	}

	private void OnDestroy()
	{
		if( !_isTutorial )
		{
			if( _timedItems )
			{
				Messenger<UIItemBar>.RemoveListener(Messages.ITEMBAR_TIMED,OnTimedItem);
			}
			else
			{
				Messenger<UIItemBar>.RemoveListener(Messages.ITEMBAR_CREATED,OnItemBarCreated);
			}

			if( _reduceStacksWithBoss )
			{
				Messenger<string,Color>.RemoveListener(Messages.BOSS_SPAWNED,OnBossSpawn);
			}
			
		}
		else if( _uiTutorialItem != null )
		{
			Messenger<UIItemBar>.RemoveListener(Messages.ITEMBAR_CREATED,OnTutorialItemBarCreated);
		}
	}

	private void OnEnable()
	{
		Messenger.AddListener(Messages.PLAYER_DEATH,OnPlayerDeath);
	}

	private void OnDisable()
	{
		Messenger.RemoveListener(Messages.PLAYER_DEATH,OnPlayerDeath);
	}

	private void OnPlayerDeath()
	{
		for(int i = 0; i < _items.size; i++)
		{
			_items[i].Hide();
		}
	}
	
	private void OnBossSpawn(string s,Color c)
	{
		// Re-laying out applies the stack limit at once, because that limit shrinks by
		// EnemyBoss.BossCount.
		Reposition();
	}

	private void OnItemBarCreated( UIItemBar itembar )
	{
		GetDescription().ShowItem(itembar);
	}

	private void OnTutorialItemBarCreated( UIItemBar itembar )
	{
		GetDescriptionTutorial().ShowItem(itembar);
	}

	private void OnTimedItem(UIItemBar iBar)
	{
		GetDescription().ShowTimed(iBar);
	}
	
	private UINewItemDescription GetDescription()
	{
		UINewItemDescription u_read = GameObjectFactory.GetObjectInstance(_uiItem.gameObject,true).GetComponent<UINewItemDescription>();

		u_read.InitRemoveAction(OnDisplayRemoved);

		// Moves the popup onto this UI's layer and under _spawnPos, then tells NGUI its parent
		// changed so its widgets find their new panel.
		if(u_read.transform.parent != base.transform)
		{
			NGUITools.SetChildLayer(u_read.transform,base.gameObject.layer);
			u_read.transform.parent = _spawnPos;

			NGUITools.MarkParentAsChanged(u_read.gameObject);

		}

		u_read.transform.localPosition = Vector3.zero;

		// New popups go at the end of _items, which Reposition treats as the bottom of the stack.
		_items.Add(u_read);
		Reposition();

		return u_read;
	}

	private UINewItemDescription GetDescriptionTutorial()
	{
		UINewItemDescription u_read = GameObjectFactory.GetObjectInstance(_uiTutorialItem.gameObject,true).GetComponent<UINewItemDescription>();

		u_read.InitRemoveAction(OnDisplayRemoved);
		
		if(u_read.transform.parent != base.transform)
		{
			NGUITools.SetChildLayer(u_read.transform,base.gameObject.layer);
			u_read.transform.parent = _spawnPos;

			NGUITools.MarkParentAsChanged(u_read.gameObject);
			
		}
		
		u_read.transform.localPosition = Vector3.zero;
		
		_items.Add(u_read);
		Reposition();

		return u_read;
	}

	private void OnDisplayRemoved( UINewItemDescription item )
	{
		_items.Remove(item);
		Reposition();
	}

	private void Reposition()
	{

		for(int i = 0; i < _items.size; i++)
		{
			// Lays out from the last item at offset 0 upward: with three items and _heightOffset
			// 100, item 2 sits at 0, item 1 at 100 and item 0 at 200.
			_items[_items.size-i-1].Reposition(Vector3.up * _heightOffset * i);
		}

		// The oldest items are hidden once the count exceeds _maxItemStack minus the boss count.
		// With a max of 5, 1 boss and 6 items, rem = 6 - 5 + 1 = 2, so items 0 and 1 are hidden;
		// the size check keeps rem within the list.
		if( _items.size > (_maxItemStack - EnemyBoss.BossCount) )
		{
			int rem = (_items.size - _maxItemStack) + EnemyBoss.BossCount;

			for(int i = 0; i < rem && i < _items.size; i++)
			{
				_items[i].Hide();
			}
		}


	}

}
