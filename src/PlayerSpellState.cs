/// <summary>
/// Spell states: Deactivated is 0 and the default, followed by IsActive and CoolingDown.
/// </summary>
public enum PlayerSpellState {
    Deactivated,
    IsActive,
    CoolingDown
}
