/*
 * Forces a garbage collection whenever an enemy wave starts and whenever the game pauses, but not
 * when it unpauses.
 */
using UnityEngine;
using System;

public class GarbageCollectOnWaveStart : MonoBehaviour {
	
	void Awake() {
		Messenger<int>.AddListener(Messages.ENEMY_WAVE_STARTED, OnWaveStart);
		GameDelta.OnPaused += OnGamePause;
	}
	
	void OnDestroy() {
		Messenger<int>.RemoveListener(Messages.ENEMY_WAVE_STARTED, OnWaveStart);
		GameDelta.OnPaused -= OnGamePause;
	}
	
	void OnGamePause(bool pause) {
		if(pause == true) {
			GC.Collect();
		}
	}
	
	void OnWaveStart(int wave) {
		GC.Collect();
	}
}
