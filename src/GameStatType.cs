/// <summary>
/// Sixteen tracked game statistics, numbered 0 to 15; reordering renumbers every later value.
/// </summary>
public enum GameStatType {
    Waves,
    Kills,
    Cash,
    Items,
    NoDmgKillStreak,
    DamageTaken,
    GameTime,
    GamesPlayed,
    BulletFired,
    BulletHit,
    PowerShots,
    ChestsBought,
    Deaths,
    DragonsFound,
    GoldenEnemiesKilled,
    BossesKilled


}
