/*
 * Pairs a menu sound clip with its volume and pitch; SetSource must run before Play, which
 * reapplies both values on every call.
 */
using UnityEngine;

[System.Serializable]
public class MenuSound
{
    public MenuSoundIndex soundIndex;
    public AudioClip clip;

    private AudioSource source;

    [Range(0.0f, 1f)]
    public float volume = 0.7f;

    [Range(0.5f, 1.5f)]
    public float pitch = 1f;


    public void SetSource(AudioSource _source)
    {
        source = _source;
        source.clip = clip;
    }

    public void Play()
    {
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
    }
}
