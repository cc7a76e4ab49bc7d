/// <summary>
/// Three easing modes: EaseIn 0, EaseOut 1, EaseInOut 2 by order.
/// </summary>
public enum EaseType {
    EaseIn,
    EaseOut,
    EaseInOut
}
