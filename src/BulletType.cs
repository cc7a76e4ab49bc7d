/// <summary>
/// Two bullet kinds: Spell is 0 and Normal is 1, by declaration order.
/// </summary>
public enum BulletType {
    Spell,
    Normal
}
