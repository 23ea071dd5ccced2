// Stand-in for the Unity engine: a text or binary file shipped with the game.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text) => m_Bytes = Encoding.UTF8.GetBytes(text);

        internal TextAsset(byte[] bytes) => m_Bytes = bytes;

        public string text => Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF');

        public override string ToString() => text;
    }
}
