/// <summary>
/// Interface with a single Death callback that takes no arguments.
/// </summary>
public interface IHitObjListener {
    void Death();
}
