/*
 * Turns a coin amount into pooled coin drops and hands out loot lists from a Drop_Holder prefab
 * loaded from Resources. The first read of Instance creates the singleton and loads the holder and
 * its coin array. InitDrops then prewarms the coin pools through GameObjectFactory and allocates
 * the shared _coinReward buffer, so it has to run before DropCoins. DropCoins applies an optional
 * stat multiplier, splits the amount greedily from the last coin type down, and releases each coin
 * with a horizontal spread centred on the drop position.
 */
using UnityEngine;
using System;

public class DropFactory : MonoBehaviour
{
    #region Variables
    #region Constants

    /// <summary>
    /// Horizontal gap added for each coin thrown, and also used to centre the whole fan.
    /// </summary>
    public const float DROP_SEPERATION = 0.66f;

    /// <summary>
    /// Above this many enemies, coin payouts shrink in proportion to the enemy count.
    /// </summary>
    private const float COIN_SLOWDOWN_ENEMIES = 12;
    #endregion

    #region Components

    private Drop_Coin[] _coins;
    private Drop_Holder _dropHolder;

    #endregion

    #region Singleton
    private static bool _dropsInit;
    private static DropFactory _instance;

    public static DropFactory Instance
    {
        get
        {
            // The first read builds the host object and loads the holder. DontDestroyOnLoad keeps
            // both alive across scene loads.
            if (_instance == null)
            {
                GameObject temp = new GameObject("Drop Factory");

                _instance = temp.AddComponent<DropFactory>();
                DontDestroyOnLoad(_instance);

                _instance._dropHolder = (Resources.Load("AllDrops") as GameObject).GetComponent<Drop_Holder>();
                _instance._coins = _instance._dropHolder.Coins;
            }

            return _instance;
        }
    }
    #endregion
    #endregion

    #region HelperFunctions
    public void InitDrops()
    {
        // The flag is static, so the pools are prewarmed only once per process, even if the
        // instance is created again.
        if (!_dropsInit)
        {
            _dropsInit = true;

            // One count slot per coin type. Every DropCoins call reuses this buffer instead of
            // allocating a new one.
            _coinReward = new int[Instance._dropHolder.Coins.Length];
            for (int i = 0; i < Instance._coins.Length; i++)
            { GameObjectFactory.InitPooledObjects(Instance._coins[i].gameObject, Instance._coins[i].InitAmount); }

            _instance._dropHolder.Init();
        }
    }

    public BetterList<Drop> GetDrops(DropType dType, bool canAltDrop = true)
    { return GetDrops(dType, 0, 1, 0, canAltDrop); }
    public BetterList<Drop> GetDrops(DropType dType, float dropChance, int amount, float extraChance, bool canAltDrop = true)
    {
        // extraChance is simply added to dropChance before the loot table rolls.
        dropChance += extraChance;

        return _dropHolder.GetLoot(dType).GetLoot(dropChance, amount, canAltDrop);
    }

    private static int[] _coinReward = null;
    public void DropCoins(int amnt, Vector3 pos, Vector2 vX, Vector2 vY, bool pickupDelay, StatType cashMultiplier)
    {
        int finalAmnt = amnt;

        if (cashMultiplier != StatType.None)
        {
            // The constant is a float, so the ratio is fractional. Example: amnt 10, ValuePercent
            // 1.5 and 24 enemies give ceil(10*1.5*12/24) = ceil(7.5) = 8.
            if (EnemyWave.TotalEnemies > COIN_SLOWDOWN_ENEMIES)
            { finalAmnt = Mathf.CeilToInt(amnt * UserData.Instance.TotalAttributes.GetStat(cashMultiplier).ValuePercent * (COIN_SLOWDOWN_ENEMIES / EnemyWave.TotalEnemies)); }
            else
            { finalAmnt = (int)(amnt * UserData.Instance.TotalAttributes.GetStat(cashMultiplier).ValuePercent); }
        }

        // Clears the counts left over from the previous call.
        for (int i = 0; i < _coinReward.Length; i++)
        { _coinReward[i] = 0; }

        int total = 0;
        // Greedy split from the highest index down. Example: with values 1, 5 and 25, an amount of
        // 37 gives 1×25, 2×5 and 2×1, which is 5 coins. Any remainder smaller than every coin
        // value drops nothing.
        for (int i = _coins.Length - 1; i >= 0; i--)
        {
            if (finalAmnt >= _coins[i].Value)
            {
                int numCoins = (int)(finalAmnt / _coins[i].Value);
                _coinReward[i] = numCoins;
                finalAmnt -= _coins[i].Value * numCoins;
                total += numCoins;
            }
        }

        // Centres the fan. With 5 coins the offset is 4*0.66*0.5 = 1.32, so the added shifts run
        // -1.32, -0.66, 0, 0.66 and 1.32 around the random vX value.
        float randOffset = (total - 1) * DROP_SEPERATION * 0.5f;
        int thrownOut = 0;
        for (int i = 0; i < _coins.Length; i++)
        {
            for (int j = 0; j < _coinReward[i]; j++)
            {
                // persist is false, so coins created beyond the prewarmed pool are not kept across
                // scenes, and they unregister themselves when destroyed.
                Drop drop = GameObjectFactory.GetObjectInstance(_coins[i].gameObject, false).GetComponent<Drop>();
                drop.Release(pos, new Vector2(UnityEngine.Random.Range(vX.x, vX.y) + (thrownOut * DROP_SEPERATION) - randOffset, UnityEngine.Random.Range(vY.x, vY.y)), pickupDelay);
                thrownOut++;
            }
        }
    }
    #endregion

    #region Getters
    public int GetDropID(DropType category)
    {
        // Random.Range with ints excludes the upper bound, so the result is a valid index. An
        // empty category returns 0.
        int lootCount = _dropHolder.GetLoot(category).Items.Length;
        return UnityEngine.Random.Range(0, lootCount);
    }

    public Drop_Spell GetDropByID(DropType category, int id)
    {
        Drop_Spell drop = null;

        // Returns null for DropType.None, a negative id, a missing item array or an id past its
        // end.
        if (category != DropType.None && id >= 0)
        {
            Drop_Spell[] spells = _dropHolder.GetLoot(category).Items;

            if (spells != null && id < spells.Length)
            { drop = spells[id]; }
        }

        return drop;
    }

    public Drop_Spell[] FruitDrops
    { get { return _dropHolder.GetLoot(DropType.Common).Items; } }
    public Drop_Spell[] AllDrops
    { get { return _dropHolder.GetLoot(DropType.All).Items; } }
    #endregion
}
