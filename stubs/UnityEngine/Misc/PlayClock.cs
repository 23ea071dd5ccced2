// Playback position of a sound or effect, worked out from Time when read (engine-internal helper).
// A struct, so a cloned component gets its own copy.
namespace UnityEngine
{
    internal struct PlayClock
    {
        private bool unscaled;
        private float elapsed;
        private float mark;

        public PlayClock(bool unscaled)
        {
            this.unscaled = unscaled;
            elapsed = 0f;
            mark = 0f;
            Running = false;
            Started = false;
        }

        public bool Running { get; private set; }

        public bool Started { get; private set; }

        private float Now => unscaled ? Time.unscaledTime : Time.time;

        public float Elapsed
        {
            get { return Running ? elapsed + Now - mark : elapsed; }
            set
            {
                elapsed = value;
                mark = Now;
            }
        }

        public void Start(float from)
        {
            Elapsed = from;
            Running = true;
            Started = true;
        }

        public void Pause()
        {
            elapsed = Elapsed;
            Running = false;
        }

        public void Stop()
        {
            elapsed = 0f;
            Running = false;
            Started = false;
        }

        // Stops the clock once it has run past the given length (for sounds and effects that do not loop).
        public bool RunningWithin(float length)
        {
            if (Running && Elapsed >= length)
            {
                Stop();
            }
            return Running;
        }
    }
}
