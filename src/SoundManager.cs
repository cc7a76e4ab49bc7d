/*
 * Plays sound effects from a growing pool of effect sources, and music on two sources, a game
 * track and a boss track, with cross-fading between them. The singleton is created on first
 * access, kept across scene loads and wired to load-screen and user-option events in Init.
 * PlaySound pops an idle source or creates one, and each source's end callback pushes it back onto
 * the idle list. Music volume follows the music option scaled by MUSIC_VOL_ADJUST, and while the
 * component is enabled Update also scales it by the load screen's fade.
 */
using System;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public const float MUSIC_VOL_ADJUST = 0.8f;
    private const int INIT_FX_SOURCES = 40;
    private float _volumeFX = 1f;
    private BetterList<AudioSourceMidevik> _inactiveAudioSources;
    private AudioSourceMidevik _emptySource;
    private AudioSourceMusic _audioMusic;
    private AudioSourceMusic _audioMusicBoss;
    private SoundCrossFade _crossFadeAudio;
    private FadeToSong _currentSong;
    private static SoundManager _instance;

    public static SoundManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Building the component here means Init runs before any caller receives the
                // instance.
                _instance = new GameObject("_Sound Manager").AddComponent<SoundManager>();
                UnityEngine.Object.DontDestroyOnLoad(_instance);
                _instance.Init();
            }
            return _instance;
        }
    }
    
    private void Init()
    {
        this._crossFadeAudio = base.gameObject.AddComponent<SoundCrossFade>();
        this._emptySource = new AudioSourceMidevik(base.gameObject, new Action<AudioSourceMidevik>(this.OnAudioClipEnd));
        this._audioMusic = new AudioSourceMusic(base.gameObject);
        this._audioMusicBoss = new AudioSourceMusic(base.gameObject);
        this._inactiveAudioSources = new BetterList<AudioSourceMidevik>();
        // Prebuilds 40 idle effect sources; the pool still grows past that when all of them are
        // busy.
        for (int i = 0; i < INIT_FX_SOURCES; i++)
        {
            this._inactiveAudioSources.Add(this.InitAudioSource());
        }
        LoadScreen.OnLoad += new Action<LoadStatus>(this.OnLoadScreen);
        UserData.AddOptionListener(DataOptions.Music, new Action(this.OnMusicVolChanged));
        UserData.AddOptionListener(DataOptions.SFX, new Action(this.OnSFXVolChanged));
        // Reads the saved SFX option now, since _volumeFX otherwise stays 1 until the option
        // changes. It then starts in the fade-in state, with the game track muted and Update
        // enabled.
        this.OnSFXVolChanged();
        this.OnLoadScreen(LoadStatus.StartFadeIn);
    }

    private void OnDestroy()
    {
        LoadScreen.OnLoad -= new Action<LoadStatus>(this.OnLoadScreen);
        UserData.RemoveOptionListener(DataOptions.Music, new Action(this.OnMusicVolChanged));
        UserData.RemoveOptionListener(DataOptions.SFX, new Action(this.OnSFXVolChanged));
        this._inactiveAudioSources.Release();
    }

    private void Update()
    {
        if (this._currentSong == FadeToSong.Boss)
        {
            // Example: music option 50 and FadePercent 0.5 give 0.5 * 50 / 100 * 0.8 = 0.2. The
            // option is not clamped here as it is in OnMusicVolChanged.
            this._audioMusicBoss.SetVolume(LoadScreen.FadePercent * UserData.Instance.GetOptionValue(DataOptions.Music) / 100f * MUSIC_VOL_ADJUST);
        }
        else
        {
            this._audioMusic.SetVolume(LoadScreen.FadePercent * UserData.Instance.GetOptionValue(DataOptions.Music) / 100f * MUSIC_VOL_ADJUST);
        }
    }

    private void OnAudioClipEnd(AudioSourceMidevik auMidevik)
    {
        this._inactiveAudioSources.Add(auMidevik);
    }

    private void OnLoadScreen(LoadStatus status)
    {
        bool flag = true;
        switch (status)
        {
            case LoadStatus.Complete:
                // Once loading completes, Update is switched off and the game track is set to the
                // full option volume. Every other status, including any not listed, leaves Update
                // enabled.
                flag = false;
                this._audioMusic.SetVolume(UserData.Instance.GetOptionValue(DataOptions.Music) / 100f * MUSIC_VOL_ADJUST);
                break;

            case LoadStatus.StartFadeIn:
                this._currentSong = FadeToSong.Game;
                this._audioMusic.SetVolume(0f);
                break;

            case LoadStatus.StartLevelLoad:
                this._currentSong = FadeToSong.Game;
                this._audioMusic.SetVolume(0f);
                break;

            case LoadStatus.FadeOut:
                this._crossFadeAudio.Stop();
                break;
        }
        base.enabled = flag;
    }

    private void OnSFXVolChanged()
    {
        this._volumeFX = GetPossibleVol(UserData.Instance.GetOptionValue(DataOptions.SFX));
    }

    private void OnMusicVolChanged()
    {
        if (this._crossFadeAudio.IsRunning)
        {
            // While a cross-fade runs, its target is updated so the fade ends at the new volume;
            // the current track's source is also set directly below.
            this._crossFadeAudio.TargetVolume = GetPossibleVol(UserData.Instance.GetOptionValue(DataOptions.Music)) * MUSIC_VOL_ADJUST;
        }
        if (this._currentSong == FadeToSong.Game)
        {
            this._audioMusic.SetVolume(GetPossibleVol(UserData.Instance.GetOptionValue(DataOptions.Music)) * MUSIC_VOL_ADJUST);
        }
        else
        {
            this._audioMusicBoss.SetVolume(GetPossibleVol(UserData.Instance.GetOptionValue(DataOptions.Music)) * MUSIC_VOL_ADJUST);
        }
    }
    
    public void PlayMusic(AudioClip song, bool randomStart = true)
    {
        this._audioMusicBoss.Stop();
        // Muting first means the new song starts silent. While Update is enabled and the current
        // song is Game, it then raises the game track to the faded option volume.
        this._audioMusic.SetVolume(0f);
        if (song != null)
        {
            this._audioMusic.SetMusic(base.gameObject, song);
            this._audioMusic.Play(randomStart);
        }
        else
        {
            this._audioMusic.Stop();
        }
    }

    public void SetAudioBoss(AudioClip song)
    {
        this._audioMusicBoss.SetMusic(base.gameObject, song);
    }
    
    public void CrossFadeToSong(FadeToSong fade)
    {
        // Does nothing if the requested song is already current. Otherwise the chosen song's
        // source is passed first, with the clamped option volume as the target.
        if (this._currentSong != fade)
        {
            this._currentSong = fade;
            if (this._currentSong == FadeToSong.Game)
            {
                this._crossFadeAudio.StartFade(this._audioMusic, this._audioMusicBoss, GetPossibleVol(UserData.Instance.GetOptionValue(DataOptions.Music)) * MUSIC_VOL_ADJUST);
            }
            else
            {
                this._crossFadeAudio.StartFade(this._audioMusicBoss, this._audioMusic, GetPossibleVol(UserData.Instance.GetOptionValue(DataOptions.Music)) * MUSIC_VOL_ADJUST);
            }
        }
    }
    
    public AudioSourceMidevik PlaySound(AudioClipMidevik clipMidevik)
    {
        if (clipMidevik != null)
        {
            return this.PlaySound(clipMidevik._clip, clipMidevik._pitchOffset, clipMidevik._initPitch, clipMidevik._volume);
        }
        return this.PlaySound(null, 0f, 0f, 0f);
    }

    public AudioSourceMidevik PlaySound(AudioClip sound)
    {
        return this.PlaySound(sound, 0f, 1f, 1f);
    }

    public AudioSourceMidevik PlaySound(AudioClip sound, float pitchOffset)
    {
        return this.PlaySound(sound, pitchOffset, 1f, 1f);
    }

    public AudioSourceMidevik PlaySound(AudioClip sound, float pitchOffset, float initPitch)
    {
        return this.PlaySound(sound, pitchOffset, initPitch, 1f);
    }

    public AudioSourceMidevik PlaySound(AudioClip sound, float pitchOffset, float initPitch, float volume)
    {
        // Falls back to the shared empty source when the SFX volume is 0 or the clip is null, so
        // the caller never gets null and nothing is played.
        AudioSourceMidevik source = this._emptySource;
        if (this._volumeFX > 0f && sound != null)
        {
            if (this._inactiveAudioSources.size > 0)
            {
                source = this._inactiveAudioSources.Pop();
            }
            else
            {
                // A source created here joins the idle list only after its clip ends and
                // OnAudioClipEnd adds it.
                source = this.InitAudioSource();
            }
            // Clip volume is scaled by the SFX setting; for example, a volume of 0.8 at SFX 50
            // plays at 0.4.
            source.PlaySound(sound, pitchOffset, initPitch, volume * this._volumeFX);
        }
        return source;
    }
    
    private AudioSourceMidevik InitAudioSource()
    {
        AudioSourceMidevik source = new AudioSourceMidevik(base.gameObject, new Action<AudioSourceMidevik>(this.OnAudioClipEnd));
        return source;
    }

    /// <summary>
    /// Clamps the option to 0..100 and maps it to 0..1: 150 gives 1, -5 gives 0 and 75 gives 0.75.
    /// </summary>
    private static float GetPossibleVol(int vol)
    {
        if (vol > 100)
        {
            vol = 100;
        }
        else if (vol < 0)
        {
            vol = 0;
        }
        return ((float) vol) / 100f;
    }
    public enum FadeToSong
    {
        Game,
        Boss    
    }


}
