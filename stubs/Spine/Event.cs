// Stand-in for the Spine runtime (a renderer): an event keyed in an animation.
namespace Spine
{
    public class Event
    {
        public Event(EventData data)
        {
            Data = data;
        }

        public EventData Data { get; }
    }
}
