using UnityEngine;

public class ChangeMatOnStat : MonoBehaviour 
{
	public Renderer _rend;
	public Material _mat;
	public StatType _stat;
	private Material _initMat;

	/// <summary>
	/// Static, one flag per stat, so instances created later in the same level start with the new
	/// material only when their own stat was earned.
	/// </summary>
	private static bool[] _hasStat = new bool[System.Enum.GetValues(typeof(StatType)).Length];
	private bool _hasNewMat;

	void Awake()
	{
		Messenger<Levels>.AddListener(Messages.LEVEL_LOAD_START,OnLoadLevel);
		StatBonus.AddStatChangeListener(_stat,OnGetStat);
		_initMat = _rend.material;
		// Applies a stat that was earned before this object was created.
		if(_hasStat[(int)_stat])
		{
			_rend.material = _mat;
		}
	}

	void OnDestroy()
	{
		Messenger<Levels>.RemoveListener(Messages.LEVEL_LOAD_START,OnLoadLevel);
		StatBonus.RemoveStatChangeListener(_stat, OnGetStat);
	}

	private void OnGetStat(int value,int id)
	{
		if(!_hasNewMat)
		{
			_hasStat[(int)_stat] = true;
			_hasNewMat = true;
			_rend.material = _mat;
		}
	}

	private void OnLoadLevel(Levels level)
	{
		// Each level load restores the original material and clears the earned state.
		System.Array.Clear(_hasStat, 0, _hasStat.Length);
		_hasNewMat = false;
		_rend.material = _initMat;
	}
}
