/*
 * Drives the familiar's Animator from its gun and spell events. The first shot after firing begins
 * sets OnFirstBullet; later shots and created spells set OnFireBullet. Gun and spell handlers live
 * from Awake to OnDestroy, while the pause handler and the FlyingUp flag are applied on every
 * enable. Pausing sets the animator speed to 0.
 */
using UnityEngine;

public class PlayerFamiliarAnimation : MonoBehaviour
{
    public Animator _anim;
    public PlayerFamiliar _familiar;
    private bool _firstBullet;

    private void Awake()
    {
        _familiar.Gun.OnShotFired += OnShoot;
        _familiar.Gun.OnGunFiring += OnGunFiring;
        if (_familiar.Spell != null)
        { _familiar.Spell.OnSpellCreated += OnSpellCreated; }
    }

    private void OnDestroy()
    {
        _familiar.Gun.OnShotFired -= OnShoot;
        _familiar.Gun.OnGunFiring -= OnGunFiring;
        if (_familiar.Spell != null)
        { _familiar.Spell.OnSpellCreated -= OnSpellCreated; }
    }

    private void OnEnable()
    {
        _anim.SetBool("FlyingUp", true);
        GameDelta.OnPaused += OnGamePaused;
    }
    private void OnDisable()
    { GameDelta.OnPaused -= OnGamePaused; }

    private void OnGamePaused(bool paused)
    { _anim.speed = paused ? 0 : 1; }

    private void OnGunFiring(bool shooting)
    {
        // Arms the first-bullet animation only when firing begins while the gun's TDRunning is
        // false.
        if (shooting && !_familiar.Gun.TDRunning)
        { _firstBullet = true; }
    }
    /// <summary>
    /// Creating a spell counts as a shot for animation.
    /// </summary>
    private void OnSpellCreated(Spell spell, StatBonus bonus)
    { OnShoot(); }

    private void OnShoot()
    {
        if (!_firstBullet)
        { _anim.SetBool("OnFireBullet", true); }
        else
        {
            _anim.SetBool("OnFirstBullet", true);
            _firstBullet = false;
        }
    }
}
