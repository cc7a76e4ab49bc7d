/// <summary>
/// Contract for objects that can be frozen or have a status affector toggled.
/// </summary>
public interface IAffectable {
    void Freeze(bool active);
    void StatusAffectChange(StatusAffector affect, bool active);
}
