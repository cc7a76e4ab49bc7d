using UnityEngine;

public class Game : MonoBehaviour {
  //Camera for background of scene
  public Camera _camGame;
  //Black overlay for transition into next scene
  public LoadScreen _loadScreen;
  //Player object to spawn
  public PlayerBehaviour _playerObject;
  public UIPlayer _playerUI;

  /// <summary>
  /// Static, so it survives scene loads and reflects the most recent InitObjects.
  /// </summary>
  private static bool _playerSpawned = false;

  #region Monobehavior Callbacks
  void Awake() {
    //Set FPS of game
    Application.targetFrameRate = 60;

    //Fullscreen to false gives borderless window, and does not switch resolutions (on standalone)
    Screen.fullScreen = false;

    //Init skill/items menu singleton
    MenuSkill.Init();

    Messenger<Levels>.AddListener(Messages.LOAD_LEVEL, OnLoadLevel);
  }
  void Start() {
    //Spawn player/enemies if not spawned from menu
    InitObjects();
  }
  void OnDestroy() {
    Messenger<Levels>.RemoveListener(Messages.LOAD_LEVEL, OnLoadLevel);
  }
  /// <summary>
  /// Per-level reset: bullets, spawns, unpause and speeds. It is skipped while quitting so nothing
  /// spawns during exit.
  /// </summary>
  void OnLevelWasLoaded() {
    if(!UserData.IsQuitting) {
      _playerObject.InitBullets();
      InitObjects();

      GameDelta.ForcePause(false);
      GameDelta.InitAllSpeeds();
    }
  }
  /// <summary>
  /// Focus loss and app pause both route here; the state check makes repeated calls no-ops.
  /// </summary>
  void OnApplicationFocus(bool focus) {
    PauseGame(!focus);
  }
  void OnApplicationPause(bool pause) {
    PauseGame(pause);
  }
  #endregion

  private void PauseGame(bool pause) {
    if(GameDelta.g_isPaused != pause) {
      // Each transition into pause freezes time and saves user data, so going to the background
      // persists progress.
      if(pause) {
        GameDelta.Pause(true);
        Time.timeScale = 0;
        UserData.Instance.SaveData();

      } else {
        Time.timeScale = 1;
      }
    }
  }

  private void OnLoadLevel(Levels level) {
    _loadScreen.LoadLevel(level);
  }

  private void InitObjects() {
    //Player, put this first (for bosses that target the player)
    GameObject player = GameObject.Find("_SpawnPoint");
    // A scene without a spawn point gets no player and reports PlayerSpawned as false.
    if(player != null) {
      _playerSpawned = true;
      SpawnPlayer(player.transform);
    } else {
      _playerSpawned = false;
    }

    //Enemies (after player)
    GameObject enemyManager = GameObject.Find("_EnemyManager");
    // Unity's object bool check: a scene without this object simply starts no waves.
    if(enemyManager) {
      enemyManager.GetComponent<EnemyManager>().StartWaves();
    }

  }

  private void SpawnPlayer(Transform pos) {
    PlayerBehaviour player = Instantiate(_playerObject, pos.position, pos.rotation) as PlayerBehaviour;
    player.transform.name = "Player";
    // The player receives this Game's transform.
    player.PlayerStart(transform);

    //Setup UI callbacks
    UIPlayer ui = Instantiate(_playerUI) as UIPlayer;
    // The UI instance is bound to the player spawned just above.
    ui.Init( player );
  }

  public static bool PlayerSpawned {
    get {
      return _playerSpawned;
    }
  }
}
