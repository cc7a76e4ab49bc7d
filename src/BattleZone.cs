/*
 * Gates a run of fights: anything entering the trigger starts this zone's spawners and locks the
 * player view. Once as many kills arrive as the spawners' combined total, the next zone is
 * switched on and the view is unlocked to the right. Only the zone marked first stays active after
 * Start, so zones are armed one after another.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D), typeof(Rigidbody2D))]
public class BattleZone : MonoBehaviour {
	[SerializeField]
	private BattleZone _nextBattleZone;
	[SerializeField]
	private EnemySpawner[] _spawners;
	[SerializeField]
	private bool _isFirstZone;

	private int _enemiesKilled;
	private int _totalEnemies;

	private void Awake() {
		for (int i = 0; i < _spawners.Length; i++) {
			_spawners[i].InitTD(TimerManager.TimerManagerGO);
		}
	}

	private void Start() {
		if (!_isFirstZone) {
			gameObject.SetActive(false);
		}
	}

	private void OnTriggerEnter2D(Collider2D col) {
		// Listening starts before the object is disabled, and the static Messenger keeps calling
		// OnEnemyKilled while this zone is inactive.
		Messenger<Abstract_Enemy>.AddListener(Messages.ENEMY_KILLED, OnEnemyKilled);
		_enemiesKilled = 0;
		_totalEnemies = 0;
		gameObject.SetActive(false);
		PlayerView.LockPlayerView();

		for (int i = 0; i < _spawners.Length; i++) {
			_totalEnemies += _spawners[i].TotalEnemies;
			_spawners[i].Start();
		}
	}

	void OnEnemyKilled(Abstract_Enemy enemy) {
		// Every ENEMY_KILLED broadcast counts, whichever spawner the enemy came from.
		_enemiesKilled++;

		if (_enemiesKilled >= _totalEnemies) {
			Messenger<Abstract_Enemy>.RemoveListener(Messages.ENEMY_KILLED, OnEnemyKilled);
			if (_nextBattleZone != null) {
				_nextBattleZone.gameObject.SetActive(true);
				PlayerView.UnlockPlayerView(LockDirection.Right, .2f);
			} else {
				Debug.Log("End Game");
			}
		}
	}
}
