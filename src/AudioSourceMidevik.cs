/*
 * Wraps one AudioSource added to a parent object so a sound can be played and reported back when
 * it ends. PlaySound arms a timer for the clip length plus a one-second buffer. When the timer
 * fires, AudioFinished re-arms it while the source is still playing; otherwise it disables the
 * source and passes this wrapper to the callback. Stop ends playback early and reports at once.
 */
using UnityEngine;
using System;

public class AudioSourceMidevik
{
    private const float AUDIO_LEN_BUFFER = 1f;

    private Action<AudioSourceMidevik> OnAudioEnd;
    private AudioSource _source;
    private TimeDelay _tDelay;

    public AudioSourceMidevik(GameObject parent, Action<AudioSourceMidevik> audioFinishCallback)
    {
        OnAudioEnd = audioFinishCallback;
        _source = parent.AddComponent<AudioSource>();
        _tDelay = TimerManager.AddTimerCallBack<TimeDelayPlayer>(AudioFinished, parent);
    }

    public void Stop()
    {
        if (_source.isPlaying)
        {
            _source.Stop();
            _tDelay.StopDelay();
            AudioFinished();
        }
    }

    public void PlaySound(AudioClip audio, float pitchOffset, float initPitch, float volume)
    {
        float pitch = initPitch;
        if (pitchOffset != 0)
        {
            pitch += UnityEngine.Random.Range(-pitchOffset, pitchOffset);
        }

        _tDelay.StartDelay(audio.length + AUDIO_LEN_BUFFER);

        _source.enabled = true;
        _source.volume = volume;
        _source.pitch = pitch;
        _source.clip = audio;

        _source.Play();
    }

    private void AudioFinished()
    {
        // A pitch below 1 makes playback outlast audio.length, so the check repeats every
        // AUDIO_LEN_BUFFER seconds until the source stops, instead of reporting early.
        if (_source.isPlaying)
        {
            _tDelay.StartDelay(AUDIO_LEN_BUFFER);            
        }
        else
        {
            _source.enabled = false;
            OnAudioEnd(this);
        }
    }
}
