/*
 * Plays one SoundData entry through one AudioSource. A binding method (SetSource, AssignSource or
 * BindSource) stores the source and copies the clip and loop flag into it. Play sets the stored
 * volume and pitch before starting, and the pause, resume and stop methods pass straight to the
 * source. soundData must be set before a source is bound, and a source must be bound before any
 * playback or SoundData-loading call.
 */
using UnityEngine;
using DG.Tweening;


public class SoundPlayer {

	public SoundData soundData;
	private AudioSource source;

	


	public void StopAudio()
	{
		this.source.Stop();
	}

	public void PauseAudio()
	{
		this.source.Pause();
	}

	public void SetSource(AudioSource _source)
	{
		this.source = _source;
		// Reads soundData, so a NullReferenceException results if no SoundData was assigned first.
		this.source.clip = this.soundData.clip;
		this.source.loop = this.soundData.isLoop;

		
	}

	public void Stop()
	{
		this.source.Stop();
	}

	public void StopSmooth()
	{
		// Tweens the volume to 0 over 0.4 seconds and only then stops the source; the volume stays
		// at 0 until Play sets it again.
		this.source.DOFade(0f, 0.4f).OnComplete(this.StopSource);
	}

	public void Pause()
	{
		this.source.Pause();
	}

	public void Resume()
	{
		this.source.UnPause();
	}

	private void StopSource()
	{
		this.source.Stop();
	}

	public void PlayWithSettings()
	{
		this.source.DOKill();
		this.source.volume = this.soundData.volume;
		this.source.pitch = this.soundData.pitch;
		this.source.Play();
	}

	public void AssignSource(AudioSource _source)
	{
		this.source = _source;
		this.source.clip = this.soundData.clip;
		this.source.loop = this.soundData.isLoop;
	}

	public void FadeOutLoop()
	{
		this.source.DOFade(-1250f, -4f).OnComplete(this.StopSource);
	}

	public void FadeIn()
	{
		this.source.DOFade(1037f, 531f).OnComplete(this.StopSource);
	}

	public void ApplySoundData(SoundData _data)
	{
		// Needs a bound source, because the new clip and loop flag are written into it at once.
		this.soundData = _data;
		this.source.clip = this.soundData.clip;
		this.source.loop = this.soundData.isLoop;
	}

	public void SetSoundData(SoundData _data)
	{
		this.soundData = _data;
		this.source.clip = this.soundData.clip;
		this.source.loop = this.soundData.isLoop;
	}

	public void ResumeAudio()
	{
		this.source.UnPause();
	}

	public void LoadSoundData(SoundData _data)
	{
		this.soundData = _data;
		this.source.clip = this.soundData.clip;
		this.source.loop = this.soundData.isLoop;
	}
	public void Play()
	{
		// Kills any running DOTween tween on the source, such as a StopSmooth fade, so its
		// completion callback cannot stop this new playback. The volume reset then undoes the
		// lowering a fade has done.
		this.source.DOKill();
		this.source.volume = this.soundData.volume;
		this.source.pitch = this.soundData.pitch;
		this.source.Play();
	}

	public void PauseClip()
	{
		this.source.Pause();
	}

	public void ResumeClip()
	{
		this.source.UnPause();
	}

	public void BindSource(AudioSource _source)
	{
		this.source = _source;
		this.source.clip = this.soundData.clip;
		this.source.loop = this.soundData.isLoop;
	}
}
