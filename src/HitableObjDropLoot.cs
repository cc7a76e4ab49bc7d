/*
 * Spawns loot when an Abstract_Enemy raises OnObjectDropLoot, or OnForceDrop if _canForceDrop is
 * set. It drops at most once until the enemy resets. Coins come first, with launch velocities
 * scaled from the hit velocity. Then drops from DropFactory are released side by side around the
 * object's center.
 */
using UnityEngine;
using CustomMidevik;

[RequireComponent(typeof(Abstract_Enemy))]
public class HitableObjDropLoot : MonoBehaviour
{
	/// <summary>
	/// These factor pairs turn vel.x and vel.y into coin launch ranges; vel.x 3 gives an x range of
	/// .75 to 3.99.
	/// </summary>
	private static readonly Vector2 DROP_VELOCITY_X = new Vector2(.25f, 1.33f);
	private static readonly Vector2 DROP_VELOCITY_Y = new Vector2(.35f, .66f);

	[SerializeField]
	private MinMaxIntValue _coinDropsAmount;
	
	[SerializeField]
	private DropType _dropType;
	
	[SerializeField]
	private bool _canForceDrop = true;
	
	[SerializeField]
	private StatType _cashMultiplier = StatType.CashMultiplier;
	
	private Abstract_Enemy _hitableObj;
	
	private static int[] _dropCoins;
	private static Drop_Coin[] _coins;
	
	/// <summary>
	/// A static list shared by all instances and overwritten on each drop.
	/// </summary>
	private static BetterList<Drop> _drops;
	private bool _canDrop = true;
	
	private void Awake()
	{
		_hitableObj = GetComponent<Abstract_Enemy>();
		_hitableObj.OnObjectDropLoot += DropLoot;
		_hitableObj.OnObjectReset += OnReset;
		if(_canForceDrop)
		{
			_hitableObj.OnForceDrop += DropLoot;
		}
	}
	
	private void OnDestroy()
	{
		_hitableObj.OnObjectDropLoot -= DropLoot;
		_hitableObj.OnObjectReset -= OnReset;
		
		if(_canForceDrop)
		{
			_hitableObj.OnForceDrop -= DropLoot;
		}
	}
	
	private void OnReset()
	{
		_canDrop = true;
	}
	
	private void DropLoot(Vector2 vel)
	{
		if(_canDrop)
		{
			// The flag is cleared before dropping, so the loot and force-drop events together
			// yield one drop until OnReset.
			_canDrop = false;
			
			DropFactory.Instance.DropCoins(
				_coinDropsAmount.RandomValue,
				_hitableObj.ObjectCenter,
				new Vector2(vel.x*DROP_VELOCITY_X.x,vel.x*DROP_VELOCITY_X.y), 
				new Vector2(vel.y*DROP_VELOCITY_Y.x,vel.y*DROP_VELOCITY_Y.y), 
				false,
				_cashMultiplier);

			int dropAmnt = 1;
			float sDropChance = 0;
			if(_dropType == DropType.Common)
			{
				// The stat is scaled down by 10000, e.g. 500 adds a .05 chance.
				sDropChance += UserData.Instance.TotalAttributes.GetStat(StatType.FruitDropChance).Value / 10000f;
				
				// The int range 0..98 gives 99 values, so a stat of 25 passes for 0..24, about a
				// 25% chance.
				if(UserData.Instance.TotalAttributes.GetStat(StatType.DoubleFruitDrop).Value > UnityEngine.Random.Range(0,99) )
				{
					dropAmnt ++;
				}
			}
			
			_drops = DropFactory.Instance.GetDrops(_dropType, 0, dropAmnt, sDropChance, true);
			
            // This centers the row; three drops give an offset of .66 and x shifts of -.66, 0 and
            // .66.
            float offset = (_drops.size - 1) * .66f * .5f;
            int j = 0;
            for(int i = 0; i < _drops.size; i ++)
            {
                _drops[i].Release(_hitableObj.ObjectCenter, new Vector2(
						vel.x * UnityEngine.Random.Range(.66f, 1.33f) + j * .66f - offset, 
						vel.y * UnityEngine.Random.Range(.45f, .15f)), 
                    false);
                j ++;
            }
		}
	}
}
