/*
 * Holds one player slot's save data in a single persistent object. This covers int and string
 * options indexed by enum, total and best game stats, per-creature stats and unlock flags kept in
 * a FamiliarHolder, item unlock statuses, cash and attributes. The first Instance read caches
 * shader property IDs, sets the ObscuredPrefs key and runs Init, which loads the slot. Every
 * stored key ends with the selected slot number, so changing PlayerSelected saves the old slot and
 * loads the new one. Options, strings and totals reach storage on level load, on quit or on
 * explicit saves, while creature, item and unlock changes are written to prefs as they happen.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class UserData : MonoBehaviour
{
    /// <summary>
    /// These values are compared with the stored "v_d", "v_r" and "v_rs" keys in CheckSPVersion;
    /// changing one triggers that reset on the next check.
    /// </summary>
    private const int V_DEL = 4;
    private const int V_RESET = 2;
    private const int V_RESET_SCORES = -1;

    public const int LEVEL_BONUS = 5;
    public const int LEVEL_BONUS_QTY = 5;
    /// <summary>
    /// These stay 0 until Instance is first read, so shader code must not use them before then.
    /// </summary>
    public static int DAMAGE_STATUS;
    public static int DAMAGE_PERCENT;
    public static int ALPHA;
    public static int FLASH;
    public static int COLOR;

    private static UserData _instance;

    /// <summary>
    /// Set on quit so that OnDestroy skips its cleanup while the application shuts down.
    /// </summary>
    private static bool _isQuitting = false;

    public static bool IsQuitting { get { return _isQuitting; } }

    /// <summary>
    /// The arrays below are indexed by (int) of the enum value, which holds only while the enum
    /// members run 0..N-1 without gaps.
    /// </summary>
    private static readonly int NUM_OPTIONS = System.Enum.GetNames(typeof(DataOptions)).Length;
    private static readonly int NUM_OPTIONS_STRING = System.Enum.GetNames(typeof(DataString)).Length;

    public static event System.Action OnAppQuit;
    public static event System.Action<GameStatType, int> OnNewHighStat;
    public static event System.Action OnCashUpdated;
    public static event System.Action OnResetSkillAttributes;
    public static event System.Action OnDataLoaded;
    public static event System.Action OnDataErased;

    /// <summary>
    /// One multicast delegate per option. The arrays are static, so listeners survive player
    /// switches and can be added before the instance exists.
    /// </summary>
    private static System.Action[] OnOptionChanged = new System.Action[NUM_OPTIONS];
    private static System.Action[] OnOptionStringChanged = new System.Action[NUM_OPTIONS_STRING];

    private static ObscuredInt[] _options = new ObscuredInt[NUM_OPTIONS];
    private static ObscuredString[] _strOptions = new ObscuredString[NUM_OPTIONS_STRING];

    private int _playerSelected;
    /// <summary>
    /// Cash is kept within 0.._maxCash by the Cash setter. LoadTotalAttributes resets it to 0, and
    /// no shown code writes it to prefs.
    /// </summary>
    private int _cash;
    private int _maxCash;

    private GameStats _totalStats;
    private GameStats _bestStats;
    /// <summary>
    /// Index of the creature holding each overall best, by stat index. LoadData sets every entry to
    /// -1 until a creature's loaded score raises the best.
    /// </summary>
    private int[] _bestStatsDragonNum;
    private Dictionary<int, ItemUnlockedStatus> _itemsUnlocked;

    private StatBonus _skillAttributes = new StatBonus();
    private StatBonus _totalAttributes = new StatBonus();

    private FamiliarHolder _familiars;

    static public UserData Instance
    {
        get
        {
            if (_instance == null)
            {
                DAMAGE_STATUS = Shader.PropertyToID("_DamageStatus");
                DAMAGE_PERCENT = Shader.PropertyToID("_DamagePercent");
                ALPHA = Shader.PropertyToID("_Alpha");
                COLOR = Shader.PropertyToID("_Color");
                FLASH = Shader.PropertyToID("_Flash");

                // The key must be in place before Init, because Init's first step reads from
                // ObscuredPrefs.
                ObscuredPrefs.SetNewCryptoKey((Resources.Load("ItemUserData") as GameObject).GetComponent<TextMesh>().text);

                _instance = (new GameObject("User data")).AddComponent<UserData>();
                _instance.Init();
                // Keeps the data object across scene loads, so the instance is created once per
                // run.
                DontDestroyOnLoad(_instance);
            }

            return _instance;
        }
    }

    private void OnDestroy()
    {
        if (_instance != null && !_isQuitting)
        {
            // Cleanup happens only outside shutdown; during quit, OnApplicationQuit has already
            // saved.
            Messenger<Levels>.RemoveListener(Messages.LEVEL_LOAD_START, OnLoadLevel);
            PlayerGameStats.OnPlayerStats -= SaveDragonScore;
            Destroy(_instance.gameObject);
        }
    }

    void OnApplicationQuit()
    {
        // Listeners run before the flag is set and before the final save, so they can still change
        // data that gets written.
        if (OnAppQuit != null) OnAppQuit();
            _isQuitting = true;
        SaveData();
    }

    private void Init()
    {
        // The slot must be read first, since every key LoadData builds ends with it. The stat
        // containers are allocated before LoadData because LoadData writes into them.
        _playerSelected = ObscuredPrefs.GetInt("PlayerSelected", 0);

        _totalStats = new GameStats();
        _bestStats = new GameStats();
        _bestStatsDragonNum = new int[GameStats.NUM_STATS];

        LoadData();

        Messenger<Levels>.AddListener(Messages.LEVEL_LOAD_START, OnLoadLevel);
        PlayerGameStats.OnPlayerStats += SaveDragonScore;
    }
    private void OnLoadLevel(Levels level)
    {
        SaveData();
    }

    /// <summary>
    /// Rebuilds all in-memory state for the current slot from prefs; keys that are missing read as
    /// 0 or an empty string. Options go through OptionSet without writing back, so values come out
    /// clamped at 0 and listeners fire only for options whose value changed. The FamiliarHolder is
    /// created once and then reused across reloads.
    /// </summary>
    public void LoadData()
    {
        if (_familiars == null)
        {
            _familiars = (Instantiate(Resources.Load("FamiliarHolder")) as GameObject).GetComponent<FamiliarHolder>();
            _familiars.Init();
            DontDestroyOnLoad(_familiars);
        }

        for (int i = 0; i < _options.Length; ++i)
        {
            DataOptions o = (DataOptions)i;
            OptionSet(o, ObscuredPrefs.GetInt(GetPlayerDataOptions(o), 0), false);
        }
        for (int i = 0; i < _strOptions.Length; ++i)
        {
            DataString s = (DataString)i;
            OptionStringSet(s, ObscuredPrefs.GetString(GetPlayerDataString(s), string.Empty));
        }

        for (int i = 0; i < GameStats.NUM_STATS; ++i)
        {
            _totalStats.SetStat((GameStatType)i, ObscuredPrefs.GetInt("GTS_" + _playerSelected + ((GameStatType)i).ToString()));
            _bestStatsDragonNum[i] = -1;
        }
        // Bests are cleared here and rebuilt by LoadDragons from the per-creature records, so this
        // reset must come before that call.
        _bestStats.Reset();

        LoadDragons();

        LoadAllItemStatus();

        if(OnDataLoaded != null) OnDataLoaded();
    }
    /// <summary>
    /// Writes only options, strings and totals, then flushes. Creature stats, unlocks and item
    /// statuses were already written to prefs when they changed, and this Save flushes them too.
    /// </summary>
    public void SaveData()
    {
        ObscuredPrefs.SetInt("PlayerSelected", _playerSelected);

        for (int i = 0; i < _options.Length; ++i)
        {
            ObscuredPrefs.SetInt(GetPlayerDataOptions((DataOptions)i), _options[i]);
        }
        for (int i = 0; i < _strOptions.Length; ++i)
        {
            ObscuredPrefs.SetString(GetPlayerDataString((DataString)i), _strOptions[i]);
        }

        for (int i = 0; i < GameStats.NUM_STATS; ++i)
        {
            ObscuredPrefs.SetInt("GTS_" + _playerSelected + ((GameStatType)i).ToString(), _totalStats.GetStat((GameStatType)i));
        }

        ObscuredPrefs.Save();
    }

    /// <summary>
    /// A missing key reads as the current constant, so a fresh install triggers nothing. If v_d
    /// differs, all prefs are wiped, reloaded and stamped, and skills are reset. Otherwise v_r and
    /// v_rs are checked on their own. The result is true only when skill attributes were reset;
    /// erasing scores alone returns false. Example: a stored v_d of 3 against V_DEL 4 wipes
    /// everything and returns true.
    /// </summary>
    public bool CheckSPVersion()
    {
        bool reset = false;
        if (ObscuredPrefs.GetInt("v_d", V_DEL) != V_DEL)
        {
            ObscuredPrefs.DeleteAll();
            LoadData();

            ResetSkillAttributes();
            ObscuredPrefs.SetInt("v_d", V_DEL);
            ObscuredPrefs.SetInt("v_r", V_RESET);
            reset = true;
        }
        else
        {
            if (ObscuredPrefs.GetInt("v_r", V_RESET) != V_RESET)
            {
                ResetSkillAttributes();
                ObscuredPrefs.SetInt("v_r", V_RESET);
                reset = true;
            }

            if (ObscuredPrefs.GetInt("v_rs", V_RESET_SCORES) != V_RESET_SCORES)
            {
                EraseScores();
                LoadData();
                ObscuredPrefs.SetInt("v_rs", V_RESET_SCORES);
            }
        }

        return reset;
    }

    /// <summary>
    /// Zeroes the slot, clears the attributes, reloads from the now-zeroed prefs and flushes to
    /// storage.
    /// </summary>
    public void ResetData()
    {
        EraseDataPlayer();

        ResetAttributes();
        LoadData();
        SaveData();
    }

    private void EraseDataPlayer()
    {
        // Each value is zeroed both in memory, which fires that option's listeners, and in prefs.
        for (int i = 0; i < _options.Length; ++i)
        {
            DataOptions o = (DataOptions)i;
            OptionSet(o, 0, false);
            ObscuredPrefs.SetInt(GetPlayerDataOptions(o), 0);
        }
        for (int i = 0; i < _strOptions.Length; ++i)
        {
            DataString s = (DataString)i;
            OptionStringSet(s, string.Empty);
            ObscuredPrefs.SetString(GetPlayerDataString(s), string.Empty);
        }

        EraseScores();

        Drop_Spell[] drops = DropFactory.Instance.AllDrops;
        if (_itemsUnlocked == null) _itemsUnlocked = new Dictionary<int, ItemUnlockedStatus>(drops.Length);
        for (int i = 0; i < drops.Length; ++i)
        {
            SaveItemUnlocked(drops[i].Spell.SpellID, ItemUnlockedStatus.Locked);
        }

        if (OnDataErased != null) OnDataErased();
    }

    /// <summary>
    /// Zeroes the totals, the bests and every creature's stats, and locks every creature.
    /// LoadDragons later unlocks creature 0 again when the data is reloaded.
    /// </summary>
    private void EraseScores()
    {
        for (int i = 0; i < GameStats.NUM_STATS; ++i)
        {
            ObscuredPrefs.SetInt("GTS_" + _playerSelected + ((GameStatType)i).ToString(), 0);
        }
        _totalStats.Reset();

        _bestStats.Reset();

        for (int dn = 0; dn < _familiars.Familiars.Length; ++dn)
        {
            for (int s = 0; s < GameStats.NUM_STATS; ++s)
            {
                GameStatType stat = (GameStatType)s;

                SaveDragonStat(stat, dn, 0);
                SetGameStat(GSTSort.Best, stat, 0, dn);
                SetGameStat(GSTSort.Total, stat, 0, dn);
            }
            ObscuredPrefs.SetInt("DUL_" + dn + _playerSelected, 0);
            _familiars.SetDragonUnlocked(dn, false);
        }
    }

    /// <summary>
    /// The key is the enum member name followed by the slot, so Level for slot 2 becomes "Level2".
    /// GetPlayerOption and GetPlayerOptionString build the same keys.
    /// </summary>
    private string GetPlayerDataOptions(DataOptions o)
    {
        return o.ToString() + _playerSelected;
    }
    private string GetPlayerDataString(DataString o)
    {
        return o.ToString() + _playerSelected;
    }

    /// <summary>
    /// Skill points are the level plus 4 per full LEVEL_BONUS levels, plus 4 more once the level is
    /// above 0. At level 12 that is 12 + 2*4 + 4 = 24, and at level 0 it is 0. The new value is set
    /// in memory only.
    /// </summary>
    public void ResetSkillAttributes()
    {
        ResetAttributes();

        int level = GetOptionValue(DataOptions.Level);

        int points = Mathf.FloorToInt((float)level / (float)LEVEL_BONUS);
        OptionSet(DataOptions.SkillPoints, level + points * 4 + ((level > 0) ? 4 : 0), false);

        if (OnResetSkillAttributes != null) OnResetSkillAttributes();
    }

    public void SaveAttributeLevel(string att, int level)
    {
        ObscuredPrefs.SetInt(att + _playerSelected, level);
    }
    public int LoadAttributeLevel(string att)
    {
        return ObscuredPrefs.GetInt(att + _playerSelected, 0);
    }

    private void ResetAttributes()
    {
        _totalAttributes.ResetItemAttributes();
        _skillAttributes.ResetItemAttributes();
    }
    /// <summary>
    /// Rebuilds the totals from the skill attributes and takes the cash cap from MaxGoldCap. It
    /// must run before Cash is set, or the setter clamps against the previous cap, which starts at
    /// 0.
    /// </summary>
    public void LoadTotalAttributes()
    {
        _cash = 0;
        _totalAttributes.ResetItemAttributes();
        _totalAttributes.AddItemAttributes(_skillAttributes);
        _maxCash = _totalAttributes.GetStat(StatType.MaxGoldCap).Value;
    }

    /// <summary>
    /// Per-creature stats are read from keys "DS_" + stat index + creature + slot; stat 2 for
    /// creature 1 in slot 0 is "DS_210". The overall best is raised only by a strictly higher
    /// score, so on a tie the earlier creature keeps it. Creature 0 always ends up unlocked, and it
    /// becomes the starting creature when it had to be unlocked here.
    /// </summary>
    private void LoadDragons()
    {
        _familiars.Reset();

        int numDragons = _familiars.Familiars.Length;
        for (int i = 0; i < numDragons; ++i)
        {
            for (int s = 0; s < GameStats.NUM_STATS; ++s)
            {
                GameStatType stat = (GameStatType)s;
                int score = LoadDragonStat(stat, i, _playerSelected);

                _familiars.SetStat(stat, i, score);

                if (GetGameStat(GSTSort.Best, stat) < score)
                    SetGameStat(GSTSort.Best, stat, score, i);
            }
            _familiars.SetDragonUnlocked(i, ObscuredPrefs.GetInt("DUL_" + i + _playerSelected, 0) != 0);
        }
        if (!CheckDragonUnlocked(0))
        {
            UnlockDragon(0);

            StartingDragon = 0;
        }
    }
    /// <summary>
    /// Returns 0 for a locked creature, whatever is stored for it.
    /// </summary>
    public int GetDragonStat(GameStatType stat, int dragonNum)
    {
        int score = 0;
        if (CheckDragonUnlocked(dragonNum))
        {
            score = _familiars.GetStat(stat, dragonNum);
        }
        return score;
    }
    public PlayerFamiliar GetFamiliar(int dragonNum)
    {
        // A locked creature falls back to creature 0.
        int dn = 0;
        if (CheckDragonUnlocked(dragonNum)) dn = dragonNum;
        return _familiars.Familiars[dn];
    }
    public void UnlockDragon(int dragonNum)
    {
        if (!CheckDragonUnlocked(dragonNum))
        {
            _familiars.SetDragonUnlocked(dragonNum, true);
            // Written to prefs straight away but only flushed by a later Save or SaveData.
            ObscuredPrefs.SetInt("DUL_" + dragonNum + _playerSelected, 1);
        }
    }
    public bool CheckDragonUnlocked(int dragonNum)
    {
        return _familiars.CheckDragonUnlocked(dragonNum);
    }
    /// <summary>
    /// Totals are added for every stat of the run (a game, and a death if it ended in one: the run
    /// holds the creature's running count of those), but per-creature and overall bests change only
    /// when beaten. Runs with a locked selected creature are ignored.
    /// </summary>
    private void SaveDragonScore(PlayerGameStats stats)
    {
        // This reads the raw stored option rather than StartingDragon, so the run is dropped
        // instead of being credited to creature 0.
        int dragonNum = _options[(int)DataOptions.StartingDragon];
        if (CheckDragonUnlocked(dragonNum))
        {
            for (int i = 0; i < GameStats.NUM_STATS; ++i)
            {
                GameStatType stat = (GameStatType)i;
                if (_familiars.GetStat(stat, dragonNum) < stats.GetStat(stat))
                {
                    int score = stats.GetStat(stat);
                    SaveDragonStat(stat, dragonNum, score);

                    if (score > GetGameStat(GSTSort.Best, stat))
                    {
                        SetGameStat(GSTSort.Best, stat, score, dragonNum);
                        _bestStatsDragonNum[i] = dragonNum;

                        // Only a new Waves record updates BestDragon and raises
                        // OnNewHighStat.
                        if (stat == GameStatType.Waves)
                        {
                            OptionSet(DataOptions.BestDragon, dragonNum, false);
                            if (OnNewHighStat != null) OnNewHighStat(stat, score);
                        }
                    }
                }
                // A run that reports GamesPlayed 7 adds 1 to the total, while other stats such as
                // Waves add their full value.
                AddGameStat(GSTSort.Total, stat, (stat == GameStatType.GamesPlayed || stat == GameStatType.Deaths) ? Mathf.Min(stats.GetStat(stat), 1) : stats.GetStat(stat));
            }
        }
    }
    private void SaveDragonStat(GameStatType dragonStat, int dragonNum, int stat)
    {
        _familiars.SetStat(dragonStat, dragonNum, stat);
        // The key is the same one LoadDragonStat reads; the in-memory and stored values are kept
        // in step.
        ObscuredPrefs.SetInt("DS_" + (int)dragonStat + dragonNum + _playerSelected, stat);
    }
    public int LoadDragonStat(GameStatType dragonStat, int dragonNum, int player)
    {
        return ObscuredPrefs.GetInt("DS_" + (int)dragonStat + dragonNum + player, 0);
    }

    /// <summary>
    /// The getter returns 0 when the stored creature is locked. The setter writes the array
    /// directly, so it skips OptionSet's clamp, change check, listeners and write.
    /// </summary>
    public int StartingDragon
    {
        get
        {
            int dragonNum = _options[(int)DataOptions.StartingDragon];
            if (!CheckDragonUnlocked(dragonNum)) dragonNum = 0;
            return dragonNum;
        }
        set
        {
            _options[(int)DataOptions.StartingDragon] = value;
        }
    }

    /// <summary>
    /// A dragonNum inside the creature range returns that creature's record whatever the sort.
    /// Otherwise Average divides the total by the sum of the creatures' GamesPlayed values: 250
    /// over 3 + 4 = 7 games gives 35.7, rounded to 36, or 0 with no games. AverageDragons takes the
    /// mean of the creature values, so 10, 20 and 40 give 23, and CumulBestDragons takes their sum.
    /// Best and Total read the overall containers, and any other sort returns 0.
    /// </summary>
    public int GetGameStat(GSTSort sort, GameStatType stat, int dragonNum = -1)
    {
        int score = 0;
        if (dragonNum < 0 || dragonNum >= _familiars.Familiars.Length)
        {
            switch (sort)
            {
                case GSTSort.Average:
                    int games = 0;
                    for (int i = 0; i < _familiars.Familiars.Length; ++i)
                        games += _familiars.GetStat(GameStatType.GamesPlayed, i);

                    if (games > 0)
                        score = Mathf.RoundToInt((float)_totalStats.GetStat(stat) / (float)games);
                    break;

                case GSTSort.AverageDragons:
                    for (int i = 0; i < _familiars.Familiars.Length; ++i)
                    {
                        score += _familiars.GetStat(stat, i);
                    }
                    score = Mathf.RoundToInt((float)score / (float)_familiars.Familiars.Length);
                    break;

                case GSTSort.CumulBestDragons:
                    for (int i = 0; i < _familiars.Familiars.Length; ++i)
                    {
                        score += _familiars.GetStat(stat, i);
                    }
                    break;

                case GSTSort.Best:
                    score = _bestStats.GetStat(stat);
                    break;

                case GSTSort.Total:
                    score = _totalStats.GetStat(stat);
                    break;
            }
        }
        else
        {
            score = _familiars.GetStat(stat, dragonNum);
        }
        return score;
    }

    /// <summary>
    /// Only Best and Total are stored; Best also records which creature holds the value, and other
    /// sorts are ignored.
    /// </summary>
    private void SetGameStat(GSTSort sort, GameStatType stat, int value, int dragonNum)
    {
        switch (sort)
        {
            case GSTSort.Best:
                _bestStats.SetStat(stat, value);
                _bestStatsDragonNum[(int)stat] = dragonNum;
                break;

            case GSTSort.Total:
                _totalStats.SetStat(stat, value);
                break;
        }
    }
    private void AddGameStat(GSTSort sort, GameStatType stat, int amnt)
    {
        switch (sort)
        {
            case GSTSort.Best:
                _bestStats.AddStat(stat, amnt);
                break;

            case GSTSort.Total:
                _totalStats.AddStat(stat, amnt);
                break;
        }
    }
    /// <summary>
    /// Returns -1 when no creature's stat has raised the best since the last load.
    /// </summary>
    public int GetBestDragonByStat(GameStatType stat)
    {
        return _bestStatsDragonNum[(int)stat];
    }


    /// <summary>
    /// The values are set in memory only and are stored by the next SaveData.
    /// </summary>
    public void SaveLeaderboardInfo(string lb, string pw)
    {
        OptionStringSet(DataString.LastLeaderboard, lb);
        OptionStringSet(DataString.LastLeaderboardPass, pw);
    }
    public string LastLeaderboard
    {
        get
        {
            return _strOptions[(int)DataString.LastLeaderboard];
        }
    }
    public string LeaderboardPassword
    {
        get
        {
            return _strOptions[(int)DataString.LastLeaderboardPass];
        }
    }

    public static void AddOptionListener(DataOptions option, System.Action callback)
    {
        OnOptionChanged[(int)option] += callback;
    }
    public static void RemoveOptionListener(DataOptions option, System.Action callback)
    {
        OnOptionChanged[(int)option] -= callback;
    }
    public int GetOptionValue(DataOptions option)
    {
        return _options[(int)option];
    }
    /// <summary>
    /// This goes through OptionSet, so the result is clamped: a value of 3 plus -5 becomes 0.
    /// </summary>
    public void OptionAdd(DataOptions option, int addVal, bool writeImmediate = false)
    {
        OptionSet(option, _options[(int)option] + addVal, writeImmediate);
    }
    /// <summary>
    /// Negative values become 0. An unchanged value does nothing: no listener and no write.
    /// writeImmediate sets the pref but does not flush, so Save is still needed.
    /// </summary>
    public void OptionSet(DataOptions option, int newVal, bool writeImmediate = false)
    {
        if (newVal < 0) newVal = 0;

        if (newVal != _options[(int)option])
        {
            _options[(int)option] = newVal;

            if (OnOptionChanged[(int)option] != null)
            {
                OnOptionChanged[(int)option]();
            }

            if (writeImmediate)
            {
                ObscuredPrefs.SetInt(GetPlayerDataOptions(option), newVal);
            }
        }
    }
    public static void AddOptionStringListener(DataString option, System.Action callback)
    {
        OnOptionStringChanged[(int)option] += callback;
    }
    public static void RemoveOptionStringListener(DataString option, System.Action callback)
    {
        OnOptionStringChanged[(int)option] -= callback;
    }
    public static void Save()
    {
        ObscuredPrefs.Save();
    }

    public string GetOptionStringValue(DataString option)
    {
        return _strOptions[(int)option];
    }
    /// <summary>
    /// There is no change check, so listeners fire on every call, including during LoadData.
    /// </summary>
    public void OptionStringSet(DataString option, string newVal)
    {
        _strOptions[(int)option] = newVal;

        if (OnOptionStringChanged[(int)option] != null)
        {
            OnOptionStringChanged[(int)option]();
        }
    }
    public bool IsPlayerCreated
    {
        get { return !string.IsNullOrEmpty(GetOptionStringValue(DataString.PlayerName)); }
    }

    /// <summary>
    /// The order matters: the current slot is saved under its old number before the switch, and the
    /// new slot is then loaded under the new one.
    /// </summary>
    public int PlayerSelected
    {
        get { return _playerSelected; }

        set
        {
            if (value != _playerSelected)
            {
                SaveData();

                _playerSelected = value;

                LoadData();
            }
        }
    }

    public int Cash
    {
        // The value is clamped to 0.._maxCash; with a cap of 500, setting 620 stores 500 and
        // setting -10 stores 0. The event fires even when the value does not change.
        set
        {
            _cash = value;
            if (_cash < 0) _cash = 0;
            else if (_cash > _maxCash) _cash = _maxCash;

            if (OnCashUpdated != null) OnCashUpdated();
        }
        get
        {
            return _cash;
        }
    }

    public FamiliarHolder FamiliarHolder {
        get { return _familiars; }
    }
    public string GetPlayerOptionString(int playerNum, DataString ds)
    {
        // The current slot is read from memory, which can hold unsaved changes; other slots are
        // read from prefs with the same key format.
        if (playerNum == _playerSelected) return _strOptions[(int)ds];
        else return ObscuredPrefs.GetString(ds.ToString() + playerNum, string.Empty);
    }
    public int GetPlayerOption(int playerNum, DataOptions options)
    {
        if (playerNum == _playerSelected) return _options[(int)options];
        else return ObscuredPrefs.GetInt(options.ToString() + playerNum, 0);
    }

    private const string KEY_ITEM_STATUS = "IS_";

    /// <summary>
    /// Each drop's status is read from "IS_" + spell ID + slot, where a missing key gives status
    /// value 0. InitDrops runs only after the dictionary is filled.
    /// </summary>
    private void LoadAllItemStatus()
    {
        Drop_Spell[] drops = DropFactory.Instance.AllDrops;
        if (_itemsUnlocked == null) _itemsUnlocked = new Dictionary<int, ItemUnlockedStatus>(drops.Length);
        for (int i = 0; i < drops.Length; ++i)
        {
            int id = drops[i].Spell.SpellID;
            _itemsUnlocked[id] = (ItemUnlockedStatus)ObscuredPrefs.GetInt(KEY_ITEM_STATUS + id + _playerSelected);
        }
        DropFactory.Instance.InitDrops();
    }
    /// <summary>
    /// itemId must already be in the dictionary, since the Dictionary indexer throws for a missing
    /// key. The pref is written only when the status changes.
    /// </summary>
    public void SaveItemUnlocked(int itemId, ItemUnlockedStatus unlocked)
    {
        int newVal = (int)unlocked;
        if ((int)(_itemsUnlocked[itemId]) != newVal)
        {
            _itemsUnlocked[itemId] = unlocked;
            ObscuredPrefs.SetInt(KEY_ITEM_STATUS + itemId + _playerSelected, newVal);
        }
    }
    public ItemUnlockedStatus CheckItemUnlocked(int itemNum)
    {
        return _itemsUnlocked[itemNum];
    }
    public StatBonus SkillAttributes { get { return _skillAttributes; } }
    public StatBonus TotalAttributes { get { return _totalAttributes; } }
}
