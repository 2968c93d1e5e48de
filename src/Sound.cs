/*
 * Wraps one AudioSource together with its SoundData; SetSource must be called before the playback
 * methods, and SetSoundData swaps the clip and loop flag on that same source.
 */
using DG.Tweening;
using UnityEngine;

public class Sound
{
    public SoundData soundData;
    private AudioSource source;

    public Sound(SoundData _data)
    {
        this.soundData = _data;
    }

    public void Play()
    {
        // Kills any running fade from StopSmooth so it cannot keep lowering the volume or stop the
        // sound that was just restarted.
        source.DOKill();
        source.volume = this.soundData.volume;
        source.pitch = this.soundData.pitch;
        source.Play();
    }

    public void Stop()
    {
        source.Stop();
    }

    public void StopSmooth()
    {
        // Fades to silence over 0.4 seconds, then fn stops the source.
        source.DOFade(0, 0.4f).OnComplete(fn);
    }

    public void Pause()
    {
        source.Pause();
    }

    public void Resume()
    {
        source.UnPause();
    }

    public void SetSoundData(SoundData _data)
    {
        this.soundData = _data;
        source.clip = this.soundData.clip;
        source.loop = this.soundData.isLoop;
    }

    public void SetSource(AudioSource _source)
    {
        source = _source;
        source.clip = this.soundData.clip;
        source.loop = this.soundData.isLoop;
    }

    private void fn()
    {
        source.Stop();
    }
}
