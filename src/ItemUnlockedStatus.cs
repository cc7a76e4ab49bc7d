/// <summary>
/// Four item unlock states: Locked 0, New 1, Unlocked 2, FirstUnlock 3.
/// </summary>
public enum ItemUnlockedStatus {
    Locked,
    New,
    Unlocked,
    FirstUnlock
}
