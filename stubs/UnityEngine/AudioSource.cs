// Stand-in for UnityEngine.AudioSource (Unity engine): no sound is made. A clip "plays" in
// simulated time (Time.time): isPlaying is true from Play until Stop or, unless it loops, until
// clip.length seconds have passed; Pause holds the play position and UnPause goes on from it. A
// source that is disabled, or whose object is inactive, does not play.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] float m_Pitch = 1f;
        [SerializeField] bool m_Loop;
        bool playing;
        bool paused;
        float startTime;
        float pausedPosition;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public float pitch
        {
            get { return m_Pitch; }
            set { m_Pitch = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public bool isPlaying
        {
            get
            {
                if (!playing) return false;
                if (!isActiveAndEnabled || m_Clip == null)
                {
                    playing = paused = false;
                    return false;
                }
                if (paused) return false;
                if (!m_Loop && Time.time - startTime >= m_Clip.length - 1e-5f)
                {
                    playing = false;
                    return false;
                }
                return true;
            }
        }

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            playing = m_Clip != null;
            paused = false;
            startTime = Time.time;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            pausedPosition = Time.time - startTime;
            paused = true;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            startTime = Time.time - pausedPosition;
        }
    }
}
