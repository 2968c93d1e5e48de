/*
 * Holds one clip's index, loop flag, volume and pitch as set in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class SoundData
{
    public SoundIndex soundIndex;
    public AudioClip clip;
    public bool isLoop;

    [Range(0.0f, 1f)]
    public float volume = 0.7f;

    [Range(0.5f, 1.5f)]
    public float pitch = 1f;
}
