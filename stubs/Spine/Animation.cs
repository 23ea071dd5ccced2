// Stand-in for the Spine runtime (a renderer): an animation is a name and a length in seconds.
namespace Spine
{
    public class Animation
    {
        public readonly string name;
        public readonly float duration;

        public Animation(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }
    }
}
