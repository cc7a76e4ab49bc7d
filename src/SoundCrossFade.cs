using UnityEngine;

/// <summary>
/// Fades one music track in while the other fades out, both scaled to a target volume. It counts
/// real time, so a fade finishes during a pause; AudioSourceMusic does the pause ducking itself.
/// </summary>
public class SoundCrossFade : MonoBehaviour
{
    private const float FADE_TIME = 1.5f;

    private TimeDelay _tdFade;
    private AudioSourceMusic _fadeIn;
    private AudioSourceMusic _fadeOut;
    private float _targetVolume;

    public bool IsRunning
    {
        get { return _tdFade.g_isRunning; }
    }

    /// <summary>
    /// Setting it during a fade retargets the rest of the fade.
    /// </summary>
    public float TargetVolume
    {
        get { return _targetVolume; }
        set { _targetVolume = value; }
    }

    void Awake()
    {
        _tdFade = TimerManager.AddTimerCallBack<TimeDelay>(OnFadeComplete, gameObject);
        enabled = false;
    }

    /// <summary>
    /// fadeIn is the new track; it starts the fade from silence.
    /// </summary>
    public void StartFade(AudioSourceMusic fadeIn, AudioSourceMusic fadeOut, float targetVol)
    {
        _fadeIn = fadeIn;
        _fadeOut = fadeOut;
        _targetVolume = targetVol;
        _tdFade.StartDelay(FADE_TIME);
        enabled = true;
    }

    /// <summary>
    /// Leaves both tracks at the volume they have reached.
    /// </summary>
    public void Stop()
    {
        _tdFade.StopDelay();
        enabled = false;
    }

    void Update()
    {
        SetVolumes(_tdFade.g_percentComplete);
    }

    private void OnFadeComplete()
    {
        SetVolumes(1f);
        enabled = false;
    }

    private void SetVolumes(float percent)
    {
        _fadeIn.SetVolume(percent * _targetVolume);
        _fadeOut.SetVolume((1f - percent) * _targetVolume);
    }
}
