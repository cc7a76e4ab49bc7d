/*
 * Offers a rewarded video ad whose reward is a drop chosen from the player's last run and stored
 * in user data. After each run, OnPlayerStats picks a drop type from the wave count and stores it
 * as unearned. Watching the ad to the end marks it earned. The next time a player instance
 * appears, an earned reward is spawned at this object's starting position after a one-second
 * delay, and the stored reward is then cleared. State is held in static fields, and the object
 * persists across scene loads.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class GameAds : MonoBehaviour
{
    private const string VIDEO_AD = "rewardedVideo";
    private static ShowOptions _showResult;
    private static ShowOptions _showOptions;
    private static bool _isInit = false;

    private static bool _hasInstance = false;
    private static bool _adsInitialized = false;

    public string _androidAppStoreID = "YOUR_UNITY_ADS_GAME_ID";
    public bool _testMode = true;

    private static Vector2 _initPos;

    private static Drop_Spell _reward;
    private static TimeDelayPlayer _tdReward;

    private static GameAds _instance = null;

    private static bool _isPlayingAd = false;

    public static event Action<Drop_Spell, bool> OnRewardSet;
    public static event Action OnConnectionFailed;
    public static event Action OnInitFailed;

    void Awake()
    {
        // Only the first GameAds sets up the reward timer and the event subscriptions. Every
        // instance still calls InitAds, which reads the app ID and test mode from _instance.
        if (!_hasInstance)
        {
            _tdReward = TimerManager.AddTimerCallBack<TimeDelayPlayer>(delegate
            {
                // The delegate reads _reward when the timer fires, so it spawns whichever drop
                // OnPlayerStart stored last.
                GameObjectFactory.GetObjectInstance(_reward.gameObject, false).GetComponent<Drop>().Release(_initPos, new Vector2(1f, 0.01f), false);
            }, this.gameObject);

            _instance = this;
            _initPos = transform.position;
            GameObject.DontDestroyOnLoad(this.gameObject);

            UserData.OnDataLoaded += OnDataLoad;
            PlayerGameStats.OnPlayerStats += OnPlayerStats;
            PlayerBehaviour.OnPlayerInstanceSet += OnPlayerStart;

            _showOptions = new ShowOptions();
            _showOptions.resultCallback = AddCallbackHandler;

            _hasInstance = true;
        }

        InitAds();
    }

    void Start()
    {
        OnDataLoad();
    }

    void OnDestroy()
    {
        if (_hasInstance)
        {
            UserData.OnDataLoaded -= OnDataLoad;
            PlayerGameStats.OnPlayerStats -= OnPlayerStats;
            PlayerBehaviour.OnPlayerInstanceSet -= OnPlayerStart;
        }
    }

    private static void InitAds()
    {
        if (!_isInit)
        {
            // Initialization is tried only when the network is reachable and the platform is
            // supported. _isInit turns true only once an ad reports ready, so CheckAdReady repeats
            // this attempt on each call until then.
            if (Application.internetReachability != NetworkReachability.NotReachable && Advertisement.isSupported)
            {
                Advertisement.Initialize(_instance._androidAppStoreID, _instance._testMode);

                if (Advertisement.IsReady())
                {
                    _isInit = true;
                }
            }
            else
            {
                if (OnInitFailed != null)
                    OnInitFailed();
            }
        }
    }

    private void OnPlayerStart()
    {
        if (RewardType != DropType.None)
        {
            if (IsRewardEarned)
            {
                Drop_Spell drop = DropFactory.Instance.GetDropByID(RewardType, RewardID);
                _reward = drop;

                if (_reward != null)
                {
                    _tdReward.StartDelay(1);
                }
            }
        }

        // Runs whether or not a drop was spawned, so a stored reward is used or discarded once per
        // player start.
        SetReward(DropType.None, false);
    }

    private void OnDataLoad()
    {
        if (OnRewardSet != null)
            OnRewardSet(DropFactory.Instance.GetDropByID(RewardType, RewardID), IsRewardEarned);
    }

    private void OnPlayerStats(PlayerGameStats stats)
    {
        int wave = stats.GetStat(GameStatType.Waves);

        if (wave >= 5)
        {
            // Below wave 5 there is no reward. Waves 5–14 give Common about 67% of the time and
            // Rare otherwise. Waves 15–29 replace that with VeryRare about 20% and Rare otherwise.
            // Wave 30 and above give DragonEggs about 20%, VeryRare 60% and Uncommon 20%.
            DropType dType = (UnityEngine.Random.value > 0.33f) ? DropType.Common : DropType.Rare;
            if (wave >= 30)
            {
                float temp = UnityEngine.Random.value;
                if (temp > 0.8f)
                    dType = DropType.DragonEggs;
                else if (temp > 0.2f)
                    dType = DropType.VeryRare;
                else
                    dType = DropType.Uncommon;
            }
            else if (wave >= 15)
                dType = (UnityEngine.Random.value > 0.8f) ? DropType.VeryRare : DropType.Rare;


            SetReward(dType, false);
        }
        else
        {
            SetReward(DropType.None, false);
        }
    }

    public static void SetReward(DropType reward, bool earned)
    {
        // The earned flag is cleared before the new drop id and type are stored. When earned is
        // true, EarnReward sets the flag back to 1 and notifies listeners with the new drop.
        UserData.Instance.OptionSet(DataOptions.RewardEarned, 0, true);
        int id = DropFactory.Instance.GetDropID(reward);
        UserData.Instance.OptionSet(DataOptions.Reward, id, true);
        UserData.Instance.OptionSet(DataOptions.RewardType, (int)reward, true);

        if (earned)
            EarnReward();
        else if (OnRewardSet != null)
            OnRewardSet(DropFactory.Instance.GetDropByID(reward, id), false);

        UserData.Save();
    }

    public static void ShowAd()
    {
        if (!_isPlayingAd)
        {
            if (CheckAdReady())
            {
                // The game stays paused until AddCallbackHandler unpauses it and clears
                // _isPlayingAd, whatever the result. Any ShowAd call made before that callback
                // does nothing.
                GameDelta.Pause(true);

                Advertisement.Show(VIDEO_AD, _showOptions);

                _isPlayingAd = true;
            }
            else if (OnConnectionFailed != null)
                OnConnectionFailed();
        }
    }

    public static bool CheckAdReady()
    {
        InitAds();

        if (_isInit && Advertisement.IsReady(VIDEO_AD))
            return true;

        return false;
    }

    void AddCallbackHandler(ShowResult result)
    {
        GameDelta.Pause(false);

        // Only a finished view earns the reward; a skipped or failed one leaves it unearned.
        if (result == ShowResult.Finished)
        {
            EarnReward();
            UserData.Save();
        }

        _isPlayingAd = false;
    }

    private static void EarnReward()
    {
        if (OnRewardSet != null)
            OnRewardSet(DropFactory.Instance.GetDropByID(RewardType, RewardID), true);

        UserData.Instance.OptionSet(DataOptions.RewardEarned, 1, true);
    }

    /// <summary>
    /// These properties read user data on every access instead of caching, so they always reflect
    /// the last SetReward or EarnReward.
    /// </summary>
    private static bool IsRewardEarned
    {
        get { return UserData.Instance.GetOptionValue(DataOptions.RewardEarned) == 1; }
    }

    public static DropType RewardType
    {
        get { return (DropType)UserData.Instance.GetOptionValue(DataOptions.RewardType); }
    }

    private static int RewardID
    {
        get { return UserData.Instance.GetOptionValue(DataOptions.Reward); }
    }


}
