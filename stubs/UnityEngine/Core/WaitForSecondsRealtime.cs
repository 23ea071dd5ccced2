// Stand-in for the Unity engine: waits the given seconds of unscaled time.
namespace UnityEngine
{
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double m_Until = -1;

        public WaitForSecondsRealtime(float time) => waitTime = time;

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (m_Until < 0)
                    m_Until = Time.s_Unscaled + waitTime;
                if (Time.s_Unscaled + 1e-5 < m_Until)
                {
                    return true;
                }
                m_Until = -1;
                return false;
            }
        }
    }
}
