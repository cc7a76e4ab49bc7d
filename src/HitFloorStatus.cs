/// <summary>
/// Three floor contact stages in order: Enter 0, Landed 1, Exit 2.
/// </summary>
public enum HitFloorStatus {
    Enter,
    Landed,
    Exit
}
