/*
 * On spawn, fires a pooled player bullet from startPos that carries the caster's stats.
 */
using UnityEngine;

public class SpellProjectile : SpellAbstract
{
  [SerializeField]
  private Bullet _bullet;
  [SerializeField]
  private float _launchVelocity = 10;

  protected override void OnSpellInitialized()
  {
    GameObjectFactory.InitPooledObjects(_bullet.gameObject, 7);
  }

  protected override void Spawned(PlayerBehaviour user, Vector3 startPos, Vector3 target, StatBonus attributes)
  {
    Bullet b = GameObjectFactory.GetObjectInstance(_bullet.gameObject, true).GetComponent<Bullet>();
    b.BonusStats = attributes;
    // Aims from the spell's own position, which Spell also passes as startPos, toward the target
    // in 2D, scaled to the launch speed.
    b.Spawn(startPos, ((Vector2)(target - transform.position)).normalized * _launchVelocity, BulletShooter.Player, false);
  }
}
