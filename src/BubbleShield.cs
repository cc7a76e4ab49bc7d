/*
 * Makes a shield object trail a target with damped spring motion, flash and shift toward
 * _targetColor as it loses health, and return a share of each hit it takes to the attacker.
 * SpawnBubble must run before the component is enabled: it sets the target, scale, leash distance
 * and health, then turns on LateUpdate, which reads _target every frame. Damage events from _obj
 * push the bubble away from the hit point and restart the flash timer. Disposal clears the user's
 * shield flag and raises OnBubbleBreak, and pausing switches the per-frame update off, back on
 * only if a target exists.
 */
using UnityEngine;
using System;

public class BubbleShield : MonoBehaviour
{
  public event Action OnBubbleBreak;
  /// <summary>
  /// Scales the user's width into a z offset, so the bubble sits at a smaller z than its target by
  /// width times 1.2.
  /// </summary>
  private const float WIDTH_OFFSET_ADJUST = 1.2f;
  public Hitable_Obj _obj;
  [SerializeField]
  private float _maxDistance = 5;
  [SerializeField]
  private float _dmgDamp = 1;
  public float _damp = .95f;
  public Color _targetColor;
  public float _flashAmount = .15f;
  public float _flashTime = .2f;

  private Transform _target;
  private Vector2 _velocity = Vector2.zero;
  private Color _initColor;
  private int _savedMaxHealth;
  private TimeDelayPlayer _tdFlash;
  private Transform transform;
  private int _reflectDamage;
  private Hitable_Obj _user;
  private float _newMaxDistance;
  private Vector3 _initSize;
  private float _widthOffset;

  private void Awake()
  {
    GameDelta.OnPaused += OnGamePaused;
    _obj.OnObjectDamaged += OnDamaged;
    _obj.OnObjectDisposed += OnBubbleDisposed;
    _tdFlash = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => {
      SetFlashColor(0);
    }, gameObject);
    transform = base.transform;
    _initSize = transform.localScale;
    _initColor = _obj.renderer.material.GetColor(UserData.COLOR);
    _obj.OnAttacker += OnAttacker;
    // Stays off until SpawnBubble supplies a target, because LateUpdate dereferences _target.
    enabled = false;
  }

  private void OnDestroy()
  {
    GameDelta.OnPaused -= OnGamePaused;
    _obj.OnObjectDamaged -= OnDamaged;
    _obj.OnObjectDisposed -= OnBubbleDisposed;
    _obj.OnAttacker -= OnAttacker;
  }

  private void LateUpdate()
  {
    if(_tdFlash.g_isRunning)
    {
      SetFlashColor((1 - _tdFlash.g_percentComplete) * _flashAmount);
    }
    Vector2 pos = (Vector2)transform.position;
    // Spring step: velocity gains the offset to the target scaled by delta time and is then
    // multiplied by _damp, so the bubble overshoots and settles; a 2 unit offset at a delta of
    // 0.02 adds 0.04 before damping.
    _velocity += ((Vector2)_target.position - pos) * GameDelta.g_playerDTime;
    _velocity *= _damp;
    pos += _velocity;
    // Leash: a position farther than _newMaxDistance is pulled back onto the circle of that radius
    // around the target, while the velocity is kept as it is.
    if(Vector2.Distance((Vector2)_target.position, pos) > _newMaxDistance)
    {
      pos = (Vector2)(_target.position + _newMaxDistance * Vector3.Normalize((Vector3)(pos - (Vector2)_target.position)));
    }
    transform.position = new Vector3(pos.x, pos.y, _target.position.z - _widthOffset);
  }

  private void OnGamePaused(bool pause)
  {
    // A bubble that was never spawned has no target and stays off.
    enabled = !pause && _target != null;
  }

  private void OnDamaged(int dmg, Vector3 pos, PopTextType pop)
  {
    _tdFlash.StartDelay(_flashTime);
    UpdateColor();
    // Knockback runs from the hit point through the bubble, with length dmg times _dmgDamp; 10
    // damage with a damp of 1 adds 10 times the delta time.
    Vector2 dir = ((Vector2)(transform.position - pos)).normalized * dmg * _dmgDamp;
    _velocity += dir * GameDelta.g_playerDTime;
  }

  public void SpawnBubble(Hitable_Obj target, StatBonus bonus)
  {
    _user = target;
    _target = target.transform;
    _widthOffset = _user.ObjWidth * WIDTH_OFFSET_ADJUST;
    transform.localScale = _initSize * _user.CurrentSize;
    // The leash grows with the user's size: a size of 2 with the default 5 gives 10.
    _newMaxDistance = _maxDistance * _user.CurrentSize;
    _user.HasBubbleShield = true;
    _savedMaxHealth = _obj.g_maxHealthInit;
    _reflectDamage = 0;
    // Without a bonus the bubble keeps the base health and reflects nothing.
    if(bonus != null)
    {
      _reflectDamage = bonus.GetStat(StatType.BubbleReflect).Value;
      _savedMaxHealth += bonus.GetStat(StatType.BubbleHealth).Value;
    }
    _tdFlash.StartDelay(_flashTime);
    // Clears motion left over from an earlier spawn.
    _velocity = Vector3.zero;
    // Health is reset before UpdateColor so that the color is computed from the new health.
    _obj.Reset(_savedMaxHealth);
    SetFlashColor(0);
    transform.position = _target.position;
    enabled = true;
    UpdateColor();
  }

  private void OnAttacker(int damage, Hitable_Obj obj)
  {
    if(_reflectDamage > 0)
    {
      // _reflectDamage is a percent of the incoming damage: 25 against a 40 damage hit returns 10,
      // and fractions are cut off by the int cast.
      obj.Damage((int)(_reflectDamage * damage / 100f), PopTextType.Damage);
    }
  }

  private void SetFlashColor(float amnt)
  {
    _obj.renderer.material.SetFloat(UserData.FLASH, amnt);
  }
  
  private void UpdateColor()
  {
    float percent = _obj.g_currentHealth/_obj.g_maxHealth;
    float add = .5f * (1 - percent);
    // The blend is 1.5 times the lost fraction, clamped to 1: half health gives 0.75, and the full
    // target color is reached once a third of the health remains.
    float targetPercent = 1 - percent + add;
    if(targetPercent > 1)
    {
      targetPercent = 1;
    }
    _obj.renderer.material.SetColor(UserData.COLOR, Colorx.Slerp(_initColor, _targetColor, targetPercent));
  }

  private void OnBubbleDisposed()
  {
    _user.HasBubbleShield = false;
    if(OnBubbleBreak != null)
    {
      OnBubbleBreak();
    }
  }
}
