// Stand-in for the Spine runtime (a renderer): the skeleton keeps the flip the game sets.
namespace Spine
{
    public class Skeleton
    {
        public bool FlipX { get; set; }
    }
}
