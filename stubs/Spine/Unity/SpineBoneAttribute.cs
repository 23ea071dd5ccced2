// Stand-in for the Spine runtime's [SpineBone] inspector attribute: marks a string field naming a bone.
namespace Spine.Unity
{
    public class SpineBoneAttribute : SpineAttributeBase
    {
        public SpineBoneAttribute(string startsWith = "", string dataField = "", bool includeNone = true, bool fallbackToTextField = false)
            : base(startsWith, dataField, includeNone, fallbackToTextField)
        {
        }
    }
}
