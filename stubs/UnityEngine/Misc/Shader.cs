// Stand-in for Unity's Shader: a named blank asset.
namespace UnityEngine
{
    public sealed class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }
}
