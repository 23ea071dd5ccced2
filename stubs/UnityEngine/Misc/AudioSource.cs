// Stand-in for Unity's AudioSource: nothing is heard; playback runs on unscaled game time, and a clip that does not loop stops after its length.
namespace UnityEngine
{
    public sealed class AudioSource : AudioBehaviour
    {
        private PlayClock clock = new PlayClock(true);
        private float oneShotEnd;
        private float m_Volume = 1f;
        private AudioClip m_Clip;

        public bool loop;
        public bool playOnAwake = true;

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

        public bool isPlaying => MainPlaying || Time.unscaledTime < oneShotEnd;

        private bool MainPlaying => m_Clip != null && (loop ? clock.Running : clock.RunningWithin(m_Clip.length));

        public void Play()
        {
            clock.Start(0f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null)
            {
                oneShotEnd = Mathf.Max(oneShotEnd, Time.unscaledTime + clip.length);
            }
        }

        public void Stop()
        {
            clock.Stop();
            oneShotEnd = 0f;
        }
    }
}
