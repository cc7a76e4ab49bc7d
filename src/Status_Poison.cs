/*
 * Deals damage over time to the status target. On affect it works out a per-second bonus by
 * spreading the Damage stat over the status duration; if the total rate is positive, it starts a
 * timer that hits every _frequency seconds. Completion deals one final hit unless the status was
 * cancelled, then stops the timer. A rate of zero or less heals instead of damaging.
 */
using UnityEngine;

[RequireComponent(typeof(StatusAffector))]
public class Status_Poison : MonoBehaviour 
{
    [SerializeField]
    private int _dps = 50;
    [SerializeField]
    private float _frequency = 2f;
    [SerializeField]
    private PopTextType _popUpType = PopTextType.Poison;
    [SerializeField]
    private AudioClipMidevik[] _audioTick;
    
    private int _bonusDamage;
    private TimeDelayPlayer _dotTicker;
    private Hitable_Obj _target;
    private StatusAffector _sA; 

    private void Awake()
    {
        _dotTicker = TimerManager.AddTimerCallBack<TimeDelayPlayer>(()=>
        {
            // A dead target gets no hit and the delay is not re-armed, so the ticking stops.
            if (_target.g_isAlive)
            {
                Tick();
            }
        }, gameObject);

        _sA = GetComponent<StatusAffector>();
        _sA.OnTargetAffect += OnTargetAffect;
        _sA.OnCompleteAffect += OnComplete;
    }

    private void OnDestroy()
    {
        _sA.OnTargetAffect -= OnTargetAffect;
        _sA.OnCompleteAffect -= OnComplete;
    }

    private void OnTargetAffect(Hitable_Obj obj, StatBonus stats)
    {
        _target = obj;
        // Example: Damage 100 over InitDuration 4 gives a bonus of 25, so TickDamage is 50 + 25 =
        // 75 per second; the int cast truncates.
        _bonusDamage = (int)(stats.GetStat(StatType.Damage).Value / _sA.InitDuration);

        if (TickDamage > 0)
        {
            _dotTicker.StartDelay(_frequency);
        }
    }

    private void OnComplete(bool complete)
    {
        if (!_sA.WasCancelled)
        {
            Affect();
        }

        _dotTicker.StopDelay();
    }

    private void Affect()
    {
        if (_target.g_isAlive)
        {
            // Per-hit amount is rate times interval: 75 × 2 = 150.
            int dmg = (int)(TickDamage * _frequency);
            if (dmg > 0)
            {
                _target.Damage(dmg, _popUpType);

                if (_audioTick.Length > 0)
                {
                    SoundManager.Instance.PlaySound(_audioTick[Random.Range(0, _audioTick.Length)]);
                }
            }
            else
            {
                // Reached when dmg is zero or less, healing by its magnitude.
                _target.AddHealth(Mathf.Abs(dmg));
            }
        }
    }

    private void Tick()
    {
        Affect();
        // Re-arms the delay after each hit, so hits repeat until OnComplete stops the timer.
        _dotTicker.StartDelay(_frequency);
    }

    private int TickDamage
    {
        get
        {
            return _dps + _bonusDamage;
        }
    }
}
