// Stand-in for Unity's LayoutGroup: holds layout settings; children are not arranged.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
    }
}
