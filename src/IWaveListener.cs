/// <summary>
/// Interface with two no-argument callbacks, one for wave start and one for wave completion.
/// </summary>
public interface IWaveListener {
    void WaveStarted();
    void WaveComplete();
}
