/*
 * Links a familiar to a player. While the familiar is enabled it listens to the player's shoot,
 * power-shot and disposal events and forwards them to its gun and springy follower.
 * SetFamiliarPlayer unhooks the old player before hooking the new one, so a switch does not leave
 * handlers attached to both. On hooking, the familiar starts firing at once if the player is
 * already shooting, then raises OnPlayerSet.
 */
using UnityEngine;
using System;

public class PlayerFamiliar : MonoBehaviour
{
    public event Action<PlayerBehaviour> OnPlayerSet;

    public PlayerSpell Spell
    { get { return _chargedShot; } }
    public Gun_Abstract Gun
    { get { return _gun; } }
    public UISpell Display
    { get { return _display; } }
    public UISpell DisplayLocked
    { get { return _displayLocked; } }
    [SerializeField]
    private PlayerBehaviour _player;
    [SerializeField]
    private Gun_Abstract _gun;
    [SerializeField]
    private PlayerSpell _chargedShot;
    [SerializeField]
    private UISpell _display;
    [SerializeField]
    private UISpell _displayLocked;
    [SerializeField]
    private FollowSpringy _follow;

    [SerializeField]
    private Vector3 _powerShotForce;
    [SerializeField]
    private float _powerShotReturn = 1;
    public bool _isMainDragon = true;
    
    private void OnEnable()
    { SetPlayer(); }
    private void OnDisable()
    { RemovePlayer(); }

    public void SetFamiliarPlayer(PlayerBehaviour player)
    {
        RemovePlayer();
        _player = player;
        SetPlayer();
    }

    private void SetPlayer()
    {
        if (_player != null)
        {
            _player.GetComponent<PlayerController>().OnShoot += OnPlayerShoot;
            // Power shots are subscribed only when a follower exists. RemovePlayer makes the same
            // check, so subscriptions and removals stay paired.
            if (_follow != null)
            { _player.OnPowerShot += OnPowerShot; }

            _player.OnObjectDisposed += OnDisposed;

            // Catches up with shooting that began before the familiar was linked.
            if (_player.IsShooting)
            { OnPlayerShoot(true); }

            if (OnPlayerSet != null)
            { OnPlayerSet(_player); }
        }
    }

    private void RemovePlayer()
    {
        if (_player != null)
        {
            _player.GetComponent<PlayerController>().OnShoot -= OnPlayerShoot;
            if (_follow != null)
            { _player.OnPowerShot -= OnPowerShot; }

            _player.OnObjectDisposed -= OnDisposed;
        }
    }

    /// <summary>
    /// A disposed player stops the familiar's gun.
    /// </summary>
    private void OnDisposed()
    { OnPlayerShoot(false); }

    /// <summary>
    /// Pushes the follower by the configured force and passes _powerShotReturn as the second
    /// argument.
    /// </summary>
    private void OnPowerShot()
    { _follow.AddForce(_powerShotForce, _powerShotReturn); }

    private void OnPlayerShoot(bool shoot)
    { _gun.Shoot(shoot); }
}
