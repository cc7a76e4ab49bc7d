/// <summary>
/// Nine pop-up text kinds, from Damage 0 to Key 8 in order.
/// </summary>
public enum PopTextType {
    Damage,
    Critical,
    Cash,
    Poison,
    Lethal,
    Amplified,
    Evade,
    Revive,
    Key
}
