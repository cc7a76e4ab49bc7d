// The scenes and prefabs, built as a designer would in the Unity editor: the project's own classes with their serialized fields set, and blank art.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// What a game scene holds for the later areas to dress: its camera (tagged MainCamera, with
    /// GameCamera) and the player's spawn point.
    /// </summary>
    public class Level
    {
        public GameObject Camera;
        public GameObject SpawnPoint;
    }

    // Prefabs made once by Register; each scene's GameSpawner brings the first two in.
    private static Game _game;
    private static GameObject _prefabManager;
    private static readonly List<EnemyFactory.EType> _enemyTypes = new List<EnemyFactory.EType>();
    private static readonly List<EnemyWaveManager> _waveSets = new List<EnemyWaveManager>();

    public static readonly int Hitable = LayerMask.NameToLayer("HitableObject");
    public static readonly int DropLayer = LayerMask.NameToLayer("Drop");
    public static readonly int PlayerLayer = LayerMask.NameToLayer("Player");
    public static readonly int Gui = LayerMask.NameToLayer("GUI");

    public static void Register()
    {
        _enemyTypes.Clear();
        _waveSets.Clear();
        RegisterResources();
        _prefabManager = PrefabManager();
        _game = GamePrefab();

        Host.RegisterScene(Levels.Menu.ToString(), BuildMenu);
        Host.RegisterScene(Levels.Game.ToString(), BuildGame);
        // The levels are made before the calls: a partial method nobody implements drops its arguments too.
        Host.RegisterScene(Levels.Tutorial_1.ToString(), () => { Level level = GameLevel(); BuildTutorial1(level); });
        Host.RegisterScene(Levels.Tutorial_2.ToString(), () => { Level level = GameLevel(); BuildTutorial2(level); });
        Host.RegisterScene(Levels.ItemsMenu.ToString(), () => { GameObject ui = MenuLevel(); BuildItemsMenu(ui); });
        Host.RegisterScene(Levels.Game_Workscene.ToString(), () => { Level level = GameLevel(); BuildWorkscene(level); });
    }

    /// <summary>
    /// Every scene: the spawner that brings in the Game prefab and the prefab manager once a run.
    /// </summary>
    private static void Spawner()
    {
        Obj("GameSpawner").Add<GameSpawner>("_game", _game, "_gamePrefabManager", _prefabManager);
    }

    /// <summary>
    /// A menu scene: the spawner and a UI root, returned for the scene's buttons.
    /// </summary>
    private static GameObject MenuLevel()
    {
        Spawner();
        return Obj("MenuUI", null, 0, 0, Gui);
    }

    /// <summary>
    /// A scene the player plays in: the spawner, the game camera (tagged MainCamera) and the spawn
    /// point. The skill menu is loaded for the level, as its Store applies the bought skills.
    /// </summary>
    private static Level GameLevel()
    {
        Spawner();
        GameObject cam = Obj("Main Camera", null, 0f, 5f);
        cam.tag = "MainCamera";
        cam.Add<Camera>("orthographicSize", 6f);
        cam.Add<GameCamera>();
        Obj("SkillMenuLoader").Add<MiniMenuLoader>("_miniMenu", MiniMenu.SkillMenu);
        Level level = new Level { Camera = cam, SpawnPoint = Obj("_SpawnPoint", null, 0f, 0.5f) };
        DressLevel(level);
        return level;
    }

    #region Extension points: each later area implements its own in its own file

    // Prefabs, while Register runs (each is inert; add components and children as the editor would).
    static partial void AddDrops(Drop_Holder allDrops, GameObject prefabManager, PlayerBehaviour player, UIPlayer hud, List<EnemyFactory.EType> enemies);
    static partial void AddChests(Drop_Holder allDrops, GameObject prefabManager, UIPlayer hud, List<EnemyFactory.EType> enemies);
    static partial void AddDragonEggs(Drop_Holder allDrops, List<EnemyFactory.EType> enemies);
    static partial void AddLevelUp(UIPlayer hud, PlayerBehaviour player);
    static partial void AddDragons(List<PlayerFamiliar> familiars, GameObject dragonMenu);
    // EnemyFactory keeps one prefab per EnemyType (Ghost is the test level's): each area adds its own types.
    static partial void AddEnemies(List<EnemyFactory.EType> enemies, List<EnemyWaveManager> waveSets);
    static partial void AddTutorialEnemies(List<EnemyFactory.EType> enemies);
    static partial void AddWorksceneEnemies(List<EnemyFactory.EType> enemies);
    static partial void AddStore(GameObject skillMenu);
    static partial void AddStats(GameObject statsMenu);
    static partial void AddLeaderboards(GameObject leaderboardMenu, GameObject leaderboardSelectMenu);
    static partial void AddDeathMenu(UIPlayer hud, PlayerBehaviour player);
    static partial void AddAds(GameAds ads, UIPlayer hud);
    static partial void AddPresentation(Game game, GameObject prefabManager);

    // Scenes, at each load (objects made here wake once the builder returns).
    static partial void AddProfiles(GameObject menuUi);
    static partial void BuildTutorial1(Level level);
    static partial void BuildTutorial2(Level level);
    static partial void BuildWorkscene(Level level);
    static partial void BuildItemsMenu(GameObject menuUi);
    static partial void DressLevel(Level level);

    #endregion
}
