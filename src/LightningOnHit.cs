/*
 * When the assigned bullet hits a target, this takes a Lightning instance from the object factory
 * and draws a bolt from the bullet's position to the target's center.
 */
using UnityEngine;

public class LightningOnHit : MonoBehaviour
{
    [SerializeField] Bullet _bullet;
    [SerializeField] Lightning _lightning;

    void Awake()
    {
        _bullet.OnBulletHitTarget += OnHitTarget;
    }

    void OnDestroy()
    {
        _bullet.OnBulletHitTarget -= OnHitTarget;
    }

    void OnHitTarget(Hitable_Obj obj)
    {
        Lightning lightning = GameObjectFactory.GetObjectInstance(_lightning.gameObject, true).GetComponent<Lightning>();
        lightning.ShowLightning(_bullet.Position, obj.ObjectCenter);
    }
}
