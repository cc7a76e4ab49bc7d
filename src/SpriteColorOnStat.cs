/*
 * Eases a sprite from its starting color to a new color when the chosen stat changes with a
 * matching id, then holds the new color. The timer drives Update's eased blend. Its completion
 * snaps to the final color and stops updates.
 */
using UnityEngine;

public class SpriteColorOnStat : MonoBehaviour 
{
    [SerializeField]
    private UISprite _sprite;

    [SerializeField]
    private StatType _stat;

    [SerializeField]
    private int _statId;

    [SerializeField]
    private Color _newColor;

    [SerializeField]
    private float _lerpTime = 0.5f;

    private TimeDelay _td;
    private Color _initColor;

    void Awake()
    {
        _td = TimerManager.AddTimerCallBack<TimeDelay>(OnLerpComplete, gameObject);
    }

    void Start()
    {
        // The start color is captured once; a later matching change restarts the blend from it,
        // not from the current color.
        _initColor = _sprite.color;
        StatBonus.AddStatChangeListener(_stat, OnGetStat);
        enabled = false;
    }

    void OnDestroy()
    {
        StatBonus.RemoveStatChangeListener(_stat, OnGetStat);
    }

    void OnGetStat(int value, int id)
    {
        if (_statId == id)
        {
            _td.StartDelay(_lerpTime);
            enabled = true;
        }
    }

    void Update()
    {
        // Ease-out over the timer's progress, so most of the color shift happens early.
        _sprite.color = Color.Lerp(_initColor, _newColor, EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, EaseType.EaseOut));
    }

    void OnLerpComplete()
    {
        _sprite.color = _newColor;
        enabled = false;
    }
}
