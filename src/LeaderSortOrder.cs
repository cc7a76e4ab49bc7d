/// <summary>
/// Two leaderboard sort orders: Best is 0 and Total is 1.
/// </summary>
public enum LeaderSortOrder {
    Best,
    Total
}
