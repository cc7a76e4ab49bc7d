/*
 * Collects damage on a Hitable_Obj into one running total per pop-text type and shows each total
 * as a single popup. Every hit restarts that type's short timer, and the popup appears only after
 * DAMAGE_SHOW_DELAY seconds pass with no further hit of that type. Destroying the object flushes
 * every pending total at once.
 */
using UnityEngine;

[RequireComponent(typeof(Hitable_Obj))]
public class HitableObjDamagePopup : MonoBehaviour
{
	const float DAMAGE_SHOW_DELAY = 0.05f;

	int[] _totalDamageTypes;
	Vector3[] _lastPos;

	TimeDelayPlayer[] _tdShowDmg;

	void Awake ()
	{
        // There is one slot per pop-text type, indexed by the enum's integer value.
        _totalDamageTypes = new int[PopTextMgr.POPTEXT_TYPE_AMOUNT];
		_lastPos = new Vector3[PopTextMgr.POPTEXT_TYPE_AMOUNT];
		_tdShowDmg = new TimeDelayPlayer[PopTextMgr.POPTEXT_TYPE_AMOUNT];
        GetComponent<Hitable_Obj>().OnObjectDamaged += OnObjectDamaged;
		GetComponent<Hitable_Obj>().OnObjectDestroyed += ObjDestroyed;
	}

	void OnDestroy()
	{
		GetComponent<Hitable_Obj>().OnObjectDamaged -= OnObjectDamaged;
		GetComponent<Hitable_Obj>().OnObjectDestroyed -= ObjDestroyed;
	}

	void OnObjectDamaged(int dmg, Vector3 pos, PopTextType pType)
	{
		int index = (int)pType;
		// For example, hits of 3 and 5 arriving within 0.05 s add up to 8, which is shown once, at
		// the position of the later hit.
		_totalDamageTypes[index] += dmg;
		_lastPos[index] = pos;

		// Make sure TD exists
		if(_tdShowDmg[index] == null)
		{
			// Timers are created lazily, and each one captures its own type index.
			_tdShowDmg[index] = GetNewTD(index);
		}

		// Restart timer - should update if damaged hit always occurs
		_tdShowDmg[index].StartDelay(DAMAGE_SHOW_DELAY);
	}

	void ObjDestroyed()
	{
		for(int i = 0; i < _totalDamageTypes.Length; i++)
		{
			DelayComplete(i);
		}
	}

	void DelayComplete(int index)
	{
		// Zero totals are skipped, and a total is cleared after it is shown, so a flush on destroy
		// never repeats a popup that has already appeared.
		if (_totalDamageTypes[index] > 0)
		{
			PopTextMgr.Instance.PopText(_totalDamageTypes[index].ToString(), _lastPos[index], (PopTextType)index);
			_totalDamageTypes[index] = 0;
		}
	}

	TimeDelayPlayer GetNewTD(int index)
	{
		return TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => DelayComplete(index), gameObject);
	}
}
