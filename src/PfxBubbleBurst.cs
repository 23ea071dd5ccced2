using UnityEngine;

/// <summary>
/// The particle effect of a bursting bubble, pooled by BubblePfxSpawner: it plays when activated,
/// takes the bubble's colour and texture, fades its tint along the gradient over its lifetime,
/// and deactivates itself when done so the pool can reuse it.
/// </summary>
[RequireComponent(typeof(ParticleSystem), typeof(ParticleSystemRenderer))]
public class PfxBubbleBurst : MonoBehaviour
{
    private ParticleSystem particles;
    private ParticleSystemRenderer particleRenderer;
    private Gradient gradient;

    private void Awake()
    {
        particles = GetComponent<ParticleSystem>();
        particleRenderer = GetComponent<ParticleSystemRenderer>();
        // Each pooled burst tints its own material instance, not the shared one.
        Material shared = particleRenderer.sharedMaterial;
        particleRenderer.material = shared != null ? new Material(shared) : new Material(Shader.Find("Particles/Standard Unlit"));
        // A burst plays once.
        ParticleSystem.MainModule main = particles.main;
        main.loop = false;
    }

    private void OnEnable()
    {
        particles.Play();
    }

    public void Set(Color color, Texture texture, Gradient gradient)
    {
        ParticleSystem.MainModule main = particles.main;
        main.startColor = color;
        this.gradient = gradient;
        particleRenderer.material.mainTexture = texture;
    }

    private void Update()
    {
        if (!particles.isPlaying)
        {
            gameObject.SetActive(false);
            return;
        }
        if (gradient != null)
        {
            particleRenderer.material.color = gradient.Evaluate(particles.time / particles.main.duration);
        }
    }
}
