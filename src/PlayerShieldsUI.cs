/*
 * Shows a shield panel with a countdown bar for the player passed to SetPlayer. The first health
 * update while the panel is inactive shows it, fills the bar and starts a timer for the player's
 * ShieldInvincibilityTime. Update drains the bar as the timer completes. Health 0 or a shield
 * close hides the panel.
 */
using UnityEngine;

public class PlayerShieldsUI : MonoBehaviour {

    [SerializeField]
    GameObject _container;
    [SerializeField]
    UIProgressBar _countDownBar;
    [SerializeField]
    PlayerShieldsUIShields _shieldSprite;

    bool _active;

    PlayerBehaviour _obj;
    TimeDelayPlayer _tdPlayer;

    void Awake()
    {
        _tdPlayer = TimerManager.AddTimer<TimeDelayPlayer>(gameObject);
    }

    void OnDestroy()
    {
        // Unsubscribes only if SetPlayer was called.
        if (_obj != null)
        {
            _obj.g_shield.ShieldHealthUpdate -= OnShieldUpdate;
            _obj.g_shield.ShieldClose -= OnShieldClose;
        }        
    }

    void Start()
    {
        NGUITools.SetActive(_container, false);
    }

    void Update()
    {
        // Lerp(1, 0, p) is 1 - p, so a quarter of the timer gone leaves the bar at 0.75.
        _countDownBar.value = Mathf.Lerp(1, 0, _tdPlayer.g_percentComplete);
    }

    public void SetPlayer(PlayerBehaviour p)
    {
        _obj = p;
        _obj.g_shield.ShieldHealthUpdate += OnShieldUpdate;    //Register to shield updates
        _obj.g_shield.ShieldClose += OnShieldClose;
    }

    void OnShieldUpdate(int health)
    {
        if (!_active)
        {
            _countDownBar.value = 1;
            _active = true;
            NGUITools.SetActive(_container, true);
            _tdPlayer.StartDelay(_obj.ShieldInvincibilityTime);
        }

        // Fire styling depends on the FireShields stat being above 0.
        _shieldSprite.UpdateShields(health, _obj.g_totalAttributes.GetStat(StatType.FireShields).Value > 0);
        if (health == 0)
            OnShieldClose();
    }

    void OnShieldClose()
    {
        _active = false;
        NGUITools.SetActive(_container, false);
    }
}
