/*
 * When the bullet hits a target that is still active, takes a StatusAffector instance and starts
 * it on that target with the bullet's bonus stats; StartAffect may still decline the effect.
 */
using UnityEngine;

[RequireComponent(typeof(Bullet))]
public class StatusAffectBullet : MonoBehaviour
{
  public StatusAffector _statusAffector;

  private Bullet _bullet;

  private void Awake()
  {
    _bullet = GetComponent<Bullet>();
    _bullet.OnBulletHitTarget += OnBulletHitTarget;
  }

  private void OnDestroy()
  {
    _bullet.OnBulletHitTarget -= OnBulletHitTarget;
  }

  private void OnBulletHitTarget(Hitable_Obj target)
  {
    if(target.gameObject.activeSelf)
    {
      StatusAffector affector = GameObjectFactory.GetObjectInstance(_statusAffector.gameObject, true).GetComponent<StatusAffector>();
      affector.StartAffect(target, _bullet.BonusStats);
    }
  }
}
