/// <summary>
/// Three damage grades for a bullet hit: Normal 0, Crit 1, Lethal 2.
/// </summary>
public enum BulletDamageType {
    Normal,
    Crit,
    Lethal
}
