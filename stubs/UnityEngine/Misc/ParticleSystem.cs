// Stand-in for Unity's ParticleSystem: no particles; keeps its play state on scaled game time (a system that does not loop stops after its duration).
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        // Unity's settings module: a view onto the system's settings.
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float duration
            {
                get { return system.m_Duration; }
                set { system.m_Duration = value; }
            }

            public bool loop
            {
                get { return system.m_Loop; }
                set { system.m_Loop = value; }
            }

            public Color startColor
            {
                get { return system.m_StartColor; }
                set { system.m_StartColor = value; }
            }
        }

        private PlayClock clock = new PlayClock(false);
        private float m_Duration = 5f;
        private bool m_Loop = true;
        private Color m_StartColor = Color.white;

        public MainModule main => new MainModule(this);

        public bool isPlaying => m_Loop ? clock.Running : clock.RunningWithin(m_Duration);

        public float time
        {
            get { return clock.Elapsed; }
            set { clock.Elapsed = value; }
        }

        public void Play(bool withChildren = true)
        {
            ForEach(withChildren, ps =>
            {
                if (!ps.isPlaying)
                {
                    ps.clock.Start(ps.clock.Started ? ps.clock.Elapsed : 0f);
                }
            });
        }

        // Moves the effect on by t seconds (from 0 when restarting) and leaves it paused, as Unity does.
        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            ForEach(withChildren, ps =>
            {
                float from = restart ? 0f : ps.clock.Elapsed;
                ps.clock.Start(from + t);
                ps.clock.Pause();
            });
        }

        private void ForEach(bool withChildren, System.Action<ParticleSystem> act)
        {
            if (!withChildren)
            {
                act(this);
                return;
            }
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
            {
                act(ps);
            }
        }
    }
}
