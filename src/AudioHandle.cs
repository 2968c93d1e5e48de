/*
 * Plays sound effects through one AudioSource per SoundData entry. InitAudio must run first: it
 * reads the sound setting from DataManager and, when sound is on, builds the Sound array and a new
 * GameObject with an AudioSource for each entry. While sound is off, every other method returns at
 * once, which also keeps them from reaching the unassigned array. Play, Stop and StopSmooth act on
 * the first Sound whose SoundIndex matches. Pause and Resume act on every Sound whatever index is
 * passed.
 */
using UnityEngine;

public class AudioHandle : MonoBehaviour
{
    private Sound[] sounds;
    private bool isSoundOff;

    public void ResumeSound(SoundIndex _index)
    {
        if (isSoundOff)
        {
            return;
        }

        int n = sounds.Length;
        for (int i = 0; i < n; i++)
        {
            sounds[i].Resume();
        }
    }

    public void StopSound(SoundIndex _index)
    {
        if (isSoundOff)
        {
            return;
        }

        int n = sounds.Length;
        for (int i = 0; i < n; i++)
        {
            if (sounds[i].soundData.soundIndex == _index)
            {
                sounds[i].Stop();
                return;
            }
        }
    }

    public void LoadAudio(SoundData[] _soundList)
    {
        if (isSoundOff)
        {
            return;
        }

        int n = _soundList.Length;
        for (int i = 0; i < n; i++)
        {
            // Assigns by position, so _soundList must not be longer than the array InitAudio
            // built; any extra Sound objects keep their earlier data.
            sounds[i].SetSoundData(_soundList[i]);
        }
    }

    public void PlaySound(SoundIndex _index)
    {
        if (isSoundOff)
        {
            return;
        }

        int n = sounds.Length;
        for (int i = 0; i < n; i++)
        {
            if (sounds[i].soundData.soundIndex == _index)
            {
                sounds[i].Play();
                return;
            }
        }
    }

    public void InitAudio(SoundData[] _soundList)
    {
        isSoundOff = !SingletonMono<DataManager>.I.isSoundOn;
        if (isSoundOff)
        {
            return;
        }

        int n = _soundList.Length;
        sounds = new Sound[n];
        for (int i = 0; i < n; i++)
        {
            sounds[i] = new Sound(_soundList[i]);
            // Names each object after this one plus its position, for example "Player_sound_0" for
            // the first entry on an object named "Player".
            GameObject go = new GameObject(this.gameObject.name + "_sound_" + i.ToString());
            AudioSource source = go.AddComponent<AudioSource>();
            sounds[i].SetSource(source);
        }
    }

    public void StopSoundSmooth(SoundIndex _index)
    {
        if (isSoundOff)
        {
            return;
        }

        int n = sounds.Length;
        for (int i = 0; i < n; i++)
        {
            if (sounds[i].soundData.soundIndex == _index)
            {
                sounds[i].StopSmooth();
                return;
            }
        }
    }

    public void PauseSound(SoundIndex _index)
    {
        if (isSoundOff)
        {
            return;
        }

        int n = sounds.Length;
        for (int i = 0; i < n; i++)
        {
            sounds[i].Pause();
        }
    }
}
