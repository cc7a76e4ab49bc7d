/*
 * Captures every chest's starting pose in Awake. When the UI countdown starts, it shuffles either
 * the regular or, after a treasure map this level, the bonus chests and drops each at a stored
 * pose slot. It also records the wave of the first boss kill in a static field, which
 * WaveBonusCount turns into the wave offset ChestReward uses to scale rare chances.
 */
using UnityEngine;

public class ChestRewardManager : MonoBehaviour
{
	[SerializeField]
	private ChestReward[] _rewards;
	[SerializeField]
	private ChestReward[] _bonusRewards;

	private bool _hasTreasureMap;
	private Vector3[] _initPos; 
	private Quaternion[] _initRot; 

	private Vector3[] _initPosBonus; 
	private Quaternion[] _initRotBonus; 

	private static int _firstBossWaveNum;
	private static bool _firstBossComplete = false;

	private void Awake()
	{
		_hasTreasureMap = false;
		// The statics are reset per manager, so WaveBonusCount counts from wave 0 until the first
		// boss dies.
		_firstBossWaveNum=0;
		_firstBossComplete = false;
		_initPos=new Vector3[_rewards.Length];
		_initRot = new Quaternion[_rewards.Length];

		_initPosBonus = new Vector3[_bonusRewards.Length];
		_initRotBonus = new Quaternion[_bonusRewards.Length];
		for(int i=0;i<_rewards.Length;i++)
		{
			_initPos[i] = _rewards[i].transform.position;
			_initRot[i] = _rewards[i].transform.rotation;
		}

		for (int i = 0; i < _bonusRewards.Length; i++)
		{
			_initPosBonus[i] = _bonusRewards[i].transform.position;
			_initRotBonus[i] = _bonusRewards[i].transform.rotation;
		}

		Messenger<float>.AddListener(Messages.START_UI_COUNTDOWN, OnDropRewards);
		Messenger.AddListener(Messages.BOSS_KILLED, OnBossKilled);
		Messenger<Levels>.AddListener(Messages.LOAD_LEVEL, OnLvlLoaded);
		StatBonus.AddStatChangeListener(StatType.TreasureMap,OnGetTreasureMap);
	}

	private void OnBossKilled()
	{
		if (!_firstBossComplete)
		{
			_firstBossWaveNum = EnemyManager.WaveNum;
			_firstBossComplete = true;
			// This handler runs only once; OnDestroy removes it only when it is still subscribed.
			Messenger.RemoveListener(Messages.BOSS_KILLED, OnBossKilled);
		}
	}

	private void OnDestroy()
	{
		Messenger<Levels>.RemoveListener(Messages.LOAD_LEVEL, OnLvlLoaded);
		if (!_firstBossComplete)
			Messenger.RemoveListener(Messages.BOSS_KILLED, OnBossKilled);
		Messenger<float>.RemoveListener(Messages.START_UI_COUNTDOWN, OnDropRewards);
		StatBonus.RemoveStatChangeListener(StatType.TreasureMap,OnGetTreasureMap);
	}

	private void OnLvlLoaded(Levels level)
	{
		_hasTreasureMap = false;
	}

	private void OnGetTreasureMap(int val,int id)
	{
		_hasTreasureMap=true;
		if(EnemyWaveManager.RewardsAvailable)
		{
			// The int Random.Range excludes its max, so this picks one of the last two bonus
			// chests, for example index 3 or 4 of five. It assumes at least two.
			int index=Random.Range(_bonusRewards.Length-2,_bonusRewards.Length);

			_bonusRewards[index].DropChest(_initPosBonus[index],_initRotBonus[index]);
		}
	}

	private void OnDropRewards(float timer)
	{
		DropRewards();
	}

	private void DropRewards()
	{
		if(!_hasTreasureMap)
		{		
			// Poses stay indexed by the original order, so shuffling the chests changes which
			// chest lands at which pose.
			Shuffle(_rewards);
			
			for(int i=0;i<_rewards.Length;i++)
			{
				_rewards[i].DropChest(_initPos[i],_initRot[i]);
			}
		}
		else
		{
			Shuffle (_bonusRewards);
			for (int i = 0; i < _bonusRewards.Length; i++)
			{
				_bonusRewards[i].DropChest(_initPosBonus[i],_initRotBonus[i]);
			}
		}
	}
	
	private void Shuffle(ChestReward[] rewards)
	{
		for (int t = rewards.Length - 1; t > 0; t--)
		{
			// r ranges over 0 to t-1, so slot t always takes an element from below it. With three
			// chests, the last slot always gets one of the first two.
			int r = Random.Range(0,t);
			ChestReward tmp =rewards[t];
			rewards[t] = rewards[r];
			rewards[r] = tmp;
		}
	}

	public static int WaveBonusCount
	{
		get
		{
			// For example, a first boss on wave 5 and current wave 12 give 7.
			return EnemyManager.WaveNum - _firstBossWaveNum;
		}
	}

}
