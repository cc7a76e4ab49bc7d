using System;

/// <summary>
/// A full set of stats, one Stat per StatType. Skills, items and status effects add to it; the
/// player's totals, the bought skills and every bullet's bonuses are StatBonus instances.
/// </summary>
public class StatBonus
{
	#region Members
	/// <summary>
	/// One slot per StatType value, so the enum must run from 0 without gaps.
	/// </summary>
	private static readonly int NUM_STATS = Enum.GetValues(typeof(StatType)).Length;

	/// <summary>
	/// Global listeners: any StatBonus that changes a stat calls them with its new total and the
	/// id of the item that caused it (-1 for none).
	/// </summary>
	private static Action<int, int>[] sStatChanged = new Action<int, int>[NUM_STATS];

	private Stat[] _stats;
	private Action<int, int>[] _statListeners;
	#endregion

	public StatBonus()
	{
		// Every stat exists from the start, so GetStat never returns null.
		_stats = new Stat[NUM_STATS];
		for (int i = 0; i < NUM_STATS; i++)
			_stats[i] = new Stat();

		_statListeners = new Action<int, int>[NUM_STATS];
	}

	#region Stats
	public Stat GetStat(StatType stat)
	{
		return _stats[(int)stat];
	}

	/// <summary>
	/// Adds value n times to the stat, then calls this instance's listeners and the global ones
	/// with the new total and id. A negative value takes a bonus off again.
	/// </summary>
	public void AddItemAttribute(StatType stat, int value, int n = 1, int id = -1)
	{
		int index = (int)stat;
		_stats[index].Add(value * n);

		int total = _stats[index].Value;
		if (_statListeners[index] != null)
			_statListeners[index](total, id);
		if (sStatChanged[index] != null)
			sStatChanged[index](total, id);
	}

	/// <summary>
	/// Adds every nonzero stat of other to this one, with no item id.
	/// </summary>
	public void AddItemAttributes(StatBonus other)
	{
		for (int i = 0; i < NUM_STATS; i++)
		{
			int value = other._stats[i].Value;
			if (value != 0)
				AddItemAttribute((StatType)i, value);
		}
	}

	/// <summary>
	/// Sets every stat back to 0 without calling listeners: a reset is always followed by the
	/// totals being added again (UserData.LoadTotalAttributes).
	/// </summary>
	public void ResetItemAttributes()
	{
		for (int i = 0; i < NUM_STATS; i++)
			_stats[i].Reset();
	}
	#endregion

	#region Listeners
	public void AddStatListener(StatType stat, Action<int, int> listener)
	{
		_statListeners[(int)stat] += listener;
	}

	public void RemoveStatListener(StatType stat, Action<int, int> listener)
	{
		_statListeners[(int)stat] -= listener;
	}

	public static void AddStatChangeListener(StatType stat, Action<int, int> listener)
	{
		sStatChanged[(int)stat] += listener;
	}

	public static void RemoveStatChangeListener(StatType stat, Action<int, int> listener)
	{
		sStatChanged[(int)stat] -= listener;
	}
	#endregion
}
