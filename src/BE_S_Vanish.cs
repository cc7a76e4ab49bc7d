/*
 * Fades the object between visible and nearly invisible over a random duration, then switches the
 * behaviour manager to the state that matches the end result. On enable it reads the current
 * alpha. Below 1, it fades in with colliders on. Otherwise it fades toward the target alpha with
 * colliders off unless GhostSpotter is nonzero. Update lerps alpha by the eased timer each frame,
 * and VanishComplete applies the final alpha and starts the next state. Reset and GhostSpotter
 * changes are followed from init until destroy, independent of enable.
 */
using UnityEngine;
using BrataVex;

public class BE_S_Vanish : HitableBehaviour
{
    public MinMaxFloatValue _timer;
    [SerializeField]
    private HitableBehaviourState _visibleState;
    [SerializeField]
    private HitableBehaviourState _invisibleState;

    private TimeDelayPlayer _td;
    private HitableObjHitVFX _objVfx;
    private Collider2D[] _colliders;
    private bool _tdWasRunning;
    private float _tdTimer;

    public float _targetAlpha = 0.1f;
    private float _startAlpha = 1f;
    private float _newTarget = 1f;

    protected override void OnInit()
    {
        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(VanishComplete, gameObject);
        _objVfx = Obj.GetComponent<HitableObjHitVFX>();
        _colliders = Obj.GetComponentsInChildren<Collider2D>();

        Obj.OnObjectReset += OnObjReset;
        StatBonus.AddStatChangeListener(StatType.GhostSpotter, OnGhostSpotter);
    }

    protected override void OnBehaviourDestroy()
    {
        base.OnBehaviourDestroy();

        Obj.OnObjectReset -= OnObjReset;
        StatBonus.RemoveStatChangeListener(StatType.GhostSpotter, OnGhostSpotter);
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            // Direction comes from the alpha, so each enable toggles: from 1 it fades to the
            // target (0.1 by default), and from anything lower it fades back to 1.
            _startAlpha = _objVfx.Alpha;

            if (_startAlpha < 1f)
            {
                _newTarget = 1f;
                ActivateColliders(true);
            }
            else
            {
                // Colliders stay on while the player has any GhostSpotter value, so the fading
                // object can still be hit.
                _newTarget = _targetAlpha;
                //Defensive stat for Vanish
                if (UserData.Instance.TotalAttributes.GetStat(StatType.GhostSpotter).Value == 0)
                    ActivateColliders(false);
            }

            _newTarget = _startAlpha < 1f ? 1f : _targetAlpha;

            _tdTimer = _timer.RandomValue;
            _td.StartDelay(_tdTimer);
            _tdWasRunning = true;

        }
    }

    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);

        if(_tdWasRunning)
        {
            if(frozen)
            {
                _td.StopDelay();
            }
            else
                _td.ResumeDelay(_tdTimer);
        }
    }

    private void Update()
    {
        // For example, start 1, target 0.1 and eased progress 0.5 give an alpha of 0.55.
        _objVfx.SetAlpha(Mathf.Lerp(_startAlpha, _newTarget, EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, EaseType.EaseInOut)));
    }

    private void OnObjReset()
    {
        // Reset forces full visibility with colliders on and finishes at once, which also starts
        // the visible state.
        _newTarget = 1f;
        ActivateColliders(true);

        VanishComplete();
    }

    private void OnGhostSpotter(int value, int id)
    {
        //defensive stat
        if ( _newTarget < 1f)
        {
            // Applies only while fading or faded out: a positive stat value enables colliders and
            // zero disables them.
            ActivateColliders(value > 0 ? true : false);
        }
    }

    private void ActivateColliders(bool activate)
    {
        for (int i = 0; i < _colliders.Length; i++)
            _colliders[i].enabled = activate;
    }
    private void VanishComplete()
    {
        if (_newTarget < 1f)
            Manager.StartBehaviour(_invisibleState);
        else
            Manager.StartBehaviour(_visibleState);

        _tdWasRunning = false;

        _objVfx.SetAlpha(_newTarget);
    }
}
