/*
 * Sequences one set of waves for EnemyManager: it starts a random normal wave, counts completions
 * up to _numWaves, then runs one random final wave if any exist. After the final wave it marks
 * rewards available and starts a 30-second UI countdown, and END_BOSS_CONTINUE finishes the set;
 * without a final wave, the set finishes at once. Endless sets restart instead of reporting up.
 */
using UnityEngine;

public class EnemyWaveManager : MonoBehaviour, IWaveListener {
	private const int MAX_WAIT_BOSS_CONTINUE = 30;

	public EnemyWave[] _plEnemyWaves;
	public EnemyWave[] _finalWave;
	public int _numWaves = 1;
	public bool _endless;

	private int _currentWaveNum;
	private IWaveListener _waveManager;
	private WaveState _state;
	enum WaveState {
		Enemy,
		FinalWave
	}

	private bool _canSkip = true;
	/// <summary>
	/// Static, so one flag is shared by every manager.
	/// </summary>
	private static bool _rewardsAvailable = false;
	public static bool RewardsAvailable {
		get {
			return _rewardsAvailable;
		}
	}

	private void Awake() {
		for (int i = 0; i < _plEnemyWaves.Length; i++) {
			GameObjectFactory.InitPooledObjects(_plEnemyWaves[i].gameObject);
		}

		for (int i = 0; i < _finalWave.Length; i++) {
			GameObjectFactory.InitPooledObjects(_finalWave[i].gameObject);
		}
	}

	void OnEnable() {
		_state = WaveState.Enemy;
		_currentWaveNum = 0;
		// Skipping opens only when the final wave completes, so the continue message cannot finish
		// the set while its waves still run.
		_canSkip = false;
		if (_finalWave.Length > 0) {
			Messenger.AddListener(Messages.END_BOSS_CONTINUE, SkipCountdown);
		}
	}

	void OnDisable() {
		if (_finalWave.Length > 0) {
			Messenger.RemoveListener(Messages.END_BOSS_CONTINUE, SkipCountdown);
		}
	}

	public void WaveStarted() {
		_waveManager.WaveStarted();
	}

	public void WaveComplete() {
		_currentWaveNum++;
		// With _numWaves 3, completions 1 and 2 start normal waves, completion 3 starts the final
		// wave, and completion 4 starts the countdown.
		if (_currentWaveNum < _numWaves) {
			StartWave(_plEnemyWaves);
		} else if (_finalWave.Length > 0 && _state == WaveState.Enemy) {
			_state = WaveState.FinalWave;
			StartWave(_finalWave);
		} else if (_state == WaveState.FinalWave) {
			_rewardsAvailable = true;
			_canSkip = true;
			Messenger<float>.Broadcast(Messages.START_UI_COUNTDOWN, MAX_WAIT_BOSS_CONTINUE);
		} else {
			FinalizeComplete();
		}
	}

	private void SkipCountdown() {
		if (_canSkip) {
			FinalizeComplete();
		}
	}

	private void FinalizeComplete() {
		_rewardsAvailable = false;
		_canSkip = false;
		if (_endless) {
			_currentWaveNum = 0;
			_state = WaveState.Enemy;
			StartWave(_plEnemyWaves);
		} else {
			gameObject.SetActive(false);
			_waveManager.WaveComplete();
		}
	}

	public void InitWaves(IWaveListener mWave) {
		_currentWaveNum = 0;
		_waveManager = mWave;
		
	}

	public void StartWave() {
		StartWave(_plEnemyWaves);
	}

	void StartWave(EnemyWave[] enemyWaves) {
		// Integer Random.Range excludes the upper bound, so any wave in the array can be picked;
		// the chosen prefab comes from the pool.
		int rand = Random.Range(0, enemyWaves.Length);
		GameObjectFactory.GetObjectInstance(enemyWaves[rand].gameObject, false).GetComponent<EnemyWave>().StartWave(this);
	}
}
