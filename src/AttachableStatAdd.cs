using UnityEngine;
using System.Text;

/// <summary>
/// On a Spell: each cast adds the listed stats to the user's totals, tagged with the spell's id,
/// and the spell's end takes them off again unless SubtractOnKill was turned off.
/// </summary>
public class AttachableStatAdd : SpellAbstract
{
	[SerializeField]
	private StatBonusAdd[] _stats;
	/// <summary>
	/// Item lists and descriptions show the stat values in the item's title.
	/// </summary>
	[SerializeField]
	private bool _showStats = true;

	private bool _subtractOnKill = true;
	private PlayerBehaviour _user;
	private int _stacksAdded;
	private int _id;

	protected override void OnSpellInitialized()
	{
		_id = GetComponent<Spell>().SpellID;
	}

	/// <summary>
	/// Every cast and every stack adds the stats once more.
	/// </summary>
	protected override void Spawned(PlayerBehaviour user, Vector3 startPos, Vector3 target, StatBonus attributes)
	{
		_user = user;
		_stacksAdded++;
		for (int i = 0; i < _stats.Length; i++)
		{
			_user.AddStatBonus(_stats[i]._stat, _stats[i]._value, _id);
		}
	}

	protected override void Complete()
	{
		if (_subtractOnKill && _user != null)
		{
			for (int s = 0; s < _stacksAdded; s++)
			{
				for (int i = 0; i < _stats.Length; i++)
				{
					_user.AddStatBonus(_stats[i]._stat, -_stats[i]._value, _id);
				}
			}
		}
		_stacksAdded = 0;
	}

	/// <summary>
	/// Title suffix for the item list: what the item adds to each stat and the total it is added
	/// to, for example " +5 (20)".
	/// </summary>
	public string GetExtraInfoStats(StatBonus total)
	{
		StringBuilder info = new StringBuilder();
		for (int i = 0; i < _stats.Length; i++)
		{
			info.AppendFormat(" {0:+#;-#;0} ({1})", _stats[i]._value, total.GetStat(_stats[i]._stat).Value);
		}
		return info.ToString();
	}

	public bool ShowStats { get { return _showStats; } }

	/// <summary>
	/// Title suffix for a stacked spell: the stack count and what the stacks add together, for
	/// example " x3 +15".
	/// </summary>
	public string InfoTotalStacks
	{
		get
		{
			StringBuilder info = new StringBuilder();
			info.AppendFormat(" x{0}", _stacksAdded);
			for (int i = 0; i < _stats.Length; i++)
			{
				info.AppendFormat(" {0:+#;-#;0}", _stats[i]._value * _stacksAdded);
			}
			return info.ToString();
		}
	}

	/// <summary>
	/// Off: the stats stay with the user when the spell ends.
	/// </summary>
	public bool SubtractOnKill { set { _subtractOnKill = value; } }
}
