/*
 * Hands out pooled enemies by EnemyType. Awake files the inspector entries into an array indexed
 * by the enum's integer value, and the first Game level load pre-fills each prefab's pool. The
 * static flag survives scene reloads, so later factory instances skip that pre-fill.
 */
using UnityEngine;

public class EnemyFactory : MonoBehaviour {
	/// <summary>
	/// There is one slot per enum name; types with no entry keep a null slot.
	/// </summary>
	private static readonly int NUM_ENEMIES = System.Enum.GetNames(typeof(EnemyType)).Length;

	[SerializeField]
	private EType[] _enemies;

	private Abstract_Enemy[] _enemiesOrdered;

	private static EnemyFactory _instance;

	public static EnemyFactory Instance {
		get {
			return _instance;
		}
	}

	private static bool _enemiesSpawned = false;

	private void Awake() {
		_instance = this;
		if (!_enemiesSpawned) {
			Messenger<Levels>.AddListener(Messages.LEVEL_LOAD_START, OnLevelLoad);
		}
		_enemiesOrdered = new Abstract_Enemy[NUM_ENEMIES];

		for (int i = 0; i < _enemies.Length; i++) {
			_enemiesOrdered[(int)_enemies[i].EnemyType] = _enemies[i].Enemy;
		}
	}

	void OnLevelLoad(Levels level) {
		// Unsubscribes on the first load event, whatever the level; the flag is set only for Game.
		Messenger<Levels>.RemoveListener(Messages.LEVEL_LOAD_START, OnLevelLoad);
		if (level == Levels.Game) {
			for (int i = 0; i < _enemies.Length; i++) {
				if (_enemies[i].Enemy != null) {
					GameObjectFactory.ForceInitPooledObjects(_enemies[i].Enemy.gameObject, _enemies[i].InitInstances, true);
				}
			}
			_enemiesSpawned = true;
		}
	}

	public Abstract_Enemy GetEnemy(EnemyType et) {
		return GameObjectFactory.GetObjectInstance(_enemiesOrdered[(int)et].gameObject, true).GetComponent<Abstract_Enemy>();
	}

	[System.Serializable]
	public class EType {
		[SerializeField]
		private Abstract_Enemy _enemy;
		public Abstract_Enemy Enemy {
			get {
				return _enemy;
			}
		}

		[SerializeField]
		private EnemyType _eType;
		public EnemyType EnemyType {
			get {
				return _eType;
			}
		}

		[SerializeField]
		private int _initInstances = 5;
		public int InitInstances {
			get {
				return _initInstances;
			}
		}
	}
}
