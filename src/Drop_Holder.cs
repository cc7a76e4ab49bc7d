/*
 * Holds the serialized loot table for each DropType. Init pre-pools the drop objects of each table
 * through Loot.InitLoot, with two copies per prefab for fruit and enemy-alt loot and one for the
 * others. GetLoot maps a category to its table.
 */
using UnityEngine;

public class Drop_Holder : MonoBehaviour
{
	[SerializeField]
	private Drop_Coin[] _coins;
	
	[SerializeField]
	private Loot _fruitLoot;
	
	[SerializeField]
	private Loot _itemsLoot;
	
	[SerializeField]
	private Loot _uncommonLoot;
	
	[SerializeField]
	private Loot _rareLoot;
	
	[SerializeField]
	private Loot _veryRaryLoot;
	
	[SerializeField]
	private Loot _dragonEggs;
	
	[SerializeField]
	private Loot _enemyAltLoot;
	
	[SerializeField]
	private Loot _enemySecondaryAltLoot;
	
	[SerializeField]
	private Loot _allDrops;
	
	public void Init()
	{
		_fruitLoot.InitLoot(2);
		_itemsLoot.InitLoot();
		_uncommonLoot.InitLoot();
		_dragonEggs.InitLoot();
		_rareLoot.InitLoot();
		_veryRaryLoot.InitLoot();
		_enemyAltLoot.InitLoot(2);
		_enemySecondaryAltLoot.InitLoot();
	}
	
	public void RearrangeArrays()
	{
	}
	
	public Loot GetLoot(DropType category)
	{
		switch(category)
		{
		case DropType.Common:
			return _fruitLoot;
		case DropType.Items:
			return _itemsLoot;
		case DropType.DragonEggs:
			return _dragonEggs;
		case DropType.Uncommon:
			return _uncommonLoot;
		case DropType.Rare:
			return _rareLoot;
		case DropType.VeryRare:
			return _veryRaryLoot;
		case DropType.EnemyAlt:
			return _enemyAltLoot;
		case DropType.EnemySecondaryAlt:
			return _enemySecondaryAltLoot;
		case DropType.All:
			return _allDrops;
		}
			// Any DropType the switch does not list falls back to the fruit loot.
			return _fruitLoot;
	}
	
	public Drop_Coin[] Coins
	{
		get
		{
			return _coins;
		}
	}
}
