// Stand-in for the Spine runtime's inspector attributes: their base, keeping the picker settings.
using UnityEngine;

namespace Spine.Unity
{
    public abstract class SpineAttributeBase : PropertyAttribute
    {
        public readonly string startsWith;
        public readonly string dataField;
        public readonly bool includeNone;
        public readonly bool fallbackToTextField;

        protected SpineAttributeBase(string startsWith, string dataField, bool includeNone, bool fallbackToTextField)
        {
            this.startsWith = startsWith;
            this.dataField = dataField;
            this.includeNone = includeNone;
            this.fallbackToTextField = fallbackToTextField;
        }
    }
}
