using UnityEngine;

public class ChangeMatOnStat : MonoBehaviour 
{
	public Renderer _rend;
	public Material _mat;
	public StatType _stat;
	private Material _initMat;

	/// <summary>
	/// Static, so instances created later in the same level start with the new material.
	/// </summary>
	private static bool _hasStat = false;
	private bool _hasNewMat;

	void Awake()
	{
		Messenger<Levels>.AddListener(Messages.LEVEL_LOAD_START,OnLoadLevel);
		StatBonus.AddStatChangeListener(_stat,OnGetStat);
		_initMat = _rend.material;
		// Applies a stat that was earned before this object was created.
		if(_hasStat)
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
			_hasStat = true;
			_hasNewMat = true;
			_rend.material = _mat;
		}
	}

	private void OnLoadLevel(Levels level)
	{
		// Each level load restores the original material and clears the earned state.
		_hasStat = false;
		_hasNewMat = false;
		_rend.material = _initMat;
	}
}
