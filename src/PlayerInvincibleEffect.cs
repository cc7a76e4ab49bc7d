/*
 * Handles two player protections: a flicker that blinks the child renderers for a set time, and a
 * pooled shield that absorbs hits. ActivateShields sets health to 1 + bonus and spawns a normal or
 * fire shield. HitShield breaks the current shield and spawns another while health remains.
 * CloseShields plays the closing animation and ends protection. While a shield is up, the
 * ShieldAdrenaline stat is added as a FireRate bonus recorded in _bonusFireRate, so it can later
 * be adjusted or removed by the exact amount. Events tell listeners of health, close and break.
 */
using UnityEngine;

public class PlayerInvincibleEffect : MonoBehaviour {

    public event System.Action<int> ShieldHealthUpdate;
    public event System.Action ShieldClose;
    public event System.Action ShieldBreak;

    const float FLICKER_SPEED = 0.09f;

    [SerializeField]
    GameObject _normalShields;
    [SerializeField]
    GameObject _fireShields;
    [SerializeField]
    GameObject _rootRenderer;

    Renderer[] _renderers;
    PlayerShields _shields;

    bool _isFlickering;
    bool _flickered;

    TimeDelayPlayer _tdFlicker;
    TimeDelayPlayer _tdFlickerEffect;

    bool _hasShield;
    bool _fireShield;
    int _health = 1;
    /// <summary>
    /// Cached in Awake and hides Component.transform for this class.
    /// </summary>
    new Transform transform;

    PlayerBehaviour _player;
    int _bonusFireRate;

	void Awake ()
    {
        transform = base.transform;

        _player = GetComponent<PlayerBehaviour>();

        StatBonus.AddStatChangeListener(StatType.ShieldAdrenaline, OnGetShieldAdrenaline);

        _tdFlicker = TimerManager.AddTimerCallBack<TimeDelayPlayer>(
        delegate()
        {
            StopFlicker();
        }, gameObject);

		_tdFlickerEffect = TimerManager.AddTimerCallBack<TimeDelayPlayer>(
		delegate()
		{
            Flicker();
		}, gameObject);

        GameObjectFactory.InitPooledObjects(_fireShields.gameObject);
        GameObjectFactory.InitPooledObjects(_normalShields.gameObject);

        GameDelta.OnPaused += OnGamePaused;
	}

    void OnDestroy()
    {
        GameDelta.OnPaused -= OnGamePaused;

        StatBonus.RemoveStatChangeListener(StatType.ShieldAdrenaline, OnGetShieldAdrenaline);
    }

    void Start()
    {
        // The renderer list exists only after Start; flicker and pause handling loop over it.
        _renderers = _rootRenderer.GetComponentsInChildren<Renderer>();
    }
	
    void OnGamePaused(bool pause)
    {
        // Pausing during a flicker shows the renderers and stops toggling; unpausing restarts
        // toggling through Flicker.
        if (_isFlickering)
        {
            if (pause)
            {
                EnableRenderers(true);
                _tdFlickerEffect.StopDelay();
            }
            else
                Flicker();
        }
    }

    void OnGetShieldAdrenaline(int amnt, int id)
    {
        if (_hasShield)
        {
            // Example: with a bonus of 0, a stat of 3 adds +3; if the stat then reaches 5, only +2
            // is added.
            int fireRate = _player.g_totalAttributes.GetStat(StatType.ShieldAdrenaline).Value;
            // Only the difference to the bonus already given is added, so the fire rate holds
            // the current stat value once.
            _player.AddStatBonus(StatType.FireRate, fireRate - _bonusFireRate, -1);
            _bonusFireRate = fireRate;
        }
    }

    /// <summary>
    /// Ignored while already flickering, so a second call does not extend the time.
    /// </summary>
    public void ActivateFlicker(float time)
    {
		if (!_isFlickering)
		{
			_isFlickering = true;
			EnableRenderers(false);
            // Two timers run: one toggles the renderers every FLICKER_SPEED, the other ends the
            // flicker after time.
            _tdFlickerEffect.StartDelay(FLICKER_SPEED);
            _tdFlicker.StartDelay(time);
		}
    }

    public void ActivateShields(int healthBonus, bool fireShield)
    {
        _fireShield = fireShield;
        // A healthBonus of 1 gives a shield that takes two hits.
        _health = 1 + healthBonus;

        // A shield that is still up is broken, with its break events, before the new one is
        // spawned.
        if (_hasShield)
            _shields.BreakShields();

        _shields = GetShield();

        _hasShield = true;
        _shields.PlayAnims(transform);

        int fireRate = _player.g_totalAttributes.GetStat(StatType.ShieldAdrenaline).Value;
        if(fireRate > 0)
        {
            // A bonus still given by a shield that was up is replaced, not added to.
            _player.AddStatBonus(StatType.FireRate, fireRate - _bonusFireRate, -1);
            _bonusFireRate = fireRate;
        }

        if (ShieldHealthUpdate != null)
            ShieldHealthUpdate(_health);
    }

    public void CloseShields()
    {
        if (_hasShield)
        {
            _shields.CloseShields();
            _hasShield = false;
            // Removes exactly the bonus that was added, returning fire rate to its level without
            // the shield.
            if(_bonusFireRate > 0)
            {
                _player.AddStatBonus(StatType.FireRate, -_bonusFireRate, -1);
                _bonusFireRate = 0;
            }

            if (ShieldClose != null)
                ShieldClose();
        }
    }

    public void HitShield()
    {
        if (_hasShield)
        {
            _shields.BreakShields();
            // Example with health 2: a hit leaves 1 and spawns a new shield; the next hit leaves
            // 0, clears the shield, removes the bonus and raises ShieldBreak. ShieldHealthUpdate
            // fires in both cases.
            _health--;
            if (_health > 0)
            {
                _shields = GetShield();
                _shields.PlayAnims(transform);
            }
            else
            {
                _hasShield = false;

                if (_bonusFireRate > 0)
                {
                    _player.AddStatBonus(StatType.FireRate, -_bonusFireRate, -1);
                    _bonusFireRate = 0;
                }

                if (ShieldBreak != null)
                    ShieldBreak();
            }

            if (ShieldHealthUpdate != null)
                ShieldHealthUpdate(_health);
        }
    }


    void Flicker()
    {
        
        // _flickered is true after the renderers were hidden, so each call flips them: shown after
        // a hide, hidden after a show.
        EnableRenderers(_flickered);
        _tdFlickerEffect.StartDelay(FLICKER_SPEED);
    }

    void StopFlicker()
    {
        if (_isFlickering)
        {
            _isFlickering = false;
            EnableRenderers(true);
            _tdFlickerEffect.StopDelay();
        }
    }

    void EnableRenderers(bool enable)
    {
        for (int i = 0, count = _renderers.Length; i < count; i++)
            _renderers[i].enabled = enable;

        _flickered = !enable;
    }

    /// <summary>
    /// The prefab is chosen by _fireShield, which ActivateShields sets.
    /// </summary>
    PlayerShields GetShield()
    {
        if (_fireShield)
            return GameObjectFactory.GetObjectInstance(_fireShields.gameObject, true).GetComponent<PlayerShields>();
        return GameObjectFactory.GetObjectInstance(_normalShields.gameObject, true).GetComponent<PlayerShields>();

    }

    public bool IsFlickering { get { return _isFlickering; } }
    public bool HasShield { get { return _hasShield; } }
}
