// Stand-in for Unity's legacy Animation component: has no clips, so a started play never ends; nothing moves.
namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }
    }
}
