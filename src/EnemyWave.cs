/*
 * Runs one group of spawners. StartWave bumps the global wave number, sums the spawners' totals
 * and starts a 1.25-second delay, after which the spawners start unless a player death stopped
 * them. Kills are counted while the wave is enabled, and reaching the total disables the wave and
 * reports to its listener.
 */
using UnityEngine;

public class EnemyWave : MonoBehaviour {
	public const float START_DELAY = 1.25f;

	public EnemySpawner[] _enemyList;

	/// <summary>
	/// Static, so every EnemyWave shares one total; StartWave overwrites it and ENEMIES_ADDED
	/// raises it.
	/// </summary>
	private static int _totalEnemies = 0;
	private int _enemiesKilled;

	private IWaveListener _waveListener;
	private TimeDelayPlayer _tdDelay;
	private bool _stopped = true;

	private void Awake() {
		_tdDelay = TimerManager.AddTimerCallBack<TimeDelayPlayer>(DelayComplete, gameObject);
		for (int i = 0; i < _enemyList.Length; i++) {
			_enemyList[i].InitTD(gameObject);
		}
	}

	void OnEnable() {
		StopTimeDelays();
		_enemiesKilled = 0;
		Messenger<Abstract_Enemy>.AddListener(Messages.ENEMY_KILLED, EnemyKilled);
		Messenger<int>.AddListener(Messages.ENEMIES_ADDED, OnEnemyAdded);

		Messenger.AddListener(Messages.PLAYER_DEATH, StopTimeDelays);
	}


	void OnDisable() {
		Messenger<Abstract_Enemy>.RemoveListener(Messages.ENEMY_KILLED, EnemyKilled);
		Messenger<int>.RemoveListener(Messages.ENEMIES_ADDED, OnEnemyAdded);
		Messenger.RemoveListener(Messages.PLAYER_DEATH, StopTimeDelays);
	}

	void StopTimeDelays() {
		_stopped = true;
		_tdDelay.StopDelay();
		for (int i = 0; i < _enemyList.Length; i++) {
			_enemyList[i].Stop();
		}
	}

	void OnEnemyAdded(int amnt) {
		// Spawners of 3 and 4 give 7; adding 2 means 9 kills are needed.
		_totalEnemies += amnt;
	}

	void EnemyKilled(Abstract_Enemy enemy) {
		_enemiesKilled++;

		if (_enemiesKilled >= _totalEnemies) {
			gameObject.SetActive(false);
			_waveListener.WaveComplete();
		}
	}

	public static int TotalEnemies {
		get {
			return _totalEnemies;
		}
	}

	public void StartWave(IWaveListener mWave) {
		EnemyManager.WaveNum++;
		_waveListener = mWave;

		int total = 0;
		for (int i = 0; i < _enemyList.Length; i++) {
			total += _enemyList[i].TotalEnemies;
		}
		_totalEnemies = total;
		_stopped = false;
		_tdDelay.StartDelay(START_DELAY);
	}

	void DelayComplete() {
		// PLAYER_DEATH sets _stopped during the delay, so the spawners never start for a dead
		// player.
		if (!_stopped) {
			_waveListener.WaveStarted();
			for (int i = 0; i < _enemyList.Length; i++) {
				_enemyList[i].Start();
			}
		}
	}
}
