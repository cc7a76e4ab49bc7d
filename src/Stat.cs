/// <summary>
/// One stat's running total inside a StatBonus. Values start at 0; percent stats read it through
/// ValuePercent, so 0 is neutral (x1) and 50 gives x1.5.
/// </summary>
public class Stat
{
	private int _value;

	public int Value { get { return _value; } }

	public float ValuePercent { get { return 1f + _value / 100f; } }

	/// <summary>
	/// Only StatBonus changes the total, so it can tell its listeners.
	/// </summary>
	internal void Add(int amount)
	{
		_value += amount;
	}

	internal void Reset()
	{
		_value = 0;
	}
}
