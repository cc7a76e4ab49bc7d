/*
 * When the PlayerShields on the same object breaks, this spawns a pooled, player-owned bullet at
 * the shield's position. The bullet uses the inspector size, damage and stopping power, and acts
 * as an explosion.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerShields))]
public class PlayerShieldExplosion : MonoBehaviour
{
    public Bullet _explosion;
    public float _size;
    public int _damage;
    public int _stoppingPower = 100;

    void Awake()
    {
        GetComponent<PlayerShields>().OnShieldBreak += ShieldBreak;
    }

    void OnDestroy()
    {
        GetComponent<PlayerShields>().OnShieldBreak -= ShieldBreak;
    }

    void ShieldBreak()
    {
        Bullet b = GameObjectFactory.GetObjectInstance(_explosion.gameObject, false).GetComponent<Bullet>();
        b.SetCustomBullet(_size, _damage, _stoppingPower);
        b.BonusStats = null;
        b.Spawn(transform.position, Vector2.zero, BulletShooter.Player, false);
    }
}
