/// <summary>
/// Direction lock: None 0, Left 1, Right 2, so the default value is None.
/// </summary>
public enum LockDirection {
    None,
    Left,
    Right
}
