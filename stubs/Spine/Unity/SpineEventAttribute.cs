// Stand-in for the Spine runtime's [SpineEvent] inspector attribute: marks a string field naming a event.
namespace Spine.Unity
{
    public class SpineEventAttribute : SpineAttributeBase
    {
        public SpineEventAttribute(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false)
            : base(startsWith, dataField, includeNone, fallbackToTextField)
        {
        }
    }
}
