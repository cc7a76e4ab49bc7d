/*
 * Charms one target for the length of a status effect. StatusAffector's target event charms a live
 * hit object, and completion, disabling this object or the target's disposal release it. Only one
 * target is held; a new live target first releases the previous one.
 */
using UnityEngine;

[RequireComponent(typeof(StatusAffector))]
public class Status_Charm : MonoBehaviour
{
    private Hitable_Obj _target;
    private bool _hasTarget;

    private void Awake()
    {
        StatusAffector stat = GetComponent<StatusAffector>();
        stat.OnTargetAffect += OnTargetAffect;
        stat.OnCompleteAffect += OnComplete;
    }

    private void OnDisable()
    {
        if (_hasTarget && _target != null)
        {
            UnCharm();
        }
    }

    private void OnDestroy()
    {
        StatusAffector stat = GetComponent<StatusAffector>();
        stat.OnTargetAffect -= OnTargetAffect;
        stat.OnCompleteAffect -= OnComplete;
    }

    private void OnTargetAffect(Hitable_Obj obj, StatBonus stats)
    {
        if (obj.g_isAlive)
        {
            // Releases any previous target and its dispose handler before switching.
            UnCharm();

            _target = obj;
            _hasTarget = true;
            _target.OnObjectDisposed += UnCharm;
            _target.Charm(true);
        }
    }

    private void OnComplete(bool complete)
    {
        if (complete)
        {
            UnCharm();
        }
    }

    private void UnCharm()
    {
        if (_hasTarget)
        {
            // Sends Charm(false) only if the target is still charmed.
            if (_target.IsCharmed)
            {
                _target.Charm(false);
            }

            // Unsubscribes so a later disposal of the old target does not call back into this
            // instance.
            _target.OnObjectDisposed -= UnCharm;
            _hasTarget = false;
        }
    }

}
