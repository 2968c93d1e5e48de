/*
 * Plays menu sound effects and background music from inspector-set arrays, and Start gives each
 * entry its own AudioSource on a new child object. PlaySound and PlayMusic play the first entry
 * whose index matches and do nothing when the saved sound or music setting is off. PlayMusic
 * records the index so StopMusic can stop that entry.
 */
using UnityEngine;
using UnityEngine.Audio;
public class AudioManager : SingletonMono<AudioManager> {
	private MusicIndex currentPlayMusicIndex;
	public MenuSound[] sounds;
	public Music[] musics;
	/// <summary>
	/// An index with no matching entry plays nothing.
	/// </summary>
	public void PlaySound(MenuSoundIndex _index)
	{
		if(!(SingletonMono<DataManager>.I).isSoundOn) return;
		var soundsLength = sounds.Length;
		for(var i = 0; i < soundsLength; i ++)
		{
			if(sounds[i].soundIndex == _index)
			{
				sounds[i].Play();
				break;
			}
		}
	}
	public void PlayMusic(MusicIndex _index)
	{
		if(!(SingletonMono<DataManager>.I).isMusicOn) return;
		var musicsLength = musics.Length;
		for(var i = 0; i < musicsLength; i ++)
		{
			if(musics[i].musicIndex == _index)
			{
				musics[i].Play();
				currentPlayMusicIndex = _index;
				break;
			}
		}
	}
	/// <summary>
	/// Entries have no AudioSource until this runs.
	/// </summary>
	void Start () {
		var soundsLength = sounds.Length;
        for (var i = 0; i < soundsLength; i++)
        {
            var _go = new GameObject("sound_" + i);
            _go.transform.SetParent(transform);
            sounds[i].SetSource(_go.AddComponent<AudioSource>());
        }

        var musicsLength = musics.Length;
        for (var i = 0; i < musicsLength; i++)
        {
            var _go = new GameObject("music_" + i);
            _go.transform.SetParent(transform);
            musics[i].SetSource(_go.AddComponent<AudioSource>());
        }
	}
	/// <summary>
	/// Stops only the entry last started by PlayMusic; before any PlayMusic call, the enum's
	/// default value is used.
	/// </summary>
	public void StopMusic()
	{
		var musicsLength = musics.Length;
		for(var i = 0; i < musicsLength; i ++)
		{
			if(musics[i].musicIndex == currentPlayMusicIndex){
				musics[i].Stop();
				break;
			}
		}
	}
}
