// Stand-in for Unity's BaseRaycaster (nothing is hit-tested here).
namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}
