/// <summary>
/// Says who fired a bullet: Player is 0, Enemy is 1.
/// </summary>
public enum BulletShooter {
    Player,
    Enemy
}
