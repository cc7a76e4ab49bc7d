/// <summary>
/// Five status effects, from Poison 0 to Charm 4 by declaration order.
/// </summary>
public enum StatusEffect {
    Poison,
    Frozen,
    Weaken,
    Electric,
    Charm
}
