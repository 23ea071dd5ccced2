// Stand-in for the Unity engine: an operation that finishes over later frames.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;

        // Marks the operation finished (call on the main thread).
        internal void Complete()
        {
            progress = 1f;
            isDone = true;
        }
    }
}
