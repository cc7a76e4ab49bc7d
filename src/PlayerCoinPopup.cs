/*
 * Sums cash pickups reported by the sibling PlayerBehaviour and, once the short timer set on each
 * pickup fires, pops one cash text with that sum at the last pickup position, then resets the sum.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerBehaviour))]
public class PlayerCoinPopup : MonoBehaviour 
{
	private const float COIN_SHOW_DELAY = .1f;

	private Vector3 _lastPos;
	private int _total;

	private TimeDelayPlayer _tDelayShowCoin;

	private void Awake()
	{
		_tDelayShowCoin = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => DelayComplete(), gameObject);

        GetComponent<PlayerBehaviour>().OnCashPickedUp += OnCashPickedUp;
	}

    private void OnDestroy()
    {
        if (GetComponent<Hitable_Obj>())
        {
            GetComponent<PlayerBehaviour>().OnCashPickedUp -= OnCashPickedUp;
        }
    }

	private void OnCashPickedUp(int qty, Vector3 pos)
	{
        _lastPos = pos;
        // Pickups that arrive before the callback add to the same total, so 5 and then 3 within
        // 0.1 s pop a single "8".
        _total += qty;
        _tDelayShowCoin.StartDelay(COIN_SHOW_DELAY);
	}

	private void DelayComplete()
	{
        PopTextMgr.Instance.PopText(_total.ToString(), _lastPos, PopTextType.Cash);
		_total = 0;
	}
}
