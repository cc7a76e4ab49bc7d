/*
 * Drives an Animator from an enemy's events by setting named bool parameters for life and death,
 * falling or rising, attacks, landing and random hit reactions. Animator speed follows both the
 * game pause and the Frozen status. _frozen stops a pause or unpause from restarting animation
 * while the enemy is frozen. Enemy subscriptions last from Awake to OnDestroy, while the pause
 * handler follows enable and disable.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[RequireComponent(typeof(Abstract_Enemy))]
public class EnemyAnimator : MonoBehaviour
{
    [SerializeField]
    private Animator _anim;

    private bool _frozen;

    private Abstract_Enemy _enemy;

    private void Awake()
    {
        _anim.applyRootMotion = false;

        _enemy = GetComponent<Abstract_Enemy>();
        _enemy.OnObjectDamaged += OnDamaged;
        _enemy.OnObjectReset += OnReset;
        _enemy.OnObjectDisposed += OnDispose;
        _enemy.OnObjectLand += OnHitGround;
        _enemy.OnObjectDirYChange += OnDirYChange;
        _enemy.OnEnemyAttacking += OnEnemyAttacking;
        _enemy.OnEnemyAttackComplete += OnEnemyAttackComplete;
        _enemy.Status.OnStatusActivated += OnStatusActivated;
        _enemy.Status.OnStatusComplete += OnStatusComplete;
    }

    private void OnDestroy()
    {
        _enemy.OnObjectDamaged -= OnDamaged;
        _enemy.OnObjectReset -= OnReset;
        _enemy.OnObjectDisposed -= OnDispose;
        _enemy.OnObjectLand -= OnHitGround;
        _enemy.OnObjectDirYChange -= OnDirYChange;
        _enemy.OnEnemyAttacking -= OnEnemyAttacking;
        _enemy.OnEnemyAttackComplete -= OnEnemyAttackComplete;
        _enemy.Status.OnStatusActivated -= OnStatusActivated;
        _enemy.Status.OnStatusComplete -= OnStatusComplete;
    }

    private void OnEnable()
    {
        // Enabling clears any freeze left from a previous use, so the animation plays again.
        _frozen = false;
        _anim.speed = 1f;

        GameDelta.OnPaused += OnGamePaused;
    }

    private void OnDisable()
    {
        GameDelta.OnPaused -= OnGamePaused;
    }

    private void OnGamePaused(bool paused)
    {
        // While frozen, speed stays 0 whatever the pause state.
        if (!_frozen)
        {
            _anim.speed = paused ? 0 : 1;
        }
    }

    private void OnReset()
    {
        _anim.SetBool("Alive", true);
    }

    private void OnDispose()
    {
        _anim.SetBool("Alive", false);
        _anim.SetBool("OnDeath", true);
    }

    private void OnDirYChange(int y)
    {
        // A y direction of 0 counts as rising.
        bool falling = y < 0;

        _anim.SetBool("Falling", falling);
        _anim.SetBool("FlyingUp", !falling);
    }

    private void OnEnemyAttacking(EnemyAttackState attack)
    {
        // The parameter name is the enum member's name, so the Animator needs a bool with that
        // name for each attack state used.
        _anim.SetBool(attack.ToString(), true);
    }

    private void OnEnemyAttackComplete(EnemyAttackState attack)
    {
        _anim.SetBool(attack.ToString(), false);
    }

    private void OnStatusActivated(StatusAffector sA)
    {
        if (sA.StatusEffect == StatusEffect.Frozen)
        {
            _frozen = true;
            _anim.speed = 0;
        }
    }

    private void OnStatusComplete(StatusAffector sA, bool complete)
    {
        // The freeze lifts only when the status reports completion.
        if (sA.StatusEffect == StatusEffect.Frozen && complete)
        {
            _frozen = false;
            _anim.speed = 1;
        }
    }

    private void OnDamaged(int dmg, Vector3 pos, PopTextType pType)
    {
        // Random.Range with int bounds excludes the upper one, so this picks OnHit1, OnHit2 or
        // OnHit3.
        if (_enemy._playHitAnimation) _anim.SetBool("OnHit" + Random.Range(1, 4), true);
    }

    private void OnHitGround(HitFloorStatus status)
    {
        if (status == HitFloorStatus.Landed) _anim.SetBool("OnHitGround", true);
    }
}
