/// <summary>
/// Pick-up kinds, with None as 0 and therefore the enum's default value.
/// </summary>
public enum PickUpType {
    None,
    Coin,
    InstantSpell
}
