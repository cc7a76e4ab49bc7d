/*
 * Plays a random clip from one of three arrays when its Hitable_Obj resets, dies or takes damage,
 * subscribing only to events whose arrays are non-empty.
 */
using UnityEngine;

public class Hitable_ObjSFX : MonoBehaviour
{
	public Hitable_Obj _obj;
	public AudioClipMidevik[] _auSpawn;
	public AudioClipMidevik[] _auDispose;
	public AudioClipMidevik[] _auDmg;

	public bool _dontPlayDmgOnPoison;
	public bool _mustHaveAppeared=true;
	public bool _playDmgOnDeath=true;

	void Awake ()
	{
		if (_obj==null)
		{
			_obj = GetComponent<Hitable_Obj>();
		}

		if (_auSpawn.Length>0)
		{
			_obj.OnObjectReset+=OnObjReset;
		}
		if (_auDispose.Length>0)
		{
			_obj.OnObjectDisposed+=OnObjDisposed;
		}
		if (_auDmg.Length>0)
		{
			_obj.OnObjectDamaged+=OnDmg;
		}
	}

	void OnDestroy()
	{
		if (_obj!=null)
		{
			if (_auSpawn.Length>0)
			{
				_obj.OnObjectReset-=OnObjReset;
			}
			if (_auDispose.Length>0)
			{
				_obj.OnObjectDisposed-=OnObjDisposed;
			}
			if (_auDmg.Length>0)
			{
				_obj.OnObjectDamaged-=OnDmg;
			}
		}
	}

	void OnObjReset()
	{
		PlaySound(_auSpawn);
	}

	void OnObjDisposed()
	{
		PlaySound(_auDispose);
	}

	void OnDmg(int dmg,Vector3 pos, PopTextType ptype)
	{
		if (!_dontPlayDmgOnPoison || ptype!=PopTextType.Poison)
		{
			// Hitable_Obj raises the damage event before subtracting, so health minus dmg is the
			// health left after this hit.
			if (_playDmgOnDeath || _obj.g_currentHealth-dmg>0)//only play if not dead!
				PlaySound(_auDmg);
		}
	}

	void PlaySound(AudioClipMidevik[] au)
	{
		// Sounds stay silent until the object has first come into view, unless _mustHaveAppeared
		// is off.
		if (_obj.HasAppearedOnce || !_mustHaveAppeared)//wait only the first time
			SoundManager.Instance.PlaySound(au[Random.Range(0,au.Length)]);
	}
}
