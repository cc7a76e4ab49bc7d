/*
 * A serializable loot table. GetLoot first rolls for an alternative DropType from DropFactory and
 * otherwise rolls its own spell drops. Both chances are throttled when many enemies are alive.
 * Results come back in the static _dropsToGive list, which the next GetLoot or GetEmptyLoot clears
 * or replaces.
 */
using UnityEngine;

[System.Serializable]
public class Loot
{
	public Drop_Spell[] _drops;
	
	public float _dropChance;
	
	public DropType _altDropType;
	public float _altDropChance;
	
	public bool _canAltDropAgain;
	public int _slowAtEnemyAmount;
	
	public void RearrangeArrays()
	{
	}
	
	public void InitLoot(int num = 1)
	{
		for(int i = 0; i < _drops.Length; i ++)
		{
			GameObjectFactory.InitPooledObjects(_drops[i].gameObject, num);
		}
	}
	
	private static BetterList<Drop> _dropsToGive = new BetterList<Drop>();
			
	public BetterList<Drop> GetLoot(float dChance, int amount, bool canAltDrop)
	{
		// A chance of zero or below falls back to this table's _dropChance.
		if(dChance <= 0)
		{
			dChance = _dropChance;
		}
		
		_dropsToGive.Clear();
		
		float altChance = _altDropChance;
		// Example: a threshold of 10 with 20 enemies gives a factor of .5, which halves both
		// chances.
		if(_slowAtEnemyAmount > 0 && canAltDrop)
		{
			if(EnemyWave.TotalEnemies > _slowAtEnemyAmount)
			{
				float factor = _slowAtEnemyAmount/(float)EnemyWave.TotalEnemies;
				if(altChance > 0)
				{
					altChance *= factor;
				}
				dChance *= factor;
			}
		}
		

		// The alternative is rolled first, and if it succeeds the table's own drops are not
		// rolled.
		if(canAltDrop && altChance > 0 && altChance > UnityEngine.Random.value)
		{
			// The static field now refers to the factory's returned list.
			_dropsToGive = DropFactory.Instance.GetDrops(_altDropType, _canAltDropAgain);
		}
		else if (dChance > UnityEngine.Random.value)
		{
			for(int j = 0; j < amount; j ++)
			{
				int k = UnityEngine.Random.Range(0, _drops.Length);
				// Picks for which CheckSpellMaxStacks returns true are skipped, so fewer than
				// amount drops can be returned.
				if(!PlayerSpellFactory.CheckSpellMaxStacks(_drops[k].Spell))
				{
					_dropsToGive.Add(GameObjectFactory.GetObjectInstance(_drops[k].gameObject, false).GetComponent<Drop>());
				}
			}
		}
		return _dropsToGive;
	}
	
	/// <summary>
	/// Returns the shared list after emptying it.
	/// </summary>
	public static BetterList<Drop> GetEmptyLoot()
	{
		_dropsToGive.Clear();
		return _dropsToGive;
	}
	
	public Drop_Spell[] Items
	{
		get
		{
			return _drops;
		}
		set
		{
			_drops = value;
		}
	}
}
