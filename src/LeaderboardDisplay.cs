/*
 * Fills a fixed set of leaderboard rows from LBManager events. When enabled while connected, it
 * posts a pending new best-wave score if there is one, or otherwise reloads the board. A
 * successful post or board creation (status 3) triggers a reload, and the two sort buttons request
 * their order. Rows with no data are shown in the clear color.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderboardDisplay : MonoBehaviour
{
    public UILabel _title;
    public LeaderboardPlayer[] _lPlayers;
    public Color _clearColor = Color.gray;

    public Button _sortBtnBest;
    public Button _sortBtnTotal;

    private bool _hasNewHighScore = false;

    void Awake()
    {
        _sortBtnBest.OnButtonPress = delegate(bool press)
        {
            if (press)
                OnSortOrder(LeaderSortOrder.Best);
        };
        _sortBtnTotal.OnButtonPress = delegate(bool press)
        {
            if (press)
                OnSortOrder(LeaderSortOrder.Total);
        };

        // Subscriptions last from Awake to OnDestroy, so events raised while the panel is disabled
        // still update its rows.
        LBManager.OnLeaderboardLoaded += OnLeaderboardLoaded;
        LBManager.OnLeaderboardFailed += OnLeaderboardFailed;
        LBManager.OnLeaderboardLoading += OnLeaderboardLoading;

        LBManager.OnAddPlayerToLBConnect += OnPlayerAddConnect;
        LBManager.OnAddLeaderboardConnect += OnLBAddConnect;

        UserData.OnNewHighStat += OnNewHighStat;

        for (int i = 0; i < _lPlayers.Length; i++)
        {
            _lPlayers[i].Clear(_clearColor);
        }
    }
    void OnDestroy()
    {
        LBManager.OnLeaderboardLoaded -= OnLeaderboardLoaded;
        LBManager.OnLeaderboardFailed -= OnLeaderboardFailed;
        LBManager.OnLeaderboardLoading -= OnLeaderboardLoading;

        LBManager.OnAddPlayerToLBConnect -= OnPlayerAddConnect;
        LBManager.OnAddLeaderboardConnect -= OnLBAddConnect;

        UserData.OnNewHighStat -= OnNewHighStat;
    }

    void OnEnable()
    {
        if (LBManager.ConnectedToLB)
        {
            if (_hasNewHighScore)
            {
                LBManager.Instance.AddPlayerToLeaderboard(UserData.Instance.LastLeaderboard, UserData.Instance.LeaderboardPassword);
                _hasNewHighScore = false;
            }
            else
                LBManager.Instance.LoadLeaderboard();
        }
    }

    private void OnNewHighStat(GameStatType gst, int amnt)
    {
        // Only a new wave record set while already connected raises the flag. The next enable
        // consumes it and posts instead of loading, because a status-3 post triggers its own
        // reload.
        if (gst == GameStatType.Waves && LBManager.ConnectedToLB)
            _hasNewHighScore = true;
    }

    private void OnSortOrder(LeaderSortOrder sortOrder)
    {
        LBManager.Instance.LoadLeaderboard(sortOrder);
    }

    private void OnLeaderboardLoaded(string lb, List<GameStats> gameStats)
    {
        _title.text = lb;
        // gameStats is indexed by the same i as the rows, so it needs at least as many entries as
        // there are rows; LBManager supplies 20.
        for (int i = 0; i < _lPlayers.Length; i++)
        {
            // gameStats.Count should == _lPlayers.Length

            _lPlayers[i].SetPosition(i + 1);

            if (gameStats[i].IsSet)
            {
                int dragonNum = gameStats[i].DragonNum;
                // The row background is the dragon's color, taken 75% of the way from black toward
                // it.
                _lPlayers[i].SetStats(gameStats[i], Color.Lerp(Color.black, FamiliarHolder.GetDragonColor(dragonNum), .75f));
            }
            else
            {
                _lPlayers[i].Clear(_clearColor);
            }
        }
    }
    private void OnLeaderboardFailed(string lb, List<GameStats> gameStats, int error)
    {
        // A failed load still shows the list it was given, so the last successful results or
        // cleared rows stay visible.
        _title.text = lb;
        OnLeaderboardLoaded(lb, gameStats);
    }

    private void OnLeaderboardLoading()
    {
        _title.text = "Loading...";
        for (int i = 0; i < _lPlayers.Length; i++)
        {
            _lPlayers[i].Clear(_clearColor);
        }
    }

    private void OnPlayerAddConnect(int status)
    {
        if (status == 3)
        {
            LBManager.Instance.LoadLeaderboard();
        }
    }
    private void OnLBAddConnect(int status)
    {
        if (status == 3)
        {
            LBManager.Instance.LoadLeaderboard();
        }
    }
}
