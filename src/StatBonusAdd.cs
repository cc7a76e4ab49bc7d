using System;

/// <summary>
/// One stat and the amount an item adds to it (set in the inspector).
/// </summary>
[Serializable]
public class StatBonusAdd
{
	public StatType _stat;
	public int _value;
}
