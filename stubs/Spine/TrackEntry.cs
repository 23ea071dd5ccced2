// Stand-in for the Spine runtime (a renderer): an animation playing or queued on a track.
namespace Spine
{
    public class TrackEntry
    {
        public readonly Animation animation;
        public readonly int TrackIndex;
        public readonly bool Loop;
        internal TrackEntry next;
        internal float delay;
        internal bool completed;

        internal TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            TrackIndex = trackIndex;
            this.animation = animation;
            Loop = loop;
        }

        public float TrackTime { get; internal set; }
    }
}
