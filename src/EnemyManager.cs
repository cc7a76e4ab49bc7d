/*
 * Runs the top of the wave chain: StartWaves resets the static counters and fires a zero-second
 * delay that pulls the current EnemyWaveManager from the pool and starts it. Each finished manager
 * reports WaveComplete here, which moves to the next entry until the list runs out.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour, IWaveListener {
	private const int ENEMY_SCALE_START = 40;
	private const float WAVE_DIFFICULTY_ADD = .075f;

	public EnemyWaveManager[] _pEnemyWaves;

	private static int _currentWaveNum;
	public static int WaveNum {
		get {
			return _currentWaveNum;
		}
		set {
			_currentWaveNum = value;
			// Past wave 40, each step adds 0.075: setting wave 41 gives 1.075 and 42 gives 1.15.
			// It is cumulative, so only StartWaves resets it.
			if (_currentWaveNum > ENEMY_SCALE_START) {
				_waveDifficultyMultiplier += WAVE_DIFFICULTY_ADD;
			}
		}
	}

	private static int _indexWaveMgr;

	private static float _waveDifficultyMultiplier = 1f;
	public static float WaveDifficultyMultiplier {
		get {
			return _waveDifficultyMultiplier;
		}
	}

	private static TimeDelay _td;

	private void Awake() {
		_td = TimerManager.AddTimerCallBack<TimeDelay>(() => {
			StartWave(GameObjectFactory.GetObjectInstance(
					_pEnemyWaves[_indexWaveMgr].gameObject, false).GetComponent<EnemyWaveManager>());
		}, gameObject);
		for (int i = 0; i < _pEnemyWaves.Length; i++) {
			GameObjectFactory.InitPooledObjects(_pEnemyWaves[i].gameObject);
		}
	}

	public void WaveStarted() {
		// Relayed up from EnemyWave through its manager; the number was already incremented by
		// EnemyWave.StartWave.
		Messenger<int>.Broadcast(Messages.ENEMY_WAVE_STARTED, _currentWaveNum);
	}

	public void WaveComplete() {
		if (_indexWaveMgr < _pEnemyWaves.Length - 1) {
			_indexWaveMgr++;
			StartWave(GameObjectFactory.GetObjectInstance(
					_pEnemyWaves[_indexWaveMgr].gameObject, false).GetComponent<EnemyWaveManager>());
		} else {
			Debug.Log("Finished");
		}
	}

	public void StartWaves() {
		_currentWaveNum = 0;
		_indexWaveMgr = 0;
		_waveDifficultyMultiplier = 1f;
		_td.StartDelay(0f);
	}

	void StartWave(EnemyWaveManager wave) {
		wave.InitWaves(this);
		wave.StartWave();
	}
}
