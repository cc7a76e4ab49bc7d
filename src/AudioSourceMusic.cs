/*
 * Plays a looping music track whose volume is the set level times a pause factor. A level load
 * resets the factor to 1. Game pauses drop it to PAUSE_VOLUME, except on the menu level. Every
 * change goes through UpdateVolume, which stops the source at zero volume and restarts it once it
 * is audible again.
 */
using UnityEngine;
using System;

public class AudioSourceMusic
{
    public const float PAUSE_VOLUME = 0.225f;
    private AudioSource _audioSource;
    private Levels _lvl;

    private float _volumeSet;
    private float _volumePause = 1;

    public AudioSourceMusic(GameObject parent)
    {
        _audioSource = parent.AddComponent<AudioSource>();
        _audioSource.loop = true;
        Messenger<Levels>.AddListener(Messages.LEVEL_LOAD_START, OnLvlLoad);
        GameDelta.OnPaused += OnPauseGm;
    }

    ~AudioSourceMusic()
    {
        Messenger<Levels>.RemoveListener(Messages.LEVEL_LOAD_START, OnLvlLoad);
        GameDelta.OnPaused -= OnPauseGm;
    }

    private void OnLvlLoad(Levels lvl)
    {
        _lvl = lvl;
        _volumePause = 1;
        UpdateVolume();
    }

    private void OnPauseGm(bool pause)
    {
        if (_lvl != Levels.Menu)
        {
            if (pause)
                _volumePause = PAUSE_VOLUME;
            else
                _volumePause = 1;
            UpdateVolume();
        }
    }

    private void UpdateVolume()
    {
        // Example: a set level of 0.8 while paused gives 0.8 × 0.225 = 0.18, which is still
        // audible, so the track keeps playing. A set level of 0 stops it whatever the pause state.
        _audioSource.volume = _volumeSet * _volumePause;

        if (_audioSource.volume == 0)
            _audioSource.Stop();
        else if (!_audioSource.isPlaying)
            _audioSource.Play();
    }

    public void SetVolume(float volume)
    {
        _volumeSet = volume;
        UpdateVolume();
    }

    public void Stop()
    {
        // A stopped track stays silent until its volume is set again (a level load only resets
        // the pause ducking).
        _volumeSet = 0;
        _audioSource.Stop();
    }

    public void SetMusic(GameObject parent, AudioClip clip)
    {
        _audioSource.clip = clip;
    }

    public void Play(bool randomStart)
    {
        if (randomStart)
        {
            // Starts at a random offset inside the clip, so a clip must already be assigned
            // through SetMusic.
            _audioSource.time = UnityEngine.Random.Range(0f, _audioSource.clip.length);
        }
        _audioSource.Play();
    }
}
