// Stand-in for the Spine runtime's [SpineAnimation] inspector attribute: marks a string field naming a animation.
namespace Spine.Unity
{
    public class SpineAnimationAttribute : SpineAttributeBase
    {
        public SpineAnimationAttribute(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false)
            : base(startsWith, dataField, includeNone, fallbackToTextField)
        {
        }
    }
}
