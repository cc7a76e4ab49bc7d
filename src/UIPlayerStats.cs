/*
 * Caches the PlayerGameStats component each time the static PlayerBehaviour instance event fires.
 * The subscription lives from Awake to OnDestroy.
 */
using UnityEngine;

public class UIPlayerStats : MonoBehaviour {
	PlayerGameStats _stats;

	void Awake() {
		PlayerBehaviour.OnPlayerInstanceSet += PlayerSet;
	}

	void OnDestroy() {
		PlayerBehaviour.OnPlayerInstanceSet -= PlayerSet;
	}

	void OnEnable() {
		if(_stats != null && PlayerBehaviour.Instance != null) {
		}
	}

	void PlayerSet() {
		_stats = PlayerBehaviour.Instance.GetComponent<PlayerGameStats>();
	}
}
