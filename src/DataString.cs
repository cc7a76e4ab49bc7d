/// <summary>
/// Names three string data keys, numbered 0 to 2 in declaration order.
/// </summary>
public enum DataString {
    PlayerName,
    LastLeaderboard,
    LastLeaderboardPass,
}
