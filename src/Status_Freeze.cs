/*
 * Freezes one live target while the status runs and restores its motion afterwards. The target's
 * velocity is saved when it is frozen and reapplied as a force on release if it is still alive.
 * Release comes on completion, on disabling this object or on the target's disposal. While a
 * target is held, new targets are ignored.
 */
using UnityEngine;

[RequireComponent(typeof(StatusAffector))]
public class Status_Freeze : MonoBehaviour
{

    private Hitable_Obj _target;
    private bool _hasTarget;
    private Vector2 _savedVelocity;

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
            UnFreeze();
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
        if (obj.g_isAlive && !_hasTarget)
        {
            UnFreeze();

            _target = obj;
            // Saved before Freeze(true) so release can restore the motion the target had when it
            // was frozen.
            _savedVelocity = _target.RigidBody.velocity;
            _hasTarget = true;
            _target.OnObjectDisposed += UnFreeze;
            _target.Freeze(true);
        }
    }

    private void OnComplete(bool complete)
    {
        if (complete)
        {
            UnFreeze();
        }
    }

    private void UnFreeze()
    {
        if (_hasTarget)
        {
            if (_target.IsFrozen)
            {
                _target.Freeze(false);

                // Only a living target gets its saved velocity back.
                if (_target.g_isAlive)
                {
                    _target.SetForce(_savedVelocity);
                }
            }

            _target.OnObjectDisposed -= UnFreeze;
            _hasTarget = false;
        }
    }

}
