/*
 * Applies one timed status effect to a target. StartAffect scales the duration by the target's
 * status factor, then either registers with the target's status component and starts the timer,
 * refreshes the existing effect when stacking is off, or deactivates itself if the target is
 * inactive or shielded, or the duration is not positive. Complete runs when the timer ends or the
 * target is destroyed; it unregisters and reports whether the effect is now gone from the target.
 * With a StatusAffectVFX present, the object stays active after completion.
 */
using System;
using UnityEngine;

public class StatusAffector : MonoBehaviour
{
  public event Action<bool> OnCompleteAffect;
  public event Action<Hitable_Obj, StatBonus> OnTargetAffect;
  public event Action OnRefreshStatus;
  [SerializeField]
  private StatusEffect _statusEffect;
  [SerializeField]
  private float _duration = 10;
  [SerializeField]
  private Color _statusColor = Color.white;
  [SerializeField]
  private bool _canStack = true;

  private TimeDelayPlayer _totalDelay;
  private Hitable_Obj _target;
  private bool _hasTarget;
  private bool _cancelled;
  private bool _deactivateOnComplete = true;
  private float _lastDuration;

  public bool WasCancelled { get { return _cancelled; } }
  public float CurrentDuration { get { return _lastDuration; } }
  public float InitDuration { get { return _duration; } }
  public bool IsActive { get { return _hasTarget && _cancelled == false; } }
  public Color StatusColor { get { return _statusColor; } }
  public StatusEffect StatusEffect { get { return _statusEffect; } }

  private void Awake()
  {
    _totalDelay = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => {
      Complete();
    }, gameObject);
    if(GetComponent<StatusAffectVFX>() != null)
    {
      _deactivateOnComplete = false;
    }
  }

  private void OnDestroy()
  {
    if(_hasTarget)
    {
      // The destroy handler is only subscribed while a target is held.
      _target.OnObjectDestroyed -= Complete;
    }
  }


  public void StartAffect(Hitable_Obj target, StatBonus stats)
  {
    // A base of 10 on a target with a factor of 0.5 lasts 5 seconds.
    float duration = _duration * target.StatusAffectPercent;
    if(target.gameObject.activeSelf && duration > 0 && !target.HasBubbleShield)
    {
      if(_canStack || !target.Status.CheckStatusActive(_statusEffect))
      {
        _target = target;
        _target.OnObjectDestroyed += Complete;
        _cancelled = false;
        _hasTarget = true;
        _lastDuration = duration;
        _target.Status.Affect(this);
        _totalDelay.StartDelay(_lastDuration);
        if(OnTargetAffect != null)
        {
          OnTargetAffect(_target, stats);
        }
      }
      else
      {
        // When the effect cannot stack and is already active, the existing effect is refreshed and
        // this instance is discarded.
        target.Status.Refresh(_statusEffect);
        gameObject.SetActive(false);
      }
    }
    else
    {
      gameObject.SetActive(false);
    }
  }

  public void Refresh()
  {
    _totalDelay.StartDelay(_lastDuration);
    if(OnRefreshStatus != null)
    {
      OnRefreshStatus();
    }
  }

  public void CancelAffect()
  {
    _totalDelay.StopDelay();
    // The timer stops but the target keeps this affector registered, and IsActive turns false.
    _cancelled = true;
  }

  public void Complete()
  {
    _target.Status.StopAffect(this);
    _hasTarget = false;
    _target.OnObjectDestroyed -= Complete;
    _totalDelay.StopDelay();
    if(OnCompleteAffect != null)
    {
      // Passes true when no other instance of this effect remains active on the target.
      OnCompleteAffect( ! _target.Status.CheckStatusActive(_statusEffect));
    }
    if(_deactivateOnComplete)
    {
      gameObject.SetActive(false);
    }
  }
}
