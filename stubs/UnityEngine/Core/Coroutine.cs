// Stand-in for the Unity engine: a running coroutine (stack of enumerators and what it waits for).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal double m_WaitUntil;
        internal int m_LastFrame;
        internal bool m_Done;

        internal Coroutine()
        {
        }
    }
}
