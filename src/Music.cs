/*
 * Pairs a looping music clip with its volume and pitch; SetSource binds the clip and turns looping
 * on, and must run before Play or Stop.
 */
using UnityEngine;

[System.Serializable]
public class Music
{
    public MusicIndex musicIndex;
    public AudioClip clip;

    private AudioSource source;

    [Range(0, 1f)]
    public float volume = 1f;

    [Range(0.5f, 1.5f)]
    public float pitch = 1f;


    public void SetSource(AudioSource _source)
    {
        source = _source;
        source.clip = clip;
        _source.loop = true;
    }

    public void Play()
    {
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
    }

    public void Stop()
    {
        source.Stop();
    }
}
