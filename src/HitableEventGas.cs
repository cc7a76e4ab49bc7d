/*
 * Spawns a pooled gas bullet at the event position plus an offset, with zero velocity. Its radius
 * bonus is scaled by the object's current size offset, so a bonus of 2 with size offset 0.5 gives
 * 3.
 */
using UnityEngine;

public class HitableEventGas : HitableObjectEvent
{
    public Bullet _b;
    public Vector3 _offset;
    public BulletShooter _shooter = BulletShooter.Enemy;
    public float _radiusBonus = 2f;

    protected override void Awake()
    {
        base.Awake();

        GameObjectFactory.InitPooledObjects(_b.gameObject);
    }
    protected override void OnEvent(Vector3 pos)
    {
        Bullet gas = GameObjectFactory.GetObjectInstance(_b.gameObject, true).GetComponent<Bullet>();
        gas.SetCustomBullet(_radiusBonus * (1f + Obj.CurrentSizeOffset), 0, 0);
        gas.Spawn(pos + _offset, Vector2.zero, _shooter, false);
    }
}
