// Stand-in for Unity's AudioBehaviour: base of the audio components.
namespace UnityEngine
{
    public class AudioBehaviour : Behaviour
    {
    }
}
