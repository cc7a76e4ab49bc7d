/// <summary>
/// Two mouse position sides: Left is 0 and Right is 1.
/// </summary>
public enum PlayerMousePos {
    Left,
    Right
}
