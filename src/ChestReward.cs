/*
 * Spawns one pooled Drop for a chest after a random delay, picked by chained chance rolls, and
 * releases it at the pose given to DropChest. A reroll message removes the live drop and rolls
 * again. The live drop is tracked through its disposed event, so the handler is detached exactly
 * once, either when the drop is disposed or when a new roll replaces it.
 */
using UnityEngine;
using CustomMidevik;

public class ChestReward: MonoBehaviour
{
	[SerializeField]
	private float _initChance = 0.2f;
	[SerializeField]
	private float _rareDropIncrement= 0.02f;
	[SerializeField]
	private float _rareDropMaxChance = 0.5f;
	[SerializeField]
	private float _healthDropChance = 0.2f;
	[SerializeField]
	private Drop _drop;
	[SerializeField]
	private Drop _uncommonDrop;
	[SerializeField]
	private Drop _rareDrop;
	[SerializeField]
	private Drop _healthDrop;
	[SerializeField]
	private Drop _magicDrop;
	[SerializeField]
	private MinMaxFloatValue _dropTime;
	private TimeDelayPlayer _tDelay;


	private float _rareDropChance;
	private Drop _lastDrop;
	private Vector3 _initPos;
	private Quaternion _initRot;
	private bool _hasDrop;

	private void Awake()
	{
		_tDelay = TimerManager.AddTimerCallBack<TimeDelayPlayer>(Drop,gameObject);
		Messenger.AddListener(Messages.REROLL, OnReroll);
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener(Messages.REROLL, OnReroll);
	}

	public void DropChest(Vector3 initPos, Quaternion initRot)
	{
		_initPos=initPos;
		_initRot=initRot;
		// The pose is stored first because the timer calls Drop later, after a delay drawn from
		// _dropTime.
		_tDelay.StartDelay(_dropTime.RandomValue);
	}

	private void OnReroll()
	{
		// Remove disposes the drop, which raises OnDropDisposed and clears _hasDrop before Drop
		// rolls again.
		if (_hasDrop)
		{
			//deallocate drop
			_lastDrop.Remove();
			Drop();
		}
	}

	private void OnDropDisposed(Drop drop)
	{
		_lastDrop.OnDropDisposed -= OnDropDisposed;
		_hasDrop = false;
	}

	private void Drop()
	{
		// The timer can fire while an earlier drop is still tracked; unhooking it keeps that
		// drop's later disposal from clearing _hasDrop for the new one.
		if (_hasDrop)
		{
			_lastDrop.OnDropDisposed -= OnDropDisposed;
			_hasDrop = false;
		}

		// The rare chance grows with waves since the first boss and is capped. With the defaults
		// and 10 bonus waves it is 0.2 + 0.02*10 = 0.4. Each later branch draws a fresh
		// Random.value, so rare needs a roll under 0.4/3 and uncommon under 0.4.
		_rareDropChance = _initChance + (_rareDropIncrement*ChestRewardManager.WaveBonusCount);
		if(_rareDropChance>_rareDropMaxChance)
			_rareDropChance=_rareDropMaxChance;

		// magic chest chance
		if (_magicDrop != null && (UserData.Instance.TotalAttributes.GetStat(StatType.MagicChestChance).Value > Random.Range(0,999)))
		{
			// The int Random.Range gives 0 to 998, so a stat value of 0 never picks the magic
			// drop.
			_lastDrop = GameObjectFactory.GetObjectInstance(_magicDrop.gameObject).GetComponent<Drop>();
		}
		else if(Random.value < _healthDropChance)
			_lastDrop= GameObjectFactory.GetObjectInstance(_healthDrop.gameObject).GetComponent<Drop>();
		else if(Random.value < _rareDropChance/3)
			_lastDrop = GameObjectFactory.GetObjectInstance(_rareDrop.gameObject).GetComponent<Drop>();
		else if(Random.value < _rareDropChance)
			_lastDrop = GameObjectFactory.GetObjectInstance(_uncommonDrop.gameObject).GetComponent<Drop>();
		else
			_lastDrop = GameObjectFactory.GetObjectInstance(_drop.gameObject).GetComponent<Drop>();

		_hasDrop = true;
		_lastDrop.transform.rotation = _initRot;
		_lastDrop.Release(_initPos,Vector2.zero,false);
		_lastDrop.OnDropDisposed += OnDropDisposed;
	}
}
