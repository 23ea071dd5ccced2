// Stand-in for the GUI Animator package's GEAnim (a UI animation): keeps whether the element is moved in and the move-out time; nothing moves.
using System;
using UnityEngine;

public class GEAnim : MonoBehaviour
{
    [Serializable]
    public class Move
    {
        public float Time = 1f;
    }

    public Move m_MoveOut = new Move();

    public bool IsMovedIn { get; private set; }

    public void MoveIn()
    {
        IsMovedIn = true;
    }

    public void MoveOut()
    {
        IsMovedIn = false;
    }
}
