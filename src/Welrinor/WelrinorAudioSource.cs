using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Wraps the AudioSource on its object. volume is the source's own level (music fades and
    /// mutes set it); the volume passed to Play scales it for that clip only.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class WelrinorAudioSource : MonoBehaviour
    {
        private AudioSource source;
        private float clipScale = 1f;

        private AudioSource Source
        {
            get
            {
                if (source == null)
                {
                    source = GetComponent<AudioSource>();
                }
                return source;
            }
        }

        public AudioClip clip
        {
            get { return Source.clip; }
            set { Source.clip = value; }
        }

        public float volume
        {
            get { return clipScale > 0f ? Source.volume / clipScale : 0f; }
            set { Source.volume = value * clipScale; }
        }

        public bool isPlaying
        {
            get { return Source.isPlaying; }
        }

        /// <summary>Plays the clip already set, at full scale.</summary>
        public void Play()
        {
            SetScale(1f);
            Source.Play();
        }

        /// <summary>
        /// Plays clip on this source. With hitLimit set, a clip that is already playing here is
        /// left running rather than restarted.
        /// </summary>
        public void Play(AudioClip clip, float volumeScale = 1f, bool loop = false, bool hitLimit = false)
        {
            if (clip == null || (hitLimit && Source.isPlaying && Source.clip == clip))
            {
                return;
            }
            Source.clip = clip;
            Source.loop = loop;
            SetScale(volumeScale);
            Source.Play();
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            Source.PlayOneShot(clip, volumeScale);
        }

        public void Stop()
        {
            Source.Stop();
        }

        private void SetScale(float scale)
        {
            float level = volume;
            clipScale = scale;
            volume = level;
        }
    }
}
