/*
 * Spawns enemies of one type on a timer: the first after _appearTime plus _seperateTime, then one
 * every _seperateTime until TotalEnemies is reached. InitTD must run before Start or Stop, since
 * both use its timer.
 */
using UnityEngine;

[System.Serializable]
public class EnemySpawner {
	public EnemyType _enemyType;

	public float _appearTime, _seperateTime = 30;

	[SerializeField]
	private int _totalEnemies = 1;
	public int TotalEnemies {
		get {
			// Counts above one are scaled by the wave multiplier and rounded up, e.g. 3 at 1.5
			// gives 5, while 1 stays 1.
			return _totalEnemies > 1 ? Mathf.CeilToInt((float)_totalEnemies * EnemyManager.WaveDifficultyMultiplier) : _totalEnemies;
		}
	}

	private int _amountSpawned;

	private TimeDelayPlayer _td;

	private bool _isStopped;

	public void InitTD(GameObject parent) {
		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(DelayComplete, parent);
	}

	public void Start() {
		_isStopped = false;
		_amountSpawned = 0;
		if(TotalEnemies > 0) {
			_td.StartDelay(_appearTime + _seperateTime);
		}
	}

	public void Stop() {
		_td.StopDelay();
		_isStopped = true;
	}

	private void DelayComplete() {

		// Stop sets this flag, so a callback that still fires spawns nothing.
		if(!_isStopped) {
			Abstract_Enemy e = EnemyFactory.Instance.GetEnemy(_enemyType);
			e.Warp();

			e.Reset();

			_amountSpawned++;
			if(_amountSpawned < TotalEnemies) {
				_td.StartDelay(_seperateTime);
			}
		}
	}

}
