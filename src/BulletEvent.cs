/// <summary>
/// Four bullet event points, numbered 0 to 3 in declaration order.
/// </summary>
public enum BulletEvent {
    OnHit,
    OnSpawn,
    OnHitTarget,
    OnDispose
}
