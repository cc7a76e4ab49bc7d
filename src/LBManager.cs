/*
 * Talks to a remote leaderboard service through HTTP form posts. It can create a
 * password-protected board, post the player's best stats to it, and download the top entries in
 * one of several sort orders. Each operation runs as a coroutine on the lazily created,
 * scene-persistent Instance, is guarded by its own busy flag, and reports through static events
 * that carry a numeric status. Downloaded text is parsed into reused 20-slot GameStats lists, one
 * per sort order. A per-order stale flag lets repeated loads skip the network until a level load,
 * a player-data reload or a successful score post marks the order stale again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System;
using System.Text;

public class LBManager : MonoBehaviour
{
    public static event Action OnLeaderboardLoading;
    public static event Action<string, List<GameStats>> OnLeaderboardLoaded;
    public static event Action<string, List<GameStats>, int> OnLeaderboardFailed;

    public static event Action<int> OnAddLeaderboardFailed;
    public static event Action<int> OnAddLeaderboardConnect;

    public static event Action<int> OnAddPlayerToLBFailed;
    public static event Action<int> OnAddPlayerToLBConnect;

    // Version of the database implementation
    private const int VERSION_DB = 0;

    // Number of players requested for each leaderboard
    private const int SCORE_GET_QTY = 20;


    // web fields
    private const string FORM_VERSION = "FVersion";
    private const string FORM_BOARD = "FLeaderB";
    private const string FORM_PW = "FPass";
    private const string FORM_HASH = "FGameHash";
    private const string FORM_NAME = "FName";
    private const string FORM_BEST = "FBest";
    private const string FORM_DRAGON = "FDragon";
    private const string FORM_TOTAL = "FTotal";
    private const string FORM_SORT = "FSort";

    // web urls
    private const string URL_ADD = "https://scores.example/php/D_Game/DG_AddMobile.php";
    private const string URL_GET = "https://scores.example/php/D_Game/DG_GetMobile.php";
    private const string URL_CREATELB = "https://scores.example/php/D_Game/DG_CreateLBMobile.php";
    private WWW _www;

    private static bool _isConnectingLB = false;
    private static bool _isConnectingPlayer = false;
    private static bool _connectedToLB = false;
    private static bool _loadingLB = false;
    private static string _highscores = string.Empty;

    private static List<GameStats>[] _leaderBoardStats;
    private static LeaderSortOrder _order;

    private static bool[] _orderNeedRefresh;
    private static LBManager _leaderObj = null;

    /// <summary>
    /// Creating the instance also builds one list per LeaderSortOrder value, each holding
    /// SCORE_GET_QTY empty GameStats, and marks every order stale. Listeners therefore always
    /// receive a full-length list.
    /// </summary>
    public static LBManager Instance 
    {
        get 
        {
            if (_leaderObj == null)
            {
                _leaderObj = new GameObject("LeaderboardObj").AddComponent<LBManager>();
                DontDestroyOnLoad(_leaderObj);
                _connectedToLB = false;
                
                _leaderBoardStats = new List<GameStats>[Enum.GetNames(typeof(LeaderSortOrder)).Length];
                _orderNeedRefresh = new bool[_leaderBoardStats.Length];
                for (int i = 0; i < _leaderBoardStats.Length; i++)
                {
                    _orderNeedRefresh[i] = true;
                    _leaderBoardStats[i] = new List<GameStats>(SCORE_GET_QTY);
                    for (int j = 0; j < SCORE_GET_QTY; j++)
                    {
                        _leaderBoardStats[i].Add(new GameStats());
                    }
                }
            }
            return _leaderObj;
        }
    }


    void Awake()
    {
        Messenger<Levels>.AddListener(Messages.LEVEL_LOAD_START, OnNeedRefresh);
        UserData.OnDataLoaded += OnPlayerChange;
    }
    void OnDisable()
    {
        ClearWWW();
    }
    void OnDestroy()
    {
        Messenger<Levels>.RemoveListener(Messages.LEVEL_LOAD_START, OnNeedRefresh);
        UserData.OnDataLoaded -= OnPlayerChange;
    }

    private void OnPlayerChange()
    {
        ClearWWW();
        // New player data drops the connection and marks every cached order stale, so the next
        // display fetches fresh rows.
        _connectedToLB = false;
        OnNeedRefresh(Levels.Game);
    }

    public void OnNeedRefresh(Levels level)
    {
        for (int i = 0; i < _orderNeedRefresh.Length; i++)
            _orderNeedRefresh[i] = true;
    }

    public static bool ConnectedToLB { get { return _connectedToLB; } }

    /// <summary>
    /// Only checks that the device reports some network reachability, not that the server answers.
    /// </summary>
    private bool IsConnected()
    {
        bool connected = false;
        if (Application.internetReachability != NetworkReachability.NotReachable)
            connected = true;

        return connected;
    }

    public void AddLeaderboard(string name, string pw)
    {
        if (!_isConnectingLB)
        {
            ClearWWW();
            _isConnectingLB = true;
            Instance.StartCoroutine(AddLB(name, pw));
        }
    }

    public void AddPlayerToLeaderboard(string name, string pw)
    {
        if (!_isConnectingPlayer)
        {
            ClearWWW();
            _isConnectingPlayer = true;
            // The name and score values are read from user data here, so the post carries the
            // stats as they were at call time.
            Instance.StartCoroutine(AddPlayerToLB(name, pw, UserData.Instance.GetOptionStringValue(DataString.PlayerName), UserData.Instance.GetGameStat(GSTSort.Best, GameStatType.Waves, -1), UserData.Instance.GetBestDragonByStat(GameStatType.Waves), UserData.Instance.GetGameStat(GSTSort.CumulBestDragons, GameStatType.Waves, -1)));
        }
    }

    public void LoadLeaderboard(LeaderSortOrder order)
    {
        // While a load is running, the request is ignored and _order stays unchanged.
        if (!_loadingLB)
        {
            ClearWWW();
            _order = order;
            LoadLeaderboard();
        }
    }

    public void LoadLeaderboard()
    {
        if (!_loadingLB)
        {
            ClearWWW();
            _loadingLB = true;
            Instance.StartCoroutine(LoadLBPlayers(UserData.Instance.LastLeaderboard, UserData.Instance.LeaderboardPassword, (int)_order));
        }
    }

    private IEnumerator AddLB(string lbName, string lbpw)
    {
        bool connected = false;
        int connectStatus = 0;

        // connectStatus records how far the attempt got: 0 means offline, 1 means the name was
        // empty and 2 means the request failed. Once a response arrives, it takes the integer the
        // server returned. Only 3 saves the board credentials and marks the connection, but
        // connected is true for any response.
        if (IsConnected())
        {
            connectStatus++;
            WWWForm form = new WWWForm();

            if (!string.IsNullOrEmpty(lbName))
            {
                connectStatus++;
                // The password is not sent as typed: LBOptions.Options is appended to it and the
                // result goes out as a lowercase hex SHA-512 digest.
                string pw = GetHash(lbpw + LBOptions.Options);
                form.AddField(FORM_BOARD, lbName);
                form.AddField(FORM_PW, pw);

                _www = new WWW(URL_CREATELB, form);

                yield return _www;

                if (_www != null && string.IsNullOrEmpty(_www.error))
                {
                    connectStatus = CheckInt(_www.text);
                    if (connectStatus == 3)
                    {
                        UserData.Instance.SaveLeaderboardInfo(lbName, lbpw);
                        _connectedToLB = true;
                    }
                    connected = true;
                }
            }
        }

        _isConnectingLB = false;

        if (!connected)
        {
            if (OnAddLeaderboardFailed != null)
                OnAddLeaderboardFailed(connectStatus);
        }
        else if (OnAddLeaderboardConnect != null)
            OnAddLeaderboardConnect(connectStatus);
    }

    private IEnumerator LoadLBPlayers(string lb, string password, int order)
    {
        bool connected = false;
        int connectStatus = 0;

        // When this order is not stale, no request is made and the cached list is reported as
        // loaded. Otherwise the status marks the stage reached: 1 online, 2 board and hash
        // non-empty, 3 request created, 4 response parsed. On failure, listeners get the cached
        // list along with that stage.
        if (_orderNeedRefresh[order])
        {
            if (IsConnected())
            {
                connectStatus = 1;

                if (OnLeaderboardLoading != null)
                    OnLeaderboardLoading();

                _highscores = string.Empty;

                string pw = GetHash(password + LBOptions.Options);

                if (!string.IsNullOrEmpty(lb) && !string.IsNullOrEmpty(pw))
                {
                    connectStatus = 2;
                    WWWForm form = new WWWForm();
                    form.AddField(FORM_BOARD, lb);
                    form.AddField(FORM_PW, pw);
                    form.AddField(FORM_SORT, order);
                    using (WWW webObj = new WWW(URL_GET, form))
                    {
                        connectStatus = 3;
                        if (webObj != null)
                        {
                            yield return webObj;

                            if (webObj != null && string.IsNullOrEmpty(webObj.error))
                            {
                                _orderNeedRefresh[(int)_order] = false;
                                connectStatus = 4;
                                // The raw response is kept in _highscores for ToScoreArray, which
                                // parses it into the list for _order.
                                _highscores = webObj.text;
                                ToScoreArray();
                                connected = true;
                            }
                        }
                    }
                }
            }
        }
        else
            connected = true;

        _loadingLB = false;

        if (!connected)
        {
            if (OnLeaderboardFailed != null)
                OnLeaderboardFailed(lb, _leaderBoardStats[(int)_order], connectStatus);
        }
        else if (OnLeaderboardLoaded != null)
            OnLeaderboardLoaded(lb, _leaderBoardStats[(int)_order]);
    }

    private IEnumerator AddPlayerToLB(string lb, string pass, string player, int best, int dragon, int total)
    {
        bool success = false;
        int connectStatus = 0;
        if (IsConnected())
        {
            connectStatus = 1;
            if (!string.IsNullOrEmpty(lb))
            {
                connectStatus = 2;
                _highscores = string.Empty;
                // The integrity hash covers the board name, player name and the three numbers
                // joined as text, followed by LBOptions.GetData. For example, board "A", player
                // "B" with 10, 2 and 40 hashes "AB10240" followed by that string, so the form
                // fields must carry the same values.
                string hash = GetHash(lb + player + best + dragon + total + LBOptions.GetData);
                string pw = GetHash(pass + LBOptions.Options);
                if (!string.IsNullOrEmpty(pw) && !string.IsNullOrEmpty(hash))
                {
                    connectStatus = 3;
                    WWWForm form = new WWWForm();
                    form.AddField(FORM_VERSION, VERSION_DB);
                    form.AddField(FORM_BOARD, lb);
                    form.AddField(FORM_PW, pw);
                    form.AddField(FORM_HASH, hash);
                    form.AddField(FORM_NAME, player);
                    form.AddField(FORM_BEST, best);
                    form.AddField(FORM_DRAGON, dragon);
                    form.AddField(FORM_TOTAL, total);
                    using (WWW webObj = new WWW(URL_ADD, form))
                    {
                        if (webObj != null)
                        {
                            yield return webObj;

                            if (webObj != null && string.IsNullOrEmpty(webObj.error))
                            {
                                success = true;
                                // Success only means a response arrived; the server's integer
                                // decides the rest. A value of 3 marks every order stale, sets the
                                // connection and saves the credentials. The connect event fires
                                // for any returned status, and the failed event fires only when no
                                // response arrived.
                                connectStatus = CheckInt(webObj.text);
                                if (connectStatus == 3)
                                {
                                    OnNeedRefresh(Levels.Game);
                                    _connectedToLB = true;
                                    UserData.Instance.SaveLeaderboardInfo(lb, pass);
                                }
                                if (OnAddPlayerToLBConnect != null)
                                    OnAddPlayerToLBConnect(connectStatus);
                            }
                        }
                    }
                }
            }
        }

        _isConnectingPlayer = false;

        if (!success && OnAddPlayerToLBFailed != null)
            OnAddPlayerToLBFailed(connectStatus);
    }

    private void ClearWWW()
    {
        // Disposes only the request held in _www, which AddLB creates. The load and post
        // coroutines use their own using-scoped requests.
        if (_www != null)
        {
            _www.Dispose();
            _www = null;
        }
    }



    private static string GetHash(string v)
    {
        // ASCII encoding turns any non-ASCII character into '?' before hashing. The result is
        // always 128 lowercase hex characters.
        byte[] bytes = Encoding.ASCII.GetBytes(v);
        using (SHA512 sha = new SHA512Managed())
        {
            var checksum = sha.ComputeHash(bytes);
            StringBuilder hash = new StringBuilder();
            for (int i = 0; i < checksum.Length; i++)
            {
                hash.Append(String.Format("{0:x2}", checksum[i]));
            }
            return hash.ToString();
        }
    }

    private static string[] ToStringArray()
    {
        // Returns null when nothing was received. Otherwise it turns underscores back into spaces
        // and splits on newlines, dropping blank lines.
        if (_highscores == string.Empty)
            return null;

        _highscores = AddSpaces(_highscores);
        string[] returnVal = _highscores.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        
        return returnVal;
    }

    private static void ToScoreArray()
    {
        string[] strScores = ToStringArray();

        if (strScores == null)
            return;

        // strScores is a string version of _leaderBoardStats
        // each entry split by \n
        //     each sub category of "GameStat" split by the stat
        //    string = Name + '|' + Wave + '|' + dragon + '|' + items + '|' + version;

        int count = strScores.Length;
        // At most SCORE_GET_QTY rows are read; extra rows are ignored.
        if (count > SCORE_GET_QTY)
            count = SCORE_GET_QTY;

        int listIndex = (int)_order;

        for (int i = 0; i < count; i++)
        {
            string[] strScore = strScores[i].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            // A row with fewer than five fields is skipped, and its slot keeps what it held
            // before. Unparsable numbers become 0, and dragon indices outside the familiar array
            // fall back to 0. For example, "Ann|12|3|40|0" gives name Ann, 12 waves, dragon 3, 40
            // items and version 0.
            if (strScore != null && strScore.Length > 4)
            {
                int dragonNum = CheckInt(strScore[2]);
                if (dragonNum < 0 || dragonNum >= UserData.Instance.FamiliarHolder.Familiars.Length)
                    dragonNum = 0;
                _leaderBoardStats[listIndex][i].SetName(strScore[0]);
                _leaderBoardStats[listIndex][i].SetStat(GameStatType.Waves, CheckInt(strScore[1]));
                _leaderBoardStats[listIndex][i].SetDragon(dragonNum);
                _leaderBoardStats[listIndex][i].SetStat(GameStatType.Items, CheckInt(strScore[3]));
                _leaderBoardStats[listIndex][i].SetVersion(CheckInt(strScore[4]));
            }
        }
        // Slots past the received rows are reset. For example, 7 rows leave slots 7 through 19
        // reset.
        for (int i = count; i < SCORE_GET_QTY; i++)
        {
            _leaderBoardStats[listIndex][i].Reset();
        }
    }

    private static string Clean(string s)
    {
        s = s.Replace(" ", "_");
        s = s.Replace("/", string.Empty);
        s = s.Replace("|", string.Empty);
        return s;
    }
    private static string AddSpaces(string s)
    {
        s = s.Replace("_", " ");
        return s;
    }

    private static int CheckInt(string s)
    {
        // Returns 0 for null or non-numeric text, so error replies and bad fields read as 0.
        int x = 0;
        int.TryParse(s, out x);
        return x;
    }
}
