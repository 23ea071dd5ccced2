// Stand-in for Unity's RuntimeAnimatorController: a named blank asset.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}
