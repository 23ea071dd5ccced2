// Stand-in for Unity's Font: a named blank asset.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public Font()
        {
        }
    }
}
