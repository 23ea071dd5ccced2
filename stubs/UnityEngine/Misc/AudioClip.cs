// Stand-in for Unity's AudioClip: a silent clip with a length (a blank clip lasts 1 second).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public int samples { get; private set; } = 44100;
        public int frequency { get; private set; } = 44100;
        public int channels { get; private set; } = 1;

        public float length => (float)samples / frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }
}
