/*
 * Loops a serialized clip on an AudioSource with its own volume and pitch. SetSource or InitSource
 * must run before any play or stop call, because the source starts unset.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioClipPlayer
{
    public MusicIndex musicIndex;
    public AudioClip clip;
    public float volume;
    public float pitch;
    AudioSource source;

    public void SetSource(AudioSource _source)
    {
        source = _source;
        source.clip = clip;
        _source.loop = true;
    }

    public void Play()
    {
        // Volume and pitch are copied to the source on each play, so a change to these fields
        // takes effect only at the next Play or PlayWithVolume.
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
    }


    public void InitSource(AudioSource _source)
    {
        source = _source;
        source.clip = clip;
        _source.loop = true;
    }

    public void Stop()
    {
        source.Stop();
    }


    public void PlayWithVolume()
    {
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
    }

    public void StopAudio()
    {
        source.Stop();
    }

    public void StopSource()
    {
        source.Stop();
    }
}
