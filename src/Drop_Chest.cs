/*
 * Runs a buyable chest on top of a Drop. On release it rolls a price, pulls one drop from
 * DropFactory as contents, and may show a see-through material with a spell preview when the
 * TransparentChests stat is above zero. On first ground contact it places a buy button through
 * UIChestButtonManager and repositions it every LateUpdate. Buy pays with cash or else one key and
 * opens the lid. It launches bonus fruit and then either the contents or coins. It then either
 * reprices and restocks or disposes the chest. _btn, _opened, _hasSpell and _newPrice carry state
 * between these steps.
 */
using UnityEngine;
using System;
using CustomMidevik;

[RequireComponent(typeof(Drop))]
public class Drop_Chest : MonoBehaviour
{
	/// <summary>
	/// Raised at the end of OnRelease, after price and contents are set.
	/// </summary>
	public event Action OnChestReleased;
	/// <summary>
	/// Raised with true when the buy button is placed and with false when it is cleared.
	/// </summary>
	public event Action<bool> OnButtonAppear;
	
	private const float MAX_LAUNCH_X = 6.5f; 
	private const float CAN_COLLECT_DELAY = 1f;
	
	public AudioClipMidevik _audioOpen, _audioItem;
	
	// adjust these to difficulty
	public int _price;
	/// <summary>
	/// On release the price becomes _price plus _priceIncrement times a random 0.._maxIncrements;
	/// e.g. 100, 20 and 3 give 100, 120, 140 or 160.
	/// </summary>
	public int _priceIncrement;
	public int _maxIncrements;
	
	public Transform _itemSpawnPoint;
	public MinMaxFloatValue _launchHeight;
	public DropType _dropType;
	/// <summary>
	/// When false, the chest stays after a purchase, its price rises and new contents are pulled.
	/// </summary>
	public bool _oneTimePurchase = true;
	public float _btnHeight = 2.5f;
	public bool _canAltDrop = true;
	
	public Button_Chest _buyButton;
	public Animation _animOpen;
	public Renderer _renderer;
	public Material _transparentMat;
	
	private Drop_Spell _spellToDrop;
	private UISpell _lastUISpell;
	
	private Button_Chest _btn;
	private Transform _btnTransform;
	private Drop _drop, _chestDrop;
	private Material _initMat;
	/// <summary>
	/// Set by Buy; while true, ActivateItem leaves material and preview alone until the next
	/// release.
	/// </summary>
	private bool _opened = false;
	/// <summary>
	/// Base price before discount, reset to _price on level load.
	/// </summary>
	private int _newPrice;
	private float _discount = 0;
	private bool _hasDropInChest;	// do we have a drop to spit out after opening
	private bool _hasSpell;			// do we show the preview of the spell
	
	private bool _buttonAppeared = false;
	
	private void Awake()
	{
		_drop = GetComponent<Drop>();
		_drop.OnDropReleased += OnRelease;
		_drop.OnFirstHitGround += HitGround;
		_drop.OnDropDisposed += DropDisposed;
		
		// The chest's own material instance is kept so it can be restored after the see-through
		// material.
		_initMat = _renderer.material;
		
		// set new price
		_newPrice = _price;
		
		// Registered in Awake rather than OnEnable, so the price reset on level load also reaches
		// disabled chests.
		Messenger<Levels>.AddListener(Messages.LOAD_LEVEL, OnLvlLoad);
	}
	
	private void OnDestroy()
	{
		_drop.OnDropReleased -= OnRelease;
		_drop.OnFirstHitGround -= HitGround;
		_drop.OnDropDisposed -= DropDisposed;
		
		Messenger<Levels>.RemoveListener(Messages.LOAD_LEVEL, OnLvlLoad);
	}
	
	private void OnEnable()
	{
		Messenger.AddListener(Messages.END_BOSS_CONTINUE, ClearChest);
		Messenger.AddListener(Messages.PLAYER_DEATH, ClearButton);
		StatBonus.AddStatChangeListener(StatType.TransparentChests, OnXRayGlasses);
		UserData.OnCashUpdated += UpdatePrice;
		StatBonus.AddStatChangeListener(StatType.Key, OnGetKey);
	}
	
	private void OnDisable()
	{
		UserData.OnCashUpdated -= UpdatePrice;
		StatBonus.RemoveStatChangeListener(StatType.Key, OnGetKey);
		_buttonAppeared = false;
		StatBonus.RemoveStatChangeListener(StatType.TransparentChests, OnXRayGlasses);
		if(_hasSpell && _lastUISpell != null)
		{
			_lastUISpell.gameObject.SetActive(false);
			_hasSpell = false;
		}
		_hasDropInChest = false;
		ClearButton();
		Messenger.RemoveListener(Messages.PLAYER_DEATH, ClearButton);
		Messenger.RemoveListener(Messages.END_BOSS_CONTINUE, ClearChest);
		
		// Returns the lid to the clip's first frame and stops it, so a reused chest starts closed;
		// Buy switches culling back before playing.
		_animOpen.cullingType = AnimationCullingType.AlwaysAnimate;
		_animOpen.gameObject.SampleAnimation(_animOpen.clip, 0);
		_animOpen.Stop();
	}
	
	private void LateUpdate()
	{
		if(_buttonAppeared)
		{
			// The button follows the spawn point each frame at _btnHeight above it.
			UIChestButtonManager.Instance.PositionButton(_btnTransform, new Vector3(_itemSpawnPoint.position.x, _itemSpawnPoint.position.y + _btnHeight, 0));
		}
	}
	
	private void OnLvlLoad(Levels lvl)
	{
		_newPrice = _price;
	}
	
	/// <summary>
	/// The arguments are ignored; any change to the stat re-evaluates the chest's look.
	/// </summary>
	private void OnXRayGlasses(int val, int id)	// for the preview spell
	{
		ActivateItem();
	}
	
	private void OnRelease()
	{
		if(_priceIncrement > 0)
		{
			// Random.Range with ints excludes the upper bound, so the +1 makes _maxIncrements
			// reachable.
			_newPrice = _price + (_priceIncrement * UnityEngine.Random.Range(0, _maxIncrements + 1));
		}
		_buttonAppeared = false;
		// Contents must be pulled before ActivateItem, which reads _spellToDrop for the preview.
		RetrieveNewDrop();
		
		_opened = false;
		ActivateItem();
		
		if(OnChestReleased != null)
		{
			OnChestReleased();
		}
	}
	
	private void RetrieveNewDrop()
	{
		BetterList<Drop> drops = DropFactory.Instance.GetDrops(_dropType, 1, 1, 0, _canAltDrop);
		
		// If the factory returns nothing, the previous contents fields are left as they were.
		if(drops.size > 0)
		{
			_chestDrop = drops[0];
			_hasDropInChest = true;
			
			// Null when the contents are not a spell, in which case no preview is shown.
			_spellToDrop = _chestDrop.GetComponent<Drop_Spell>();
		}
	}
	
	private void ActivateItem()
	{
		if(!_opened)
		{
			// A preview already shown is hidden first, so a new one replaces it.
			if(_hasSpell)
			{
				_lastUISpell.gameObject.SetActive(false);
				_hasSpell = false;
			}
			if(UserData.Instance.TotalAttributes.GetStat(StatType.TransparentChests).Value > 0)
			{
				_renderer.material = _transparentMat;
							
				if(_hasDropInChest && _spellToDrop != null)
				{
					// The preview icon is attached to the item spawn point.
					_lastUISpell = UISpellFactory.GetUISpell(_spellToDrop.Spell.UIDisplay, _itemSpawnPoint, LayerSelector._lDrop);
					_lastUISpell.Scale(Drop_Spell.UISPELL_SIZE);
					
					_hasSpell = true;
				}
			}
			else
			{
				_renderer.material = _initMat;
			}
		}
	}
	
	private void ClearChest()
	{
		_drop.Remove();
	}
	
	#region Button
	/// <summary>
	/// Handler for the button's press event; only a true press buys.
	/// </summary>
	private void Buy(bool press)
	{
		if(press)
		{
			Buy();
		}
	}
	
	public void Buy()
	{
		bool canBuy = false;
		// Cash is tried first, and a key is spent only when cash is short; price 150 with cash 100
		// and one key uses the key.
		if(ChestPrice <= UserData.Instance.Cash)
		{
			canBuy = true;
			UserData.Instance.Cash -= ChestPrice;
		}
		else
		{
			Stat keyStat = PlayerBehaviour.Instance.g_totalAttributes.GetStat(StatType.Key);
			if(keyStat.Value > 0)
			{
				canBuy = true;
				PopTextEffect(PopTextType.Key);
				PlayerBehaviour.Instance.g_totalAttributes.AddItemAttribute(StatType.Key, -1);
			}
		}
		
		if(canBuy)
		{
			Messenger.Broadcast(Messages.CHEST_BOUGHT);
			
			// The lid sound plays on the first purchase only, and the item sound plays on every
			// purchase.
			if(!_opened)
			{
				SoundManager.Instance.PlaySound(_audioOpen);
			}
			
			SoundManager.Instance.PlaySound(_audioItem);
			_opened = true;
			
			// play open animation
			_animOpen.cullingType = AnimationCullingType.BasedOnRenderers;
			_animOpen.Play();
			
			// spit out item in chest
			float leftBound = -MAX_LAUNCH_X;
			float rightBound = MAX_LAUNCH_X;
			float posX = transform.position.x;
			// Chests right of x=0 launch items leftward (-6.5..0), chests left of it launch
			// rightward (0..6.5), and a chest at exactly 0 uses the full range.
			if(posX > 0)
			{
				rightBound = 0;
			}
			else if(posX < 0)
			{
				leftBound = 0;
			}
			
			bool spawnSpell = true;
			if(_hasDropInChest)
			{
				// When CheckSpellMaxStacks returns true for the contents, coins are given instead.
				if(_spellToDrop != null && PlayerSpellFactory.CheckSpellMaxStacks(_spellToDrop.Spell))
				{
					spawnSpell = false;
				}
				
				if(_hasSpell)
				{
					_lastUISpell.gameObject.SetActive(false);
					_hasSpell = false;
				}
			}
			else
			{
				spawnSpell = false;
			}
	
			//Fruit Calculation
			float fruitChestStat = UserData.Instance.TotalAttributes.GetStat(StatType.ChestFruit).Value / 1000f;
				
			if(fruitChestStat > 0)
			{
				BetterList<Drop> drops = DropFactory.Instance.GetDrops(DropType.Common, fruitChestStat, 1, 0, false);

	            for(int i = 0; i < drops.size; i ++)
	            {
	                drops[i].Release(_itemSpawnPoint.position, new Vector2(UnityEngine.Random.Range(leftBound, rightBound), _launchHeight.RandomValue), true);
	            }
			}
			
			if(spawnSpell)
			{
				Drop item = GameObjectFactory.GetObjectInstance(_chestDrop.gameObject, false).GetComponent<Drop>();

               	item.GetComponent<Drop>().Release(_itemSpawnPoint.position, new Vector2(UnityEngine.Random.Range(leftBound, rightBound), _launchHeight.RandomValue), true);
			}
			else
			{				
				// The range runs from ChestMinGold to ChestMaxGold times the price, over 100; min
				// 50, max 150 and price 200 give 100 up to 300 coins.
				int chestCashReward = (int)(UnityEngine.Random.Range(UserData.Instance.TotalAttributes.GetStat(StatType.ChestMinGold).Value * ChestPrice, UserData.Instance.TotalAttributes.GetStat(StatType.ChestMaxGold).Value * ChestPrice) / 100f);
				
				// Coins scatter over the full ±6.5 range whatever side the chest is on.
				DropFactory.Instance.DropCoins(chestCashReward, _itemSpawnPoint.position, new Vector2(-MAX_LAUNCH_X, MAX_LAUNCH_X), new Vector2(_launchHeight.Min, _launchHeight.Max), true, StatType.None);
			}
			
			_renderer.material = _initMat;
			
			if(!_oneTimePurchase)	// pull new drop from factory
			{
				// _opened stays true here, so a repeat chest shows no new preview until it is
				// released again.
				_newPrice += UserData.Instance.TotalAttributes.GetStat(StatType.MagicChestCostIncrease).Value;
				UpdatePrice();
				RetrieveNewDrop();
			}
			else
			{
				ClearButton();
				// Disposing also raises DropDisposed, which calls ClearButton again; by then _btn
				// is null, so nothing repeats.
				_drop.Dispose(true);
			}
		}
	}
	
	private void HitGround()
	{
		// The button is placed only once until ClearButton nulls _btn.
		if(_btn == null)
		{
			_btn = UIChestButtonManager.Instance.PlaceButton(_buyButton.gameObject, new Vector3(_itemSpawnPoint.position.x, _itemSpawnPoint.position.y + _btnHeight, 0)).GetComponent<Button_Chest>();
			_btnTransform = _btn.transform;
			_btn.OnButtonPress += Buy;
			UpdatePrice();
			_buttonAppeared = true;
			
			if(OnButtonAppear != null) OnButtonAppear(true);
		}
	}
	
	private void OnGetKey(int amnt, int val)
	{
		UpdatePrice();
	}
	
	private void UpdatePrice()
	{
		if(_btn != null)
		{
			Stat keyStat = PlayerBehaviour.Instance.g_totalAttributes.GetStat(StatType.Key);
			// The button receives the price text, whether cash covers it, and whether a key is
			// held.
			_btn.SetText(ChestPrice.ToString(), ChestPrice <= UserData.Instance.Cash, keyStat.Value > 0);
		}
	}
	
	private void DropDisposed(Drop d)
	{
		ClearButton();
	}
	
	private void ClearButton()
	{
		// Unsubscribing before nulling stops a hidden button from still buying.
		if(_btn != null)
		{
			_btn.OnButtonPress -= Buy;
			_btn.gameObject.SetActive(false);
			_btn = null;
			_buttonAppeared = false;
			
			if(OnButtonAppear != null) OnButtonAppear(false);
		}
	}
	#endregion
	
	#region Discount
	public void SetDiscount(float discount)
	{
		// The discount is a fraction; .25 turns a price of 200 into 150.
		_discount = discount;
		UpdatePrice();
	}
	#endregion
	
	private void PopTextEffect(PopTextType pType)
	{
		// The pop text appears one unit below the button position.
		PopTextMgr.Instance.PopText(string.Empty, new Vector3(_itemSpawnPoint.position.x, _itemSpawnPoint.position.y + _btnHeight - 1), pType);
	}
	
	#region Props
	public bool ButtonAppeared
	{
		get
		{
			return _buttonAppeared;
		}
	}
	
	public Vector3 ButtonPosition
	{
		get
		{
			return new Vector3(_itemSpawnPoint.position.x, _itemSpawnPoint.position.y + _btnHeight, 0);
		}
	}
	
	private int ChestPrice
	{
		get
		{
			// The result is floored, e.g. 199 at a .1 discount is 179.1, giving 179.
			return Mathf.FloorToInt(_newPrice * (1 - _discount));
		}
	}
	#endregion
}
