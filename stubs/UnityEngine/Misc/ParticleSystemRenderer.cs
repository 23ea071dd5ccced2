// Stand-in for Unity's ParticleSystemRenderer.
namespace UnityEngine
{
    public sealed class ParticleSystemRenderer : Renderer
    {
    }
}
